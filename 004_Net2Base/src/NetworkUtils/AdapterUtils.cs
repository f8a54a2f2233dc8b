using System.Linq;
using System.Net;

namespace NetworkUtils
{
	public static class AdapterUtils
	{
		/// <summary>
		/// True when the host name or address resolves to this machine (loopback or one of its own addresses).
		/// </summary>
		public static bool IsLocalAddress(string host)
		{
			try
			{
				IPAddress[] hostAddresses = Dns.GetHostAddresses(host);
				IPAddress[] localAddresses = Dns.GetHostAddresses(Dns.GetHostName());
				return hostAddresses.Any(address => IPAddress.IsLoopback(address) || localAddresses.Contains(address));
			}
			catch
			{
				return false;
			}
		}
	}
}
