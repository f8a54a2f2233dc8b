using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace B
{
    // netsh http urlacl for the service's URL; there are no URL ACLs (nor netsh) outside Windows, so nothing to do there
    public static class NetshRunner
    {
        public static int a(string url)
        {
            return Run("http add urlacl url=" + url + " user=Everyone");
        }

        public static int B(string url)
        {
            return Run("http delete urlacl url=" + url);
        }

        public static int Run(string arguments)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return 0;
            }
            using (Process netsh = Process.Start(new ProcessStartInfo("netsh", arguments) { UseShellExecute = false, CreateNoWindow = true }))
            {
                netsh.WaitForExit();
                return netsh.ExitCode;
            }
        }
    }
}

namespace NetworkUtils
{
    // Rules of the Windows firewall, through netsh advfirewall
    public class Firewall
    {
        public enum Protocol
        {
            TCP
        }

        public string LastError { get; private set; }

        public bool RemoveRule(string name)
        {
            return Netsh("advfirewall firewall delete rule name=\"" + name + "\"");
        }

        public bool AddInBoundRule(string name, Protocol protocol, string port, string remoteAddresses, string program, bool enabledOnly)
        {
            return Netsh(string.Format("advfirewall firewall add rule name=\"{0}\" dir=in action=allow protocol={1} localport={2} program=\"{3}\"{4}",
                name, protocol, port, program, string.IsNullOrEmpty(remoteAddresses) ? "" : " remoteip=" + remoteAddresses));
        }

        private bool Netsh(string arguments)
        {
            try
            {
                int code = B.NetshRunner.Run(arguments);
                LastError = code == 0 ? "" : "netsh " + code;
                return code == 0;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }
    }

    public static class AdapterUtils
    {
        public class Adapter
        {
            public IEnumerable<IPAddress> IPAddresses { get; set; }
        }

        // Ethernet adapters that are up, with their addresses
        public static IEnumerable<Adapter> GetEthernetAdapters()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet && n.OperationalStatus == OperationalStatus.Up)
                .Select(n => new Adapter { IPAddresses = n.GetIPProperties().UnicastAddresses.Select(u => u.Address).ToList() });
        }
    }
}
