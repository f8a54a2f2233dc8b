/*
 * Contract for a request context with string-keyed properties, a code check, a completion flag and
 * a description.
 */
using System.Collections.Generic;

using AcuClient;

namespace CertificateTools
{
	public interface IRequestContext
	{
		Dictionary<string, object> Properties();
		
		bool HasCode(int code);
		
		bool IsComplete();

		string Description();
	}
}
