namespace NetworkUtils {
  /// <summary>
  /// Rules of the Windows firewall, set through "netsh advfirewall firewall".
  /// </summary>
  public class Firewall {
    public enum Protocol { TCP, UDP }

    public string LastError { get; private set; }

    public bool RemoveRule(string name) {
      return Run(string.Format("advfirewall firewall delete rule name=\"{0}\"", name));
    }

    public bool AddInBoundRule(string name, Protocol protocol, string ports, string remoteAddresses, string appPath, bool edgeTraversal) {
      return Run(string.Format("advfirewall firewall add rule name=\"{0}\" dir=in action=allow protocol={1} localport={2} program=\"{3}\" edge={4}{5}",
          name, protocol, ports, appPath, edgeTraversal ? "yes" : "no", string.IsNullOrEmpty(remoteAddresses) ? "" : " remoteip=" + remoteAddresses));
    }

    private bool Run(string arguments) {
      try {
        int result = Net2ExpoServerMgr.Controller.NetshHelper.Run(arguments);
        LastError = result == 0 ? null : "netsh returned " + result;
        return result == 0;
      } catch (System.Exception e) {
        LastError = e.Message;
        return false;
      }
    }
  }
}
