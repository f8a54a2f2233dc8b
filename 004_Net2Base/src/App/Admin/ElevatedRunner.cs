using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Principal;
using App.Strings;

namespace App.Admin
{
  public static class ElevatedRunner
  {
    #region Public Methods

    public static int RunAsCurrentUser(string command)
    {
      return RunCommand(command, Environment.UserDomainName, Environment.UserName);
    }
    public static int RunAsSystem(string command)
    {
      return RunCommand(command, Environment.UserDomainName, null);
    }

    public static bool IsOwnerDifferentFromUser
    {
      get
      {
        WindowsIdentity identity = WindowsIdentity.GetCurrent();
        return identity.Owner != identity.User;
      }
    }

    public static int RunCommand(string command, string domain, string userName)
    {
      RunWithArchFallback(command);
      string accountName = ResolveAccountName(userName);
      LocateTool(StringTable.GetString67());

      string arguments = string.Format(StringTable.GetString68(), command, accountName);
      return StartAndWait(StringTable.GetString69(), arguments);
    }

    public static int RunWithArchFallback(string command)
    {
      string toolPath = LocateTool(StringTable.GetString67());
      string arguments = StringTable.GetString71() + command;

      int exitCode = StartAndWait(toolPath, arguments);
      if (exitCode != 0)
      {
        string retryArguments;
        if (command.Contains(StringTable.GetString72()))
          retryArguments = arguments.Replace(StringTable.GetString72(), StringTable.GetString73());
        else
          retryArguments = arguments.Replace(StringTable.GetString73(), StringTable.GetString72());

        exitCode = StartAndWait(toolPath, retryArguments);
      }
      return exitCode;
    }

    #endregion

    #region Helper Methods

    private static int StartAndWait(string fileName, string arguments)
    {
      Process process = Process.Start(new ProcessStartInfo(fileName, arguments)
      {
        Verb = StringTable.GetString70(),
        CreateNoWindow = true,
        WindowStyle = ProcessWindowStyle.Hidden,
        UseShellExecute = true
      });
      process.WaitForExit();
      return process.ExitCode;
    }

    private static string ResolveAccountName(string userName)
    {
      CultureInfo culture = CultureInfo.InstalledUICulture;
      string accountName;

      if (userName == null)
      {
        accountName = StringTable.GetString74();
        if (culture.Name.StartsWith(StringTable.GetString75()))
          accountName = StringTable.GetString76();
        else if (culture.Name.StartsWith(StringTable.GetString77()))
          accountName = StringTable.GetString78();
        else if (culture.Name.StartsWith(StringTable.GetString79()))
          accountName = StringTable.GetString80();
        else if (culture.Name.StartsWith(StringTable.GetString81()))
          accountName = StringTable.GetString82();
      }
      else
      {
        accountName = userName;
      }

      return accountName;
    }

    private static string LocateTool(string toolName)
    {
      string toolPath = AppDomain.CurrentDomain.BaseDirectory + StringTable.GetString62() + toolName;

      if (!File.Exists(toolPath))
      {
        string foundPath = FindOnPath(toolName);
        if (string.IsNullOrEmpty(foundPath))
          throw new Exception(string.Format(StringTable.GetString83(), toolPath));

        return foundPath;
      }
      return toolPath;
    }

    private static string FindOnPath(string toolName)
    {
      Process process = new Process()
      {
        StartInfo =
        {
          UseShellExecute = false,
          RedirectStandardOutput = true,
          CreateNoWindow = true,
          FileName = StringTable.GetString84(),
          Arguments = toolName
        }
      };
      process.Start();
      string output = process.StandardOutput.ReadToEnd();
      process.WaitForExit();

      if (process.ExitCode == 0)
      {
        if (output != null && output.EndsWith(StringTable.GetString85()))
          return output.Substring(0, output.Length - 2);

        return output;
      }
      return null;
    }

    #endregion
  }
}
