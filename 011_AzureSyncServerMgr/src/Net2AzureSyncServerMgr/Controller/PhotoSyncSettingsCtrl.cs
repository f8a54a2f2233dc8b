/*
 * Links the photo sync options in an AppSettings2 object to a PhotoSyncPanel on the host form.
 * Init copies the stored values into the panel, IsChanged compares the panel with the stored
 * values, and WriteSettings copies the panel back. Each edit reported by the panel goes to
 * HandleSomeChanged, which works out validity again and raises OnValidityChanged only when it
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Net2MgrBase.Controller;
using Net2Base.DAO;

using log4net;

using System.Windows.Forms;
using AccessOptions;

using a;
using AzureSyncGui;
using System.Drawing;

namespace Net2AzureSyncServerMgr.Controller
{
  class PhotoSyncSettingsCtrl : I_Controller
  {
    private static readonly ILog m_logger = LogManager.GetLogger("PhotoSyncSettingsCtrl");

    private AppSettings2 m_settings;

    private PhotoSyncPanel m_panel;

    /// <summary>
    /// Last computed validity, set by Init and HandleSomeChanged; kept so the event fires only when
    /// validity changes, not on every edit.
    /// </summary>
    private bool m_valid;

    public event BoolValueChangeHandler OnValidityChanged;

    public PhotoSyncSettingsCtrl(Form baseForm, AppSettings2 settings, ToolTip tooltip)
    {
      m_settings = settings;

      m_panel = new PhotoSyncPanel(tooltip);
      // Every edit reported by the panel reaches HandleSomeChanged, which keeps m_valid and the
      // validity event up to date.
      m_panel.AddChangedHandler(HandleSomeChanged);

      baseForm.Controls.Add(m_panel);
      m_panel.Location = new Point(38, 68);
      m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      // Starts hidden; only Activate makes it visible.
      m_panel.Visible = false;
    }

    public bool MustBeConcealed
    {
      get;
      set;
    }

    public void Init()
    {
      m_panel.SetPhotoSyncEnabled(m_settings.PhotoSyncEnabled());
      m_panel.SetTimesMode(m_settings.UsePhotoSyncTimes());
      m_panel.SetInterval(m_settings.GetPhotoSyncInterval());
      m_panel.SetTimes(m_settings.GetPhotoSyncTimes());

      // Sets m_valid from the loaded values so the first HandleSomeChanged compares against them
      // and not the default false.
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
    /// Reads the panel, not the stored settings: only enabled sync in times mode needs at least one
    /// time, so interval mode or disabled sync is always valid.
    /// </summary>
    public bool IsValid()
    {
      bool isValid = true;

      if (m_panel.IsPhotoSyncEnabled() && m_panel.IsTimesMode())
      {
        isValid = m_panel.GetTimes().Count > 0;
      }

      m_logger.DebugFormat("Valid: {0}.", isValid);
      return isValid;
    }


    public bool IsChanged()
    {
      // The || stops at the first difference, so TimesChanged, which sorts its lists, runs only
      // when both flags match.
      bool isChanged = m_settings.PhotoSyncEnabled() != m_panel.IsPhotoSyncEnabled() || m_settings.UsePhotoSyncTimes() != m_panel.IsTimesMode() || TimesChanged(m_settings.GetPhotoSyncTimes(), m_panel.GetTimes()) || m_settings.GetPhotoSyncInterval() != m_panel.GetInterval();

      m_logger.DebugFormat("IsChanged(): {0}.", isChanged);
      return isChanged;
    }

    public void HandleSomeChanged(object sender, EventArgs e)
    {
      bool valid = m_valid;

      m_valid = IsValid();

      if (valid != m_valid)
      {
        // For example, turning on times mode with an empty time list changes true to false and
        // raises the event once.
        OnValidityChanged?.Invoke(this, m_valid);
      }
    }

    /// <summary>
    /// Compares two time lists and ignores their order: different counts mean changed, otherwise
    /// both are sorted in place and compared pair by pair, so [10:00, 08:00] and [08:00, 10:00]
    /// count as unchanged; the lists passed in are left reordered.
    /// </summary>
    private bool TimesChanged(List<Time> lstOrgHM, List<Time> lstNewHM)
    {
      if (lstNewHM.Count != lstOrgHM.Count)
      {
        return true;
      }

      lstOrgHM.Sort(delegate (Time x, Time y) 
      {
        return x.CompareTo(y);
      });
      lstNewHM.Sort(delegate (Time x, Time y) 
      {
        return x.CompareTo(y);
      });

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
      m_settings.SetPhotoSyncEnabled(m_panel.IsPhotoSyncEnabled());
      m_settings.SetUsePhotoSyncTimes(m_panel.IsTimesMode());
      m_settings.SetPhotoSyncTimes(m_panel.GetTimes());
      m_settings.SetPhotoSyncInterval(m_panel.GetInterval());

      if (m_panel.IsPhotoSyncEnabled())
      {
        m_logger.DebugFormat("WriteSettings(): photo sync enabled: {0}, photo sync use times: {1}, photo sync times: {2}, photo sync interval: {3}", m_settings.PhotoSyncEnabled(), m_settings.UsePhotoSyncTimes(), string.Join(",", (from x in m_settings.GetPhotoSyncTimes() select x.ToHourMinStr())), m_settings.GetPhotoSyncInterval());
      }
      else
      {
        m_logger.Debug("WriteSettings(): photo sync enabled: False");
      }
        
    }

  }


}
