/*
 * Contract that exposes a name, a kind, and two string-keyed maps of options and extras.
 */
using System.Collections.Generic;

namespace CertificateTools
{
	public interface IMetadataProvider
	{
		string Name();


		string Kind();

		Dictionary<string, object> Options();

		Dictionary<string, object> Extras();
	}
}
