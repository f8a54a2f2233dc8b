using System.Collections.Generic;

namespace CertificateTools
{
	public interface IRowLoader
	{
		string E();

		Dictionary<string, object> B();

		string e();

		Dictionary<string, object> b();

		string d();

		void F();

		void f();
	}
}
