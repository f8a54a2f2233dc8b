using System;
using System.Collections.Generic;
using System.ServiceProcess;

namespace App.Admin
{
  public static class ServiceHelper
  {
    /// <summary>
    /// List of Services
    /// </summary>
    public static List<string> GetServiceNames()
    {
      List<string> services = new List<string>();
      foreach (System.ServiceProcess.ServiceController Service in ServiceController.GetServices())
      {
        services.Add(Service.ServiceName);
      }
      return services;
    }
    /// <summary>
    /// Checking service if its installed or not.
    /// </summary>
    public static bool ServiceExists(string serviceName, bool caseSensitive = true)
    {
      foreach (System.ServiceProcess.ServiceController Service in ServiceController.GetServices())
      {
        if (((caseSensitive) && (Service.ServiceName.Equals(serviceName))) || ((!caseSensitive) && (Service.ServiceName.Equals(serviceName, StringComparison.InvariantCultureIgnoreCase))))
          return true;
      }
      return false;
    }
  }
}
