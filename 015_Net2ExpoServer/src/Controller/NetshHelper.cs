namespace Net2ExpoServerMgr.Controller {
  /// <summary>
  /// URL reservations (ACLs) of the Windows HTTP server, set through "netsh http"; returns netsh's exit code.
  /// </summary>
  public static class NetshHelper {
    public static int DeleteWebServiceAddress(string url) {
      return Run("http delete urlacl url=" + url);
    }

    public static int AddWebServiceAddress(string url) {
      return Run("http add urlacl url=" + url + " sddl=D:(A;;GX;;;WD)");
    }

    internal static int Run(string arguments) {
      System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("netsh", arguments) { UseShellExecute = false, CreateNoWindow = true };
      using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info)) {
        process.WaitForExit();
        return process.ExitCode;
      }
    }
  }
}
