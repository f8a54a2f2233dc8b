/*
 * Drives a multi-page configuration wizard for the Azure synchronisation service by building an
 * ordered list of page controllers that the base class steps through with the Next button. When
 * the user leaves the Azure connection page, the tenants it reports become one AzureNet2Ctrl page
 * each. That rebuild runs on a BackgroundWorker while a progress dialog is shown, and the wizard
 * advances only once every tenant page activates without error. When the Net2 connection page
 * turns valid, user fields, card types, departments and timezones are loaded into the other pages.
 * The licence kind and the mail setting decide whether the access level and report pages are
 * hidden.
 */
using Net2MgrBase.Controller;
using AzureADXS;
using Net2Base.Generic;
using AttributeInfo = App.Admin.TextItem;
using AzureTenant = AccessService.CatalogEntry;
using LicenceKind = CertificateTools.ChannelStatus; // Stopped = the Ultimate edition (individual access levels)
using LicenceSettings = CertificateTools.ConfigSourceBase;
using Net2AzureSyncServerMgr.DAOs;
using System.Collections.Generic;
using a;
using AzureSyncGui;
using A;
using B;
using AccessOptions;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Net2Base.DAO;

namespace Net2AzureSyncServerMgr.Controller
{
  public partial class MainAzureSyncConfigFormCtrl : Net2MgrBase.Controller.MainConfigFormCtrl<AppSettings2, AccessDataProvider, ConfigContext>
  {
    /// <summary>
    /// Mirrors the last validity reported by the Net2 connection page, as set in
    /// CustomControllerValidityChanged.
    /// </summary>
    private bool m_net2Connected;

    private ServiceHandlingCtrl<AppSettings2> m_serviceHandlerController;
    private SpecialSettingsCtrl m_specialSettingsController;
    private PhotoSyncSettingsCtrl m_photoSyncSettingsController;
    private ThirdPartySettingsCtrl m_thirdPartySettingsController;
    private ReportSelectionCtrl m_reportSelectionController;
    private SyncTimingCtrl m_syncCtrl;
    private AzureConnectionCtrl m_azureConnectionCtrl;
    private AccessLevelTypeSelectionCtrl m_accessLevelTypeSelectionController;

    /// <summary>
    /// Tenants taken from the Azure connection page when Next was pressed. It is assigned right
    /// after the rebuild starts, not after the rebuild finishes.
    /// </summary>
    private List<AzureTenant> m_lstTenants;

    /// <summary>
    /// Net2 user fields plus two fixed entries, without the marker and Azure id fields, sorted by
    /// display text. Filled when the Net2 connection turns valid.
    /// </summary>
    private List<AttributeInfo> m_lstNet2UserFieldNames;
    private List<ZallerenCardType> m_lstCardTypes;
        
    /// <summary>
    /// The order of addition is the page order, since m_currentPageIdx indexes this list. Tenant
    /// pages are not added here; RebuildTenantPages adds them once tenants are known.
    /// </summary>
    protected override void SetupPanels()
    {
      m_controllers.Add(GetNet2ConnectionController());
      m_controllers.Add(GetAzureConnectionCtrl());
      m_controllers.Add(GetSyncTimingController());

      m_controllers.Add(GetSpecialSettingsController());
      m_controllers.Add(GetPhotoSyncSettingsController());
      m_controllers.Add(GetThirdPartySettingsController());
      m_controllers.Add(GetMailController());
      m_mailSettingsController.OnMailHandlingEnabledChanged += HandleMailUsageChanged;

      m_controllers.Add(GetReportSelectionController());
      m_controllers.Add(GetLicenceController());
      m_controllers.Add(GetAccessLevelTypeSelectionController());
      m_controllers.Add(GetServiceHanderController());
      m_controllers.Add(GetLogController());
    }

    private void HandleMailUsageChanged(object sender, bool mailUsageEnabled)
    {
      // Null until GetReportSelectionController runs, which happens after this handler is
      // subscribed in SetupPanels.
      if (m_reportSelectionController != null)
      {
        m_reportSelectionController.MustBeConcealed = !mailUsageEnabled;
      }
    }


    private I_Controller GetAccessLevelTypeSelectionController()
    {
      m_accessLevelTypeSelectionController = new AccessLevelTypeSelectionCtrl(m_mainForm, m_settings, m_tooltip);
      // The page is shown only for the Stopped licence kind. HandleLicenceTypeChanged keeps both
      // flags in step afterwards.
      m_accessLevelTypeSelectionController.MustBeConcealed = !(m_settings.GetNet2LicType() == LicenceKind.Stopped);
      m_accessLevelTypeSelectionController.IsUltimate = m_settings.GetNet2LicType() == LicenceKind.Stopped;
      m_accessLevelTypeSelectionController.Init();
      return m_accessLevelTypeSelectionController;
    }


    private void RemoveAzureNet2Ctrl()
    {
      // Matches are collected first because removing from m_controllers while a foreach walks it
      // would throw. The type must match exactly, so subclasses of AzureNet2Ctrl are not removed.
      List<I_Controller> lst = new List<I_Controller>();

      foreach (I_Controller controller in m_controllers)
      {
        if (controller.GetType() == typeof(AzureNet2Ctrl))
        {
          lst.Add(controller);
        }
      }
      foreach (I_Controller controller in lst)
      {
        m_controllers.Remove(controller);
      }
    }

    private void RemoveAzureNet2Controllers()
    {
      // This is called from the background worker, so the list change is marshalled to the UI
      // thread. BeginInvoke returns at once and only queues the removal.
      if (m_mainForm.InvokeRequired)
      {
        m_mainForm.BeginInvoke(
                (MethodInvoker)delegate ()
                {
                  RemoveAzureNet2Ctrl();
                });
      }
      else
      {
        RemoveAzureNet2Ctrl();
      }
    }


    private I_Controller GetSpecialSettingsController()
    {
      m_specialSettingsController = new SpecialSettingsCtrl(m_mainForm, m_settings, m_tooltip);
      m_specialSettingsController.Init();
      return m_specialSettingsController;
    }
  

    private I_Controller GetReportSelectionController()
    {
      m_reportSelectionController = new ReportSelectionCtrl(m_mainForm, m_settings, m_tooltip);
      m_reportSelectionController.Init();
      // Hidden from the start when the stored settings do not use the mail list.
      m_reportSelectionController.MustBeConcealed = !m_settings.GetUseMailList();
      return m_reportSelectionController;
    }

    private void AddAzureNet2Controller(AzureTenant at, int index)
    {
      // Same marshalling as the removal: from the worker thread, the addition is only queued onto
      // the UI thread.
      if (m_mainForm.InvokeRequired)
      {
        m_mainForm.BeginInvoke(
                    (MethodInvoker)delegate ()
                    {
                      AddAzureNet2Ctrl(at, index);

                    });
      }
      else
      {
        AddAzureNet2Ctrl(at, index);
      }
    }

    private void RebuildTenantPages(List<AzureTenant> lstNewTenants)
    {
      // Signals that a long activity has begun; RebuildPagesCompleted signals its end with false.
      HandleActivityStartStop(this, true);

      ProgressDialog dlgWait = new ProgressDialog();
      dlgWait.StartPosition = FormStartPosition.Manual;
      // Centres the dialog over the main form. For example, form Top 100, form Height 600 and
      // dialog Height 200 give 100 + 300 - 100 = 300.
      dlgWait.Top = m_mainForm.Top + m_mainForm.Height / 2 - dlgWait.Height / 2;
      dlgWait.Left = m_mainForm.Left + m_mainForm.Width / 2 - dlgWait.Width / 2;

      dlgWait.Show();
      // Lets the dialog paint before the worker starts.
      Application.DoEvents();

      BackgroundWorker worker = new BackgroundWorker();
      worker.DoWork += RebuildTenantPagesAsync;
      worker.RunWorkerCompleted += RebuildPagesCompleted;
      worker.WorkerReportsProgress = false;

      // Tenants and dialog travel to the worker as one argument. The dialog comes back through
      // e.Result so the completion handler can close it.
      Tuple<List<AzureTenant>, ProgressDialog> tuple = new Tuple<List<AzureTenant>, ProgressDialog>(lstNewTenants, dlgWait);

      worker.RunWorkerAsync(tuple);
    }


    private void RebuildTenantPagesAsync(object sender, DoWorkEventArgs e)
    {
      Tuple<List<AzureTenant>, ProgressDialog> tuple = e.Argument as Tuple<List<AzureTenant>, ProgressDialog>;
      List<AzureTenant> lstNewTenants = tuple.Item1;

      // Runs on a worker thread. The index passed with each tenant is its position in the list, 0
      // for the first.
      RemoveAzureNet2Controllers();

      int i = 0;
      foreach (AzureTenant tenant in lstNewTenants)
      {
        AddAzureNet2Controller(tenant, i);
        i++;
      }

      e.Result = tuple.Item2;
    }

    /// <summary>
    /// Stops at the first tenant page that reports an error, shows its message and returns false;
    /// pages before it have already been activated. With no tenant pages it returns true.
    /// </summary>
    private bool ActivateTenantControls()
    {
      foreach (I_Controller controller in m_controllers)
      {
        if (controller.GetType() == typeof(AzureNet2Ctrl))
        {
          if (((AzureNet2Ctrl)controller).HasError)
          {
            FlexibleMessageBox.Show(((AzureNet2Ctrl)controller).LastError);
            return false;
          }

          ((AzureNet2Ctrl)controller).ActivateControl();
        }
      }
      return true;
    }

    private void RebuildPagesCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      HandleActivityStartStop(this, false);

      ((ProgressDialog)e.Result).Close();

      if (ActivateTenantControls())
      {
        // Calls the base handler directly, because this class's override would rebuild the tenant
        // pages again while the Azure page is current.
        base.OnButtonNextClicked(sender, EventArgs.Empty);
      }
      else
      {
        // Reports the Azure connection page as invalid after a tenant page error.
        HandleControllerValidityChanged(m_azureConnectionCtrl, false);
      }
    }

    protected override void HandleLicenceTypeChanged(object sender, int licenceTypeAsInt)
    {
      LicenceKind lt = (LicenceKind)licenceTypeAsInt;
      // Same rule as at page creation: only Stopped sets IsUltimate and shows the page.
      m_accessLevelTypeSelectionController.IsUltimate = lt == LicenceKind.Stopped;
      m_accessLevelTypeSelectionController.MustBeConcealed = !(lt == LicenceKind.Stopped);
    }

    protected override void OnButtonNextClicked(object sender, EventArgs e)
    {
      // On the Azure connection page the wizard does not advance now. The tenant pages are rebuilt
      // first, and RebuildPagesCompleted advances later if they all activate.
      if (m_controllers[m_currentPageIdx] == m_azureConnectionCtrl)
      {
        List<AzureTenant> lstNewTenants = m_azureConnectionCtrl.AllTenants;
        RebuildTenantPages(lstNewTenants);
        m_lstTenants = lstNewTenants;
      }
      else
      {
        base.OnButtonNextClicked(sender, e);
      }
    }

    private void FilterMetaFields(List<AttributeInfo> lstFlds)
    {
      string markerFldName = m_settings.GetMarkerUserFieldName();
      string azureIdFldName = m_settings.GetAzureIdFieldName();

      // Only the first field whose Key equals the configured name is removed. A missing field is
      // only logged.
      int markerFldIdx = lstFlds.FindIndex(x => x.Key.Equals(markerFldName));

      if (markerFldIdx >= 0)
      {
        lstFlds.RemoveAt(markerFldIdx);
      }
      else
      {
        m_logger.WarnFormat("Can't find marker field: '{0}'", markerFldName);
      }
      int azureIdFldIdx = lstFlds.FindIndex(x => x.Key.Equals(azureIdFldName));
      if (azureIdFldIdx >= 0)
      {
        lstFlds.RemoveAt(azureIdFldIdx);
      }
      else
      {
        m_logger.WarnFormat("Can't find azureID field: '{0}'", azureIdFldName);
      }

    }

    protected override void CustomControllerValidityChanged(object sender, bool isNowValid)
    {
      // Exact type checks pick the sender; validity changes from other controllers are ignored
      // here.
      if (sender.GetType() == typeof(Net2ConnectionCtrl<LicenceSettings>))
      {
        m_net2Connected = isNowValid;


        if (isNowValid)
        {
          m_lstNet2UserFieldNames = m_net2.GetUserFieldItems(false, false);

          // Two entries not read from Net2 are appended before filtering and sorting, so they sit
          // among the Net2 fields in the sorted list.
          AttributeInfo alarmUserField = new AttributeInfo();
          alarmUserField.Key = "AlarmUser";
          alarmUserField.Value = "Alarm user";
          m_lstNet2UserFieldNames.Add(alarmUserField);

          AttributeInfo antiPassbackUserField = new AttributeInfo();
          antiPassbackUserField.Key = "AntiPassbackUser";
          antiPassbackUserField.Value = "Anti passback user";
          m_lstNet2UserFieldNames.Add(antiPassbackUserField);

          FilterMetaFields(m_lstNet2UserFieldNames);

          // Sorted by display Value, not Key, so "Alarm user" comes before "Anti passback user".
          m_lstNet2UserFieldNames.Sort(delegate (AttributeInfo x, AttributeInfo y)
          {
            return x.Value.CompareTo(y.Value);
          });

          m_lstCardTypes = m_net2.GetZallerenCardTypes(false);

          m_specialSettingsController.SetDepartments(m_net2.GetSortedDepartmentNames());

          m_syncCtrl.Timezones = m_net2.GetTimezones();
        }
      }
      else if (sender.GetType() == typeof(AzureConnectionCtrl))
      {
        // Stores the validity on the Azure page itself.
        m_azureConnectionCtrl.Valid = isNowValid;
      }

    }

  }
}
