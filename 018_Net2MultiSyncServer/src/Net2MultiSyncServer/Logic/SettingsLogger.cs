/*
 * Writes a readable dump of the server settings to the log4net logger named Settings, between
 * start and end banners. LogSettings reads each value through the ServerSettings getters in a
 * fixed order: child connections, user marker fields, flags, sync schedule, task count, blacklist
 * reset and service API. Each child connection is written on one line by reflection. Values are
 * read on every call, so repeated calls reflect the settings object's current state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Net2MultiSyncServer.Configuration;
using log4net;
using Net2Base.DAO;
using Net2MultiSyncServer.DAO;

/// <summary>
/// The namespace of the Net2 multi sync server.
/// </summary>
namespace Net2MultiSyncServer.Logic
{
  /// <summary>
  /// Logger for the settings.
  /// </summary>
  internal class SettingsLogger
  {
    /// <summary>
    /// The sync settings.
    /// </summary>
    private ServerSettings m_settings;

    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsLogger"/> class.
    /// </summary>
    /// <param name="settings">The settings.</param>
    public SettingsLogger(ServerSettings settings)
    {
      // Only the reference is kept; values are read when LogSettings runs, not at construction.
      this.m_settings = settings;
    }

    /// <summary>
    /// Logs the settings.
    /// </summary>
    internal void LogSettings()
    {
      // The newline before and after each banner puts blank lines around the settings block.
      Log("\n" + "==================== Start of Settings ========================" + "\n");

      this.LogNet2ChildConnections();
      this.LogNet2UserMarkerFields();

      this.Log("Lockdown settings are checked: " + (this.m_settings.GetTriggerOnEvent() ? "yes" : "no ") + ".");
      this.Log("Are access levels being synchronized: " + (this.m_settings.GetSyncAccessLevels() ? "yes" : "no") + ".");

      // Exactly one schedule line is written: the interval when fixed times are off, otherwise the
      // list of fixed times.
      if (!this.m_settings.GetUseFixedSyncTimes())
      {
        this.Log(string.Format("Sync interval in seconds: {0}.", this.m_settings.GetSyncIntervalSeconds()));
      }
      else
      {
        // Each time is formatted by its own ToString and joined with ", ", so three times give one
        // line listing all three.
        this.Log("Sync at specific time(s): " + string.Join(", ", this.m_settings.GetFixedSyncTimes().Select(x => x.ToString())) + ".");
      }

      this.Log(string.Format("Concurrent task count: {0}.", this.m_settings.GetConcurrentTaskCount()));
      this.Log("Reset for blacklist is " + (this.m_settings.HasBlacklistReset() ? "enabled" : "disabled") + ".");

      if (this.m_settings.HasBlacklistReset())
      {
        // A part is dropped when its value is zero, and " and " appears only when both are
        // positive, e.g. 2 and 30 give "every 2 hour(s) and 30 minutes.", while 0 and 15 give
        // "every 15 minutes.".
        string hoursLogString = this.m_settings.GetBlacklistResetHours() == 0 ? string.Empty : string.Format("{0} hour(s)", this.m_settings.GetBlacklistResetHours());
        string andHoursAndMinutes = this.m_settings.GetBlacklistResetHours() > 0 && this.m_settings.GetBlacklistResetMinutes() > 0 ? " and " : string.Empty;
        string minutesLogString = this.m_settings.GetBlacklistResetMinutes() == 0 ? string.Empty : string.Format("{0} minutes", this.m_settings.GetBlacklistResetMinutes());

        this.Log("Blacklist will be reset every " + hoursLogString + andHoursAndMinutes + minutesLogString + ".");
        this.Log("E-mails about errors are sent once a day.");
      }

      if (this.m_settings.GetServiceApiInterface() == ServiceAPIInterfaceType.Disabled)
      {
        this.Log("Service API disabled.");
      }
      else
      {
        // Any interface value other than Disabled and Local is reported as all interfaces.
        this.Log(string.Format("Service API enabled, listening on port {0}, ", this.m_settings.GetServiceApiPort()) + (this.m_settings.GetServiceApiInterface() == ServiceAPIInterfaceType.Local ? "on local interface only." : "all interfaces."));
        this.Log("  - Certificate file: " + this.m_settings.GetServiceApiCertFile());
        this.Log("  - API user: " + this.m_settings.GetServiceApiUser());
      }

      this.Log("\n" + "==================== End of Settings ========================" + "\n");
    }

    /// <summary>
    /// Log settings about the Net2 user marker fields.
    /// </summary>
    private void LogNet2UserMarkerFields()
    {
      this.Log("Net2 user field to store user id: " + this.m_settings.GetUserId() + ".");
      this.Log("Net2 user field to store sync marker: " + this.m_settings.GetSyncMarker() + ".");
    }

    /// <summary>
    /// Logs the specified text to log.
    /// </summary>
    /// <param name="textToLog">The text to log.</param>
    private void Log(string textToLog)
    {
      m_logger.Info(textToLog);
    }

    /// <summary>
    /// Logs the net2 child connection settings.
    /// </summary>
    private void LogNet2ChildConnections()
    {
      List<Net2ChildConnection> childConnections = this.m_settings.GetChildConnections();

      // The count is written even when it is zero, in which case no connection lines follow.
      this.Log(string.Format("Found {0} Net2 child connections.", childConnections.Count));

      foreach (var childConnection in childConnections)
      {
        LogDescriptionsAndValues(childConnection);
      }
    }

    /// <summary>
    /// Logs the descriptions and values of net2 child connections.
    /// </summary>
    /// <param name="obj">The object.</param>
    private void LogDescriptionsAndValues(object obj)
    {
      // Reflection returns the object's public properties, and .NET does not guarantee their
      // order, so field order within the line can vary.
      PropertyInfo[] properties = obj.GetType().GetProperties();

      List<string> formattedValues = new List<string>();

      foreach (var property in properties)
      {
        // The as cast yields null when the attribute is absent, and ?. carries that null into
        // description instead of throwing.
        string description = (property.GetCustomAttribute(typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description;

        // Properties without a non-blank Description are left out of the line.
        if (!string.IsNullOrWhiteSpace(description))
        {
          formattedValues.Add(string.Format("{0}: {1}", description, property.GetValue(obj)));
        }
      }

      // If no property qualifies, an empty line is still logged.
      this.Log(string.Join(", ", formattedValues));
    }

    /// <summary>
    /// One static logger named Settings serves all instances, so log4net configuration can route
    /// this output by that name.
    /// </summary>
    private static readonly ILog m_logger = LogManager.GetLogger("Settings");
  }
}
