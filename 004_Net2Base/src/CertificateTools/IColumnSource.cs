using System.Collections.Generic;

namespace CertificateTools
{
	public interface IColumnSource
	{
		string G();

		Dictionary<string, object> g();
	}
}
