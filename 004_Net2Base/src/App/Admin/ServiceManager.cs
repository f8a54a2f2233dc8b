using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using App.Strings;
using log4net;
using NetworkUtils;
using Microsoft.Win32;

namespace App.Admin
{
  public class ServiceManager
  {
    #region Constants

    public const string ServiceName = "Net2Nginx";
    public const string DependOnServiceValue = "DependOnService";
    public const string DelayedAutostartValue = "DelayedAutostart";

    #endregion

    #region Properties

    protected static readonly ILog Logger = LogManager.GetLogger(StringTable.GetString52());

    #endregion

    #region Services Helper Methods

    public static bool Exists()
    {
      using (ServiceController controller = new ServiceController(ServiceSettings.GetServiceName()))
      {
        try
        {
          ServiceControllerStatus status = controller.Status;
        }
        catch
        {
          return false;
        }
        return true;
      }
    }
    public static bool IsRunning()
    {
      using (ServiceController controller = new ServiceController(ServiceSettings.GetServiceName()))
      {
        if (!Exists())
          return false;

        return (controller.Status == ServiceControllerStatus.Running);
      }
    }
    public static bool IsStartPending()
    {
      using (ServiceController controller = new ServiceController(ServiceSettings.GetServiceName()))
      {
        if (!Exists())
          return false;

        return (controller.Status == ServiceControllerStatus.StartPending);
      }
    }

    public static void Install()
    {
      if (!Exists())
      {
        using (AssemblyInstaller installer = GetInstaller(ServiceSettings.GetServiceAssembly()))
        {
          IDictionary state = new Hashtable();
          try
          {
            installer.Install(state);
            installer.Commit(state);
          }
          catch
          {
            try
            {
              installer.Rollback(state);
            }
            catch { }
            throw;
          }
        }
      }
    }
    public static void Uninstall()
    {
      if (Exists())
      {
        using (AssemblyInstaller installer = GetInstaller(ServiceSettings.GetServiceAssembly()))
        {
          IDictionary state = new Hashtable();
          installer.Uninstall(state);
        }
      }
    }

    public static void Start(int Timeout = 10)
    {
      if (Exists())
      {
        using (ServiceController controller = new ServiceController(ServiceSettings.GetServiceName()))
        {
          if (ServiceControllerStatus.Running != controller.Status)
          {
            controller.Start();
            controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(Timeout));
          }
        }
      }
    }
    public static void Stop(int Timeout = 20)
    {
      if (Exists())
      {
        using (ServiceController controller = new ServiceController(ServiceSettings.GetServiceName()))
        {
          if (ServiceControllerStatus.Stopped != controller.Status)
          {
            controller.Stop();
            controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(Timeout));
          }
        }
      }
    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// Retrieves the services version number for the service name passed in.
    /// </summary>
    /// <param name="ServiceName">Windows service name to retrieve the version number for</param>
    /// <returns>Services Version Number</returns>
    public static string GetAssemblyVersion(string ServiceName)
    {
      Assembly ServiceAssembly = GetServiceAssembly(ServiceName);

      if (ServiceAssembly != null)
      {
        AssemblyName ServiceAssemblyName = ServiceAssembly.GetName();
        if (ServiceAssemblyName != null)
        {
          if (ServiceAssemblyName.Version != null)
            return ServiceAssemblyName.Version.ToString();
        }
      }

      return StringTable.GetString28();
    }

    #region Dependency and DelayedAutostart!
    internal static void ConfigureDependencies(string serverHost, string serviceName, bool setDelayedStart, string[] newDependencies = null)
    {
      try
      {
        if (!string.IsNullOrWhiteSpace(serviceName))
          ChangeDependencyAndDelayedStartFlag(serviceName, NetworkUtils.AdapterUtils.IsLocalAddress(serverHost), setDelayedStart, newDependencies);
      }
      catch { }
    }
    private static void ChangeDependencyAndDelayedStartFlag(string ServiceName, bool isLocaladdress, bool setDelayedStart, string[] newDependencies)
    {
      RegistryStringStore registryHelper = new RegistryStringStore(Registry.LocalMachine, StringTable.GetString29());

      List<string> dependencies = registryHelper.GetList(ServiceName, StringTable.GetString30());
      int serviceFlag = registryHelper.GetValue(ServiceName, StringTable.GetString31(), 0);

      bool isChanged = false;

      Logger.DebugFormat(StringTable.GetString32(), ServiceName, isLocaladdress, (serviceFlag != 0));

      if (dependencies.Count > 0)
      {
        Logger.Debug(StringTable.GetString34());
        foreach (string dependency in dependencies)
          Logger.DebugFormat(StringTable.GetString35(), dependency);
      }
      else
      {
        Logger.Debug(StringTable.GetString33());
      }

      //handling DependOnService
      if ((isLocaladdress) && (!setDelayedStart))
      {
        if (!dependencies.Contains(StringTable.GetString36()))
        {
          dependencies.Add(StringTable.GetString36());
          Logger.DebugFormat(StringTable.GetString37(), StringTable.GetString36());
          isChanged = true;
        }
      }
      else if (dependencies.Contains(StringTable.GetString36()))
      {
        dependencies.Remove(StringTable.GetString36());
        Logger.DebugFormat(StringTable.GetString38(), StringTable.GetString36());
        isChanged = true;
      }

      //handling DelayedAutoStart
      if ((serviceFlag != 0) != setDelayedStart)
      {
        Logger.DebugFormat(StringTable.GetString39(), (setDelayedStart ? StringTable.GetString41() : StringTable.GetString40()));
        isChanged = true;
      }


      if (newDependencies != null)
      {
        foreach (string newDependency in newDependencies)
        {
          if (!dependencies.Contains(newDependency))
          {
            dependencies.Add(newDependency);
            Logger.DebugFormat(StringTable.GetString37(), newDependency);
            isChanged = true;
          }
        }
      }

      try
      {
        if (isChanged)
        {
          registryHelper.SetList(ServiceName, StringTable.GetString30(), dependencies);

          registryHelper.SetValue(ServiceName, StringTable.GetString31(), (setDelayedStart ? 1 : 0));

          Logger.Debug(StringTable.GetString42());
          if (dependencies.Count > 0)
          {
            foreach (string dependency in dependencies)
              Logger.DebugFormat(StringTable.GetString44(), dependency);
          }
          else
          {
            Logger.Debug(StringTable.GetString43());
          }
          Logger.DebugFormat(StringTable.GetString45(), (setDelayedStart ? StringTable.GetString47() : StringTable.GetString46()));
        }
      }
      catch (Exception ex)
      {
        Logger.WarnFormat(StringTable.GetString48(), ex.Message);
      }
    }
    #endregion
    private static AssemblyInstaller GetInstaller(Assembly assembly)
    {
      return new AssemblyInstaller(assembly, null) { UseNewContext = true };
    }
    private static Assembly GetServiceAssembly(string ServiceName)
    {
      Assembly ServiceAssembly = null;
      string ServicePath = GetServicePath(ServiceName);

      if (!string.IsNullOrEmpty(ServicePath))
      {
        // Get the Assembly information
        ServiceAssembly = Assembly.LoadFile(ServicePath);
      }
      return ServiceAssembly;
    }
    private static string GetServicePath(string ServiceName)
    {
      // Used to query WMI
      ManagementObject WmiService;
      // WMI class of the services
      string Query = StringTable.GetString49();
      string CommandResult;
      // Query WMI based on the above query string
      ManagementClass QueryObj = new ManagementClass(Query);

      // Loop through all services found
      foreach (ManagementObject WmiService_loopVariable in QueryObj.GetInstances())
      {
        WmiService = WmiService_loopVariable;
        // If the service name equals our service name then
        // this is the service we should pull the path info for
        if (WmiService.GetPropertyValue(StringTable.GetString50()).ToString() == ServiceName)
        {
          // Get the result file name from for the service
          CommandResult = WmiService.GetPropertyValue(StringTable.GetString51()).ToString();

          // Trim off the surrounding quotes
          return CommandResult.Trim(new char[] { '"' });
        }
      }
      return string.Empty;
    }

    #endregion
  }

}
