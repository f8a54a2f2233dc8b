/*
 * Describes a service endpoint as seven values, each read by a getter method and written by a
 * matching setter: the API interface type, port, SSL/TLS protocol set, host, password, token and
 * certificate string.
 */
using System.Runtime.CompilerServices;
using System.Security.Authentication;

using Net2Base.DAO;

namespace AcuClient
{
	public interface IServiceEndpoint
	{
		[SpecialName]
		ServiceAPIInterfaceType ApiType();

		[SpecialName]
		void SetApiType(ServiceAPIInterfaceType value);

		[SpecialName]
		int Port();

		[SpecialName]
		void SetPort(int value);

		[SpecialName]
		SslProtocols Protocol();

		[SpecialName]
		void SetProtocol(SslProtocols value);

		[SpecialName]
		string Host();

		[SpecialName]
		void SetHost(string value);

		[SpecialName]
		string Password();

		[SpecialName]
		void SetPassword(string value);

		[SpecialName]
		string Token();

		[SpecialName]
		void SetToken(string value);

		[SpecialName]
		string Certificate();

		[SpecialName]
		void SetCertificate(string value);
	}
}
