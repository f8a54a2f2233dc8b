using System;
using System.Security;
using System.Security.Principal;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace App.Admin
{
  [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
  public class UserImpersonation : IDisposable
  {
    #region Constructors

    public UserImpersonation(string username, string domain, string password)
    {
      if (!string.IsNullOrEmpty(username))
      {
        if (!LogonUser(username, domain, password, 2, 0, out userHandle))
          throw new Win32Exception(Marshal.GetLastWin32Error());

        impersonationContext = WindowsIdentity.Impersonate(userHandle);
      }
    }

    #endregion

    #region Fields

    private WindowsImpersonationContext impersonationContext;
    private IntPtr userHandle = IntPtr.Zero;

    #endregion

    #region DLL Import

    [DllImport("advapi32.dll", SetLastError = true)]
    private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

    [DllImport("kernel32", SetLastError = true)]
    private static extern bool CloseHandle(IntPtr handle);

    #endregion

    #region Public Methods

    public void Dispose()
    {
      if (userHandle != IntPtr.Zero)
        CloseHandle(userHandle);

      if (impersonationContext != null)
        impersonationContext.Undo();
    }

    #endregion
  }

}
