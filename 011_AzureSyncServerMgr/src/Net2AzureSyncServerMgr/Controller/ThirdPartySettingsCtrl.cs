/*
 * Backs a hidden wizard panel that configures starting an external program. Init copies the stored
 * program-start settings into the panel, Activate and DeActivate show or hide it, and
 * WriteSettings copies the panel values back. Each panel change re-checks validity and raises
 * OnValidityChanged only when the result flips. IsChanged compares every field with the stored
 * settings, and it treats two time lists as equal when they hold the same times in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;



using AccessOptions;

using Net2MgrBase.Controller;
using Net2Base.DAO;

using System.IO;
using log4net;

using a;
using AzureSyncGui;
using System.Drawing;

namespace Net2AzureSyncServerMgr.Controller
{
  class ThirdPartySettingsCtrl : I_Controller
  {
    private static readonly ILog m_logger = LogManager.GetLogger("ThirdPartySettingsCtrl");

    private AppSettings2 m_settings;

    private TimeSettingsControl m_panel;

    /// <summary>
    /// Last computed validity. HandleSomeChanged compares against it so that the event is raised
    /// only on a change.
    /// </summary>
    private bool m_valid;

    public event BoolValueChangeHandler OnValidityChanged;

    public ThirdPartySettingsCtrl(Form baseForm, AppSettings2 settings, ToolTip tooltip)
    {
      m_settings = settings;

      m_panel = new TimeSettingsControl(tooltip);
      m_panel.Changed += HandleSomeChanged;

      // The panel is placed on the shared main form and stays hidden until Activate.
      baseForm.Controls.Add(m_panel);
      m_panel.Location = new Point(38, 68);
      m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      m_panel.Visible = false;
    }

    public bool MustBeConcealed
    {
      get;
      set;
    }

    public void Init()
    {
      m_panel.ThirdPartyEnabled = m_settings.ProgramStartEnabled();
      m_panel.Executable = m_settings.GetProgramStartName();
      m_panel.Parameters = m_settings.GetProgramStartParameter();
      m_panel.UserName = m_settings.GetProgramStartUsername();
      m_panel.Password = m_settings.GetProgramStartPassword();
      m_panel.Domain = m_settings.GetProgramStartDomainname();
      m_panel.UseTimes = m_settings.UseProgramStartTimes();
      m_panel.Interval = m_settings.GetProgramStartInterval();
      m_panel.Times = m_settings.GetProgramStartTimes();

      // Sets the baseline without raising OnValidityChanged.
      m_valid = IsValid();
    }

    
    public void Activate()
    {
      m_panel.Visible = true;
      m_logger.Debug("Activated");
    }

    public void DeActivate()
    {
      m_panel.Visible = false;
    }


    /// <summary>
    /// A disabled program start is always valid. When enabled, the executable path must exist, and
    /// if times are used at least one is needed; the interval is not checked. For example, enabled
    /// with an existing file, UseTimes on and no times gives false.
    /// </summary>
    public bool IsValid()
    {
      bool isValid = true;

      if (m_panel.ThirdPartyEnabled)
      {
        if (!File.Exists(m_panel.Executable))
        {
          isValid = false;
        }
        else if (m_panel.UseTimes)
        {
          isValid = m_panel.Times.Count > 0;
        }
      }

      m_logger.DebugFormat("Valid: {0}.", isValid);
      return isValid;
    }


    public bool IsChanged()
    {
      // Any single difference makes the page changed, and the time comparison ignores order.
      bool isChanged = m_settings.ProgramStartEnabled() != m_panel.ThirdPartyEnabled || m_settings.GetProgramStartName() != m_panel.Executable || m_settings.GetProgramStartParameter() != m_panel.Parameters || m_settings.GetProgramStartUsername() != m_panel.UserName || m_settings.GetProgramStartPassword() != m_panel.Password || m_settings.GetProgramStartDomainname() != m_panel.Domain || m_settings.UseProgramStartTimes() != m_panel.UseTimes || TimesChanged(m_settings.GetProgramStartTimes(), m_panel.Times) || m_settings.GetProgramStartInterval() != m_panel.Interval;

      m_logger.DebugFormat("IsChanged(): {0}.", isChanged);
      return isChanged;
    }

    public void HandleSomeChanged(object sender, EventArgs e)
    {
      // The old value is kept so that only a real flip, such as false to true, raises the event.
      bool valid = m_valid;

      m_valid = IsValid();

      if (valid != m_valid)
      {
        OnValidityChanged?.Invoke(this, m_valid);
      }
    }

    /// <summary>
    /// Different counts decide at once. Otherwise both lists are sorted in place, which reorders
    /// whatever lists were passed in, and then compared pairwise. For example, {08:00, 12:00} and
    /// {12:00, 08:00} count as unchanged.
    /// </summary>
    private bool TimesChanged(List<Time> lstOrgHM, List<Time> lstNewHM)
    {
      if (lstNewHM.Count != lstOrgHM.Count)
      {
        return true;
      }

      lstOrgHM.Sort((x, y) => x.CompareTo(y));
      lstNewHM.Sort((x, y) => x.CompareTo(y));

      for (int i = 0; i < lstOrgHM.Count; i++)
      {
        if (lstNewHM[i].CompareTo(lstOrgHM[i]) != 0)
        {
          return true;
        }
      }

      return false;
    }

    public void WriteSettings()
    {
      // Every field is written, including times and credentials, even when the program start is
      // disabled.
      m_settings.SetProgramStartEnabled(m_panel.ThirdPartyEnabled);
      m_settings.SetProgramStartName(m_panel.Executable);
      m_settings.SetProgramStartParameter(m_panel.Parameters);
      m_settings.SetProgramStartUsername(m_panel.UserName);
      m_settings.SetProgramStartPassword(m_panel.Password);
      m_settings.SetProgramStartDomainname(m_panel.Domain);
      m_settings.SetUseProgramStartTimes(m_panel.UseTimes);
      m_settings.SetProgramStartTimes(m_panel.Times);
      m_settings.SetProgramStartInterval(m_panel.Interval);

      if (m_panel.ThirdPartyEnabled)
      {
        // Values are read back from m_settings after writing, and the times are joined with
        // commas. The password is replaced by a placeholder in the log text.
        m_logger.DebugFormat("WriteSettings(): third party enabled: {0}, third party executable: {1}, third party parameters: {2}, third party user: {3}, third party password: {4}, third party domain: {5}, third party use times: {6}, third party times: {7}, third party interval: {8}", m_settings.ProgramStartEnabled(), m_settings.GetProgramStartName(), m_settings.GetProgramStartParameter(), m_settings.GetProgramStartUsername(), "<undisclosed>", m_settings.GetProgramStartDomainname(), m_settings.UseProgramStartTimes(), string.Join(",", (from x in m_settings.GetProgramStartTimes() select x.ToHourMinStr())), m_settings.GetProgramStartInterval());
      }
      else
      {
        m_logger.Debug("WriteSettings(): third party enabled: False");
      }

    }
  }
}
