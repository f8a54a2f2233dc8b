/*
 * Runs the evaluation page of a directory-to-repository sync setup. The settings setters store
 * values and, when a value really changes, show the page as unevaluated. Clicking Evaluate starts
 * a BackgroundWorker that counts repository users, fetches directory users, groups them by their
 * sorted group combinations, parses card, PIN, plate and caller-ID values, and test-loads photos.
 * EvaluationCompleted then runs a fixed chain of checks: the first one that fails shows a message,
 * sets m_validated false and raises OnValidityChanged only if the page had been valid. Passing
 * every check sets a warning level from 0 to 2 and marks the page valid. The last result stays in
 * fields so the result panel's detail views can use it; the constructor runs before Init, and
 * ADClient must be set before an evaluation because the worker uses m_adHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ADXS;
using log4net;
using ADSync.Config;
using Net2ADSyncServer.DAO;
using Net2Base.Generic;
using Net2Base.DAO;
using Net2ADSyncServerMgr.Resources;
using Net2MgrBase.Controller;
using MainForm = Net2MgrBase.UI.MainForm;

namespace Net2ADSyncServerMgr.Controller
{
   /**
    *  This class is responsible for enumerating the users in the Active Directory and 
    *  making sure that own our internal set-up matches. 
    */
   public class EvaluationCtrl : I_Controller
   {
      private static readonly ILog m_logger = LogManager.GetLogger("EvaluationCtrl");

      private SyncSettings m_settings = null;
      /// <summary>
      /// Holds the directory attribute names and card-format flags. The ADCardMetaInfo setter calls
      /// CopyFrom on this instance instead of replacing the field, so every method here reads the
      /// same object.
      /// </summary>
      private CardMetaInfo m_adCardMetaInfo = new CardMetaInfo();

      /// <summary>
      /// Number of extra progress-bar steps reserved for the access-means pass.
      /// HandleNumerToBeProcessedKnown sets it and GetAccessMeansCountInfo spends it. It starts at
      /// 1.
      /// </summary>
      int m_numExtraProgress = 1;
      private string m_net2ADSyncField = "";
      private string m_net2SyncMarkerField = "";
      private string m_rootOU = "";
      private string m_userFilter = "";
      private string m_adSurnameAttribute = "";

      private EvaluationPanel m_panel = null;
      private ResultPanel m_resultPanel = null;
      private AdSync.ADDirectoryConnector m_adHandler = null;
      private UserRepository m_net2Client = null;

      /// <summary>
      /// 0 means no warning, 1 a warning and 2 a severe warning. EvaluationCompleted resets it to
      /// 0, HandleCardLengthWarning and HandleRemainingWarnings raise it, and Activate and
      /// HandleEvaluationResult read it to choose the label and image.
      /// </summary>
      private int m_warningLevel = 0;
      /// <summary>
      /// Set true only when HandleEvaluationResult passes every check, or when Init finds all three
      /// stored success flags. Every setter that changes an input to the evaluation clears it.
      /// </summary>
      private bool m_validated = false;
      private bool m_useNestedGroups = false;
      private bool m_initialized = false;
      /// <summary>
      /// Both values go unchanged to FetchUsers as the thread count and timeout. The timeout starts
      /// at 60 until ADSyncTimeOut assigns another value.
      /// </summary>
      private short m_maximumADSyncThreads = 0;
      private short m_adSyncTimeOut = 60;

      private LicenceLevel m_licenceType = LicenceLevel.BLUE;
      /// <summary>
      /// m_dictGroupComb, m_adGroupsWithAL and m_lstADUsersFound keep the last worker result for
      /// the show-combinations, show-groups and link-users handlers. They stay null until the first
      /// evaluation returns a result.
      /// </summary>
      private Dictionary<string, int> m_dictGroupComb = null;
      private List<string> m_adGroupsWithAL = null;

      /// <summary>
      /// Directory attribute linked to FirstName, set by PrepareADUserInfo. CheckADUserNameFields
      /// falls back to it when a surname is empty; null means no such link exists.
      /// </summary>
      private string m_firstNameAttribute = null;
      private List<ADUserInfo> m_lstADUsersFound = null;

      // Indicator for deciding whether or not to sync the AD photos.. 
      private string m_adPhotoAttribute = null;
      private bool m_syncPhotos = false;

      /// <summary>
      /// Each entry is read as [0] = directory attribute name and [1] = linked field name.
      /// PrepareADUserInfo and OnLinkAdUsers both use it, so it must be set through
      /// AllLinkedNet2Fields before Evaluate is clicked.
      /// </summary>
      List<string[]> m_lstLinkedNet2ADFields = null;

      /// <summary>
      /// When true, CheckForAccessLevelErrors and HandleRemainingWarnings skip their CABLE
      /// group-combination limits.
      /// </summary>
      public bool UseIndividualAccessLevels { private get; set; }
      public bool MustBeConcealed { get; set; }

      /// <summary>
      /// GetAccessMeansCountInfo clears this at the start of each pass and then adds every user
      /// whose access means had parse errors. OnShowCardProblems builds its table from it.
      /// </summary>
      Dictionary<ADUserInfo, AccessMeans> m_dictUsersWithCardProblems = new Dictionary<ADUserInfo, AccessMeans>();

      private MainForm m_mainForm = null;

      /// <summary>
      /// Write-only. The value goes straight into the card meta info without clearing m_validated.
      /// Activate overwrites it with the repository's card format each time the page is shown.
      /// </summary>
      public int PinLength
      {
         set { m_adCardMetaInfo.SetPinLength(value); }
      }

      /// <summary>
      /// Only a real change resets the panel image and validity, so setting the same value again
      /// keeps a passed evaluation. The other setters below follow the same pattern.
      /// </summary>
      public bool UseNestedGroups
      {
         set
         {
            if (this.m_useNestedGroups != value)
            {
               this.m_useNestedGroups = value;
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_validated = false;
            }
         }
      }

      public short MaximumADSyncThreads
      {
         set { m_maximumADSyncThreads = value; }
      }

      public short ADSyncTimeOut
      {
         set { m_adSyncTimeOut = value; }
      }

      /// <summary>
      /// This does not store the list. It registers the list with LinkedFieldRegistry and derives
      /// the surname attribute from it, which can clear m_validated through ADSurnameField.
      /// </summary>
      public List<string[]> LinkedADNet2Field
      {
         set
         {
            SetInitialSurnameField(value);            
         }
      }

      public LicenceLevel LicenceType
      {
         set
         {
            if (this.m_licenceType != value)
            {
               this.m_validated = false;
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_licenceType = value;
            }
         }
      }

      /// <summary>
      /// IsDifferent is checked before copying, so assigning an equal object leaves a passed
      /// evaluation standing.
      /// </summary>
      public CardMetaInfo ADCardMetaInfo
      {
         set
         {
            if (m_adCardMetaInfo.IsDifferent(value))
            {
               this.m_validated = false;
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               m_adCardMetaInfo.CopyFrom(value);
            }
         }
      }

      public string Net2ADSyncField
      {
         set
         {
            // A stored null counts as a change for any incoming value, because Equals cannot be
            // called on null.
            if (this.m_net2ADSyncField == null || !this.m_net2ADSyncField.Equals(value))
            {
               this.m_net2ADSyncField = value;
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_validated = false;
            }
         }
      }

      public string ADSurnameField
      {
         set
         {
            if (this.m_adSurnameAttribute == null || !this.m_adSurnameAttribute.Equals(value))
            {  
               this.m_adSurnameAttribute = value;
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_validated = false;
            }
         }
      }

      public string Net2SyncMarkerField
      {
         set
         {
            if (this.m_net2SyncMarkerField == null || !this.m_net2SyncMarkerField.Equals(value))
            {
               this.m_net2SyncMarkerField = value;
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_validated = false;
            }
         }
      }

      public string ADRootOU
      {
         set
         {
            // A connector that already exists gets the new search base at once. Otherwise the
            // ADClient setter applies m_rootOU when it creates the connector, so these two setters
            // can be called in either order.
            if (this.m_rootOU == null || !this.m_rootOU.Equals(value))
            {
               // Make sure the ADHelper uses the same value.
               if (this.m_adHandler != null)
                  this.m_adHandler.SetSearchBase(value);

               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_rootOU = value;
               this.m_validated = false;
            }
         }
      }

      public string ADUserFilter
      {
         set
         {
            // Same ordering rule as ADRootOU: a connector created later picks up m_userFilter in
            // the ADClient setter.
            if (this.m_userFilter == null || !this.m_userFilter.Equals(value))
            {
               if (this.m_adHandler != null)
                  this.m_adHandler.SetUserFilter(value);

               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_userFilter = value;
               this.m_validated = false;
            }
         }
      }

      public ADXS.ADClient ADClient
      {
         set
         {
            // We will clear all event handlers before again adding the external handler,
            // and one provided by this controller.
            value.ClearEventHandlers();

            // Extra listener to be able to show progress to the user.
            value.OnNumberToBeProcessedKnown += HandleNumerToBeProcessedKnown;
            value.OnOneRecordProcessed += HandleOneRecordProcessed;
            // Each assignment replaces m_adHandler with a new connector around the client. The
            // stored filter and search base are applied to it again, and blank or whitespace
            // values are skipped so the connector keeps its own defaults.
            this.m_adHandler = new AdSync.ADDirectoryConnector(value, true);

            if (!string.IsNullOrWhiteSpace(this.m_userFilter))
               this.m_adHandler.SetUserFilter(this.m_userFilter);
            if (!string.IsNullOrWhiteSpace(this.m_rootOU))
               this.m_adHandler.SetSearchBase(this.m_rootOU);
         }
      }

      public string ADPhotoAttribute
      {
         set
         {
            if (this.m_adPhotoAttribute == null || !this.m_adPhotoAttribute.Equals(value))
            {
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_adPhotoAttribute = value;
               this.m_validated = false;
            }
         }
      }

      /// <summary>
      /// The panel's photo image is updated on every assignment, even when the value is unchanged
      /// and validity is kept.
      /// </summary>
      public bool SyncADPhotos
      {
         set
         {
            if (this.m_syncPhotos != value)
            {
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
               this.m_syncPhotos = value;
               this.m_validated = false;
            }

            // Change the content of the image to be displayed in the GUI.
            this.m_panel.SetSyncPhotoState(value);
         }
      }

      public bool Valid
      {
         get { return m_validated; }
         set { m_validated = false; }
      }

      public List<string[]> AllLinkedNet2Fields
      {
         set { this.m_lstLinkedNet2ADFields = value; }
      }

      /// <summary>
      /// Builds both panels, wires the five panel buttons to this controller, and adds both
      /// controls to the main form hidden; Activate later makes the evaluation panel visible.
      /// m_panel must be created before the property setters run, because each of them calls
      /// SetFlowImageByIndex on it.
      /// </summary>
      public EvaluationCtrl(MainForm baseForm, SyncSettings settings, UserRepository net2, ToolTip tooltip)
      {
         this.m_settings = settings;
         this.m_net2Client = net2;
         this.m_mainForm = baseForm;

         this.m_panel = new EvaluationPanel(tooltip);
         this.m_panel.SetEvaluateButtonEventHandler(OnEvaluateClicked);
         this.m_panel.SetShowCombinationEventHandler(OnShowCombinations);
         this.m_panel.SetShowGroupsEventHandler(OnShowGroups);
         this.m_panel.SetShowUsersEventHandler(OnLinkAdUsers);
         this.m_panel.SetShowCardProblemEventHandler(OnShowCardProblems);

         // The result panel uses the same location and anchors as the evaluation panel. It stays
         // hidden until a show handler brings it to the front over the evaluation panel.
         this.m_resultPanel = new ResultPanel() 
         { 
            Location = new Point(38, 68), Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right, Visible = false
         };
         this.m_resultPanel.SetCloseEventHandler(HandleResultPanelClose);         

         // Add the user controls.
         baseForm.Controls.Add(m_panel);
         baseForm.Controls.Add(m_resultPanel);

         m_panel.Location = new System.Drawing.Point(38, 68);
         m_panel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
         m_panel.Visible = false;

         // m_adHandler is still null here, so ADUserFilter and ADRootOU only store their values.
         // The ADClient setter applies them once a client is given.
         this.ADUserFilter = settings.GetADUserFilter();
         this.Net2SyncMarkerField = settings.GetNet2SyncMarkerField();
         this.Net2ADSyncField = settings.GetNet2ADSyncField();
         this.ADRootOU = settings.GetSearchRootOU();
         // The card meta fields are set directly, which bypasses the ADCardMetaInfo setter and its
         // validity reset.
         m_adCardMetaInfo.SetAdCardAttribute(m_settings.GetADCardField());
         m_adCardMetaInfo.SetAdCallerIdAttribute(m_settings.GetADCallerIdField());
         m_adCardMetaInfo.SetAdLicensePlateAttribute(m_settings.GetADLicencePlateField());
         m_adCardMetaInfo.SetAdPinAttribute(m_settings.GetADPinField());
         m_adCardMetaInfo.SetHasMifare(m_settings.GetHasMifare());
         m_adCardMetaInfo.SetHexCards(m_settings.GetHexCards());
         m_adCardMetaInfo.SetBytesSwapped(m_settings.GetBytesSwapped());
         m_adCardMetaInfo.SetSkipAdSync(!m_settings.GetHideLicPlAD());

         this.UseNestedGroups = settings.GetUseNestedGroups();
         this.m_useNestedGroups = settings.GetUseNestedGroups();
         // Photo fields are assigned directly, so the panel's photo image is not updated here the
         // way SyncADPhotos would update it.
         this.m_syncPhotos = settings.GetSyncADPhotos();
         this.m_adPhotoAttribute = settings.GetADPhotoField();
         this.UseIndividualAccessLevels = settings.GetIndividualLevels();
      }

      /// <summary>
      /// Must run after construction. It sets m_initialized, which IsChanged and WriteSettings
      /// require before they act. The surname lookup runs before m_validated is restored, so any
      /// reset it causes through ADSurnameField is overwritten. The restored validity needs all
      /// three stored flags to be true.
      /// </summary>
      public void Init()
      {
         this.m_initialized = true;
         SetInitialSurnameField(m_settings.GetLinkedNet2ADFields());
         this.m_licenceType = this.m_settings.GetLicencecType();
         this.m_validated = this.m_settings.GetInitialEvaluationSucceeded() && this.m_settings.IsFillIn() && this.m_settings.IsValid();
      }

      /// <summary>
      /// A valid page shows the label for the last warning level. An unvalidated page has its
      /// dynamic fields cleared and shows as unknown. m_warningLevel is not stored in settings, so
      /// right after Init restores validity it reads 0 and the plain configured label appears.
      /// </summary>
      public void Activate()
      {
         m_logger.DebugFormat("Activated. Is validated: {0}, warninglevel: {1}.", m_validated, m_warningLevel);

         this.m_adCardMetaInfo.SetPinLength(this.m_net2Client.GetCardFormat());
         // The next button is enabled whether or not the page is valid.
         this.m_mainForm.EnableNextButton(true);

         if (this.m_validated)
         {
            if (this.m_warningLevel == 2)
            {
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.Ok);
               this.m_panel.SetFlowLabel(ADGeneric_lang.serviceIsConfigured + ", " + ADGeneric_lang.withSevereWarning);
            }

            else if (this.m_warningLevel == 1)
            {
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.Ok);
               this.m_panel.SetFlowLabel(ADGeneric_lang.serviceIsConfigured + ", " + ADGeneric_lang.withWarning);
            }

            else
            {
               this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.OK_Checkmark);
               this.m_panel.SetFlowLabel(ADGeneric_lang.serviceIsConfigured);
            }
         }

         else
         {
            ClearPreviousValues();
            this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.NotEvaluated);
            this.m_panel.SetFlowLabel(ADGeneric_lang.unknown);
         }

         this.m_panel.Visible = true;
      }

      /// <summary>
      /// Also hides the result panel so it does not stay open over other pages. OnFreezePage is not
      /// raised here.
      /// </summary>
      public void DeActivate()
      {
         this.m_mainForm.EnableNextButton(false);
         this.m_panel.Visible = false;
         this.m_resultPanel.Visible = false;
      }

      public bool IsValid()
      {
         return m_validated;
      }

      /// <summary>
      /// Reports a change only after Init has run and the current validity differs from the stored
      /// flag. For example, a stored true followed by a failed re-evaluation gives true.
      /// </summary>
      public bool IsChanged()
      {
         bool res = (m_settings.IsValid() != m_validated) && m_initialized;
         m_logger.DebugFormat("IsChanged(): {0}.", res);
         return res;
      }

      /// <summary>
      /// Writes back only the validity flag, and only after Init; before that the call only logs.
      /// </summary>
      public void WriteSettings()
      {
         if (m_initialized)
         {
            m_settings.AssignIsValid(m_validated);
            m_logger.DebugFormat("WriteSettings(), validated: {0}.", m_validated);
         }
         
         else
         {
            m_logger.Debug("WriteSettings() called while not initialized.");
         }
      }

      /**
       * Used to extend the 'ToBeProcessed' field when the client needs to retrieve 
       * extra information from the AD.
       */
      private void HandleNumerToBeProcessedKnown(object sender, int num)
      {
         int newNum = num;

         // When access-means attributes are in use, the bar's maximum is raised by a tenth of the
         // record count to leave room for GetAccessMeansCountInfo's steps. For example, num 250
         // gives m_numExtraProgress 25 and a maximum of 275. The cast truncates, so fewer than 10
         // records give 0 extra steps.
         if (m_adCardMetaInfo.GetSkipAdSync() &&
             (m_adCardMetaInfo.GetUseAdCardAttribute() || m_adCardMetaInfo.GetUseAdPlateAttribute() || m_adCardMetaInfo.GetUseAdCallerIdAttribute() || m_adCardMetaInfo.GetUseAdPinAttribute()))
         {
            this.m_numExtraProgress = (int)(0.1 * (double)num);
            newNum += this.m_numExtraProgress;
         }

         else
         {
            // With no access-means attribute in use the maximum stays at num.
            this.m_numExtraProgress = 1;
         }

         m_logger.DebugFormat("Num: {0}, new Num: {1}", num, newNum);
         this.m_mainForm.SetProgressBarMaximum(newNum);
      }

      /**
       * Used to advance the progressbar one step.
       */
      private void HandleOneRecordProcessed(object sender, EventArgs e)
      {
         // Called once per record the client processes, so the bar follows the fetch up to the
         // maximum set above.
         this.m_mainForm.IncreaseProgressBar();
      }

      private void ClearPreviousValues()
      {
         this.m_panel.ClearDynamicFields();
      }

      /// <summary>
      /// The first linked entry whose field at index 1 is "surname", ignoring case, supplies the
      /// surname attribute from index 0 and ends the search. If there is no such entry and the
      /// stored sync field is "surname", sAMAccountName is used instead. Otherwise the previous
      /// surname attribute is kept.
      /// </summary>
      private void SetInitialSurnameField(List<string[]> lstCombinedFields)
      {
         LinkedFieldRegistry.SetLinkedFieldList(lstCombinedFields);

         foreach (String[] entry in LinkedFieldRegistry.GetLinkedFields())
         {
            if (entry[1].Equals("surname", StringComparison.CurrentCultureIgnoreCase))
            {
               this.ADSurnameField = entry[0];
               return;
            }
         }

         // The sync field is read from m_settings here, not from m_net2ADSyncField, which the
         // setter may have changed since.
         if (m_settings.GetNet2ADSyncField().Equals("surname", StringComparison.CurrentCultureIgnoreCase))
         {
            ADSurnameField = "sAMAccountName";
         }
      }

      /// <summary>
      /// Handles a string result from the worker, which is either the query-failed text or an
      /// exception message. It re-enables the panel, shows the page as failed, and raises
      /// OnValidityChanged(false) only when the page had been valid, so listeners see each
      /// transition once.
      /// </summary>
      private void HandleEvaluationException(string errMessage, bool wasValidated)
      {
         FlexibleMessageBox.Show(
            string.Format(ADGeneric_lang.evaluationError, errMessage),
            ADGeneric_lang.mbErrorMessage);

         this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.Error);
         this.m_panel.SetFlowLabel(ADGeneric_lang.evaluationFailed);
         this.m_panel.Enabled = true;
         m_validated = false;

         if (wasValidated)
         {
            this.OnValidityChanged?.Invoke(this, false);
         }
      }

      /// <summary>
      /// Rebuilds ADUserInfo's static attribute list on the UI thread before the worker starts, so
      /// users built during the fetch carry the current attributes. The list holds every linked
      /// attribute, each enabled access-means attribute, and, when photos sync, the photo attribute
      /// as byte[].
      /// </summary>
      private void PrepareADUserInfo()
      {
         // We need an *up-to-date* AD user info object construction settings.
         ADUserInfo.ClearADAttributes();

         // For guessing the Net2 Firstname for users with on fill-in value.
         m_firstNameAttribute = null;

         // Add all attributes that are found in the TEMPLATE.
         foreach (string[] linkedNet2AD in m_lstLinkedNet2ADFields)
         {
            // Unlike the case-insensitive "surname" match in SetInitialSurnameField, this match is
            // case-sensitive. Because the loop does not stop, the last matching entry wins.
            if (linkedNet2AD[1].Equals("FirstName"))
            {
               m_firstNameAttribute = linkedNet2AD[0];
            }

            ADUserInfo.AddADAttribute(new ADAttribute(linkedNet2AD[0], typeof(string)));
         }

         if (m_adCardMetaInfo.GetUseAdCardAttribute())
         {
            ADUserInfo.AddADAttribute(new ADAttribute(m_adCardMetaInfo.GetAdCardAttribute(), typeof(string)));
         }

         if (m_adCardMetaInfo.GetUseAdCallerIdAttribute())
         {
            ADUserInfo.AddADAttribute(new ADAttribute(m_adCardMetaInfo.GetAdCallerIdAttribute(), typeof(string)));
         }

         if (m_adCardMetaInfo.GetUseAdPlateAttribute())
         {
            ADUserInfo.AddADAttribute(new ADAttribute(m_adCardMetaInfo.GetAdLicensePlateAttribute(), typeof(string)));
         }

         if (m_adCardMetaInfo.GetUseAdPinAttribute())
         {
            ADUserInfo.AddADAttribute(new ADAttribute(m_adCardMetaInfo.GetAdPinAttribute(), typeof(string)));
         }

         if (this.m_syncPhotos)
         {
            // The photo attribute is registered as the photo source and is also added with type
            // byte[], so it is requested as binary data rather than text.
            ADUserInfo.SetPhotoAttribute(this.m_adPhotoAttribute);
            ADUserInfo.AddADAttribute(new ADAttribute(this.m_adPhotoAttribute, typeof(byte[])));
         }
      }

      /// <summary>
      /// Disables the panel while work runs and tells listeners through OnActivityStartStop.
      /// Callers pass true when a worker starts and false from each completion handler.
      /// </summary>
      private void ActivityStartStop(bool start)
      {
         this.m_panel.Enabled = !start;
         this.OnActivityStartStop?.Invoke(this, start);
      }

      /// <summary>
      /// Runs on the UI thread: it resets the progress bar, locks the panel, prepares the attribute
      /// list and then starts the worker. EvaluationCompleted reverses the lock.
      /// </summary>
      private void OnEvaluateClicked(object sender, EventArgs e)
      {
         this.m_panel.ShowEvaluationInProgess(true);
         this.m_mainForm.ResetProgressBar();
         this.m_panel.Enabled = false;

         ActivityStartStop(true);

         BackgroundWorker worker = new BackgroundWorker();
         worker.DoWork += EvaluateASync;
         worker.RunWorkerCompleted += EvaluationCompleted;
         worker.WorkerReportsProgress = false;

         // The worker reads these as Item1 = marker field, Item2 = sync field and Item3 = the
         // marker value. The same "AD_SYNCED" literal is used by RemoveObsoleteMarkerAsync and the
         // link-users form.
         Tuple<string, string, string> args = new Tuple<string, string, string>(this.m_net2SyncMarkerField, this.m_net2ADSyncField, "AD_SYNCED");

         // We need an *up-to-date* AD user info object construction settings.
         PrepareADUserInfo();

         worker.RunWorkerAsync(args);
      }

      /// <summary>
      /// Turns a directory value into text. A string passes through unchanged; an object[] is
      /// joined with ';' using only its string and int elements; null and any other type give null.
      /// For example, {"1234", 56} gives "1234;56" and an empty array gives "".
      /// </summary>
      private string ConvertObjValueToString(object objVal)
      {
         if (objVal == null)
            return null;

         Type val = objVal.GetType();

         if (val == typeof(string))
         {
            return objVal as string;
         }

         else if (val == typeof(object[]))
         {
            string res = "";
            bool flag = false;

            foreach (object entry in objVal as object[])
            {
               // The separator is added before every element after the first, even one whose type
               // is then skipped, so {"a", 2.5, "b"} gives "a;;b".
               if (flag)
               {
                  res += ";";
               }

               else
               {
                  flag = true;
               }

               if (entry.GetType() == typeof(string))
               {
                  res += (entry as string);
               }

               else if (entry.GetType() == typeof(int))
               {
                  res += ((int) entry).ToString();
               }
            }

            return res;
         }

         return null;
      }

      /// <summary>
      /// Reads each enabled access-means attribute of one user as text and leaves disabled ones
      /// null. It wraps the values and the card-format settings in an AccessMeans and parses it at
      /// once. CheckMifareCardLength is set before ParseAccessMeans so the parse runs with it;
      /// GetAccessMeansCountInfo then counts CardsWithSuspiciousLength.
      /// </summary>
      private AccessMeans GetCardAndPinInfo(ADUserInfo adUser)
      {
         string cardField = null;
         string calIdField = null;
         string pinField = null;
         string lpField = null;

         if (m_adCardMetaInfo.GetUseAdCardAttribute())
         {
            object valObj = adUser.GetADAttributeValue(m_adCardMetaInfo.GetAdCardAttribute());
            cardField = this.ConvertObjValueToString(valObj);
         }

         if (m_adCardMetaInfo.GetUseAdPlateAttribute())
         {
            object valObj = adUser.GetADAttributeValue(m_adCardMetaInfo.GetAdLicensePlateAttribute());
            lpField = this.ConvertObjValueToString(valObj);
         }

         if (m_adCardMetaInfo.GetUseAdCallerIdAttribute())
         {
            object valObj = adUser.GetADAttributeValue(m_adCardMetaInfo.GetAdCallerIdAttribute());
            calIdField = this.ConvertObjValueToString(valObj);
         }

         if (m_adCardMetaInfo.GetUseAdPinAttribute())
         {
            object valObj = adUser.GetADAttributeValue(m_adCardMetaInfo.GetAdPinAttribute());
            pinField = this.ConvertObjValueToString(valObj);
         }

         // The constructor takes card, PIN, plate and caller ID in that order, which differs from
         // the order the values are read above.
         AccessMeans res = new AccessMeans(
            cardField, 
            pinField, 
            lpField, 
            calIdField, 
            m_adCardMetaInfo.GetHasMifare(), 
            m_adCardMetaInfo.GetHexCards(),
            m_adCardMetaInfo.GetBytesSwapped(),
            m_adCardMetaInfo.GetPinLength(),
            Net2Base.DAO.CardType.Unspecified, 
            false,
            false);

         res.CheckMifareCardLength = true;
         res.ParseAccessMeans();
         return res;
      }

      /// <summary>
      /// Works only when the skip flag is set and a card, plate or caller-ID attribute is in use;
      /// otherwise all three counts stay 0 and the problem map stays empty. A user with no parse
      /// errors adds one per card, one per plate and one for a non-empty PIN. A user with errors
      /// adds its error count instead and is recorded. Any suspicious-length card adds one to
      /// numSuspiciousMeans, whatever the errors.
      /// </summary>
      private void GetAccessMeansCountInfo(List<ADUserInfo> lstADUI, out int numInvalidAccessMeans, out int numValidAccessMeans, out int numSuspiciousMeans)
      {
         numInvalidAccessMeans = 0;
         numValidAccessMeans = 0;
         numSuspiciousMeans = 0;

         m_dictUsersWithCardProblems.Clear();

         if (m_adCardMetaInfo.GetSkipAdSync())
         {
            if (m_adCardMetaInfo.GetUseAdCardAttribute() || m_adCardMetaInfo.GetUseAdPlateAttribute() || m_adCardMetaInfo.GetUseAdCallerIdAttribute())
            {
               double multiplier = 0;
               double counter = 0;
               int lastCount = 0;

               // If more extra steps were reserved than there are users, the surplus is stepped
               // off first. The loop runs diff + 1 times, so 30 reserved for 25 users steps 6
               // times here, and each user then steps once.
               if (this.m_numExtraProgress > lstADUI.Count)
               {
                  int diff = this.m_numExtraProgress - lstADUI.Count;

                  while (diff >= 0)
                  {
                     this.m_mainForm.IncreaseProgressBar();
                     diff--;
                  }

                  multiplier = 1.0;
               }

               else if (this.m_numExtraProgress > 0)
               {
                  multiplier = lstADUI.Count / this.m_numExtraProgress;
               }

               else
               {
                  // With 0 reserved steps, which happens for fewer than 10 records, the multiplier
                  // is still 1.0, so the bar steps once per user.
                  multiplier = 1.0;
               }

               foreach (ADUserInfo adUser in lstADUI)
               {
                  AccessMeans accMeans = this.GetCardAndPinInfo(adUser);

                  if (accMeans.AllParseErrors.Count == 0)
                  {
                     numValidAccessMeans += accMeans.Cards.Count;
                     numValidAccessMeans += accMeans.LicencePlates.Count;

                     if (!string.IsNullOrEmpty(accMeans.PinCode))
                     {
                        numValidAccessMeans++;
                     }
                  }

                  else
                  {
                     numInvalidAccessMeans += accMeans.AllParseErrors.Count;
                     m_dictUsersWithCardProblems.Add(adUser, accMeans);
                  }

                  if (accMeans.CardsWithSuspiciousLength.Count != 0)
                  {
                     numSuspiciousMeans++;
                  }

                  // counter grows by the multiplier for each user, and the bar steps whenever its
                  // whole part passes lastCount. With a multiplier of 1.0 that is exactly one step
                  // per user.
                  counter += multiplier;

                  if ((int)counter > lastCount)
                  {
                     this.m_mainForm.IncreaseProgressBar();
                     lastCount = (int)counter;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Runs on the worker thread and returns either an EvaluationResult or a string through
      /// e.Result; EvaluationCompleted tells them apart by type. The repository counts come first,
      /// and the base access levels feed BuildGroupMap before the user fetch. Any exception,
      /// including GetBaseAccessLevels' duplicate-name exception, becomes its message string.
      /// </summary>
      private void EvaluateASync(object sender, DoWorkEventArgs e)
      {
         try
         {
            Tuple<string, string, string> args = e.Argument as Tuple<string, string, string>;

            // EvaluationResult stores these as synced users, users synced by other apps and users
            // only marked as synced. GetDefaultId's value becomes the active-user count.
            int synced = this.m_net2Client.FindUserIdByName(args.Item1, args.Item2, args.Item3);
            int syncByOther = this.m_net2Client.FindUserIdByCode(args.Item1, args.Item3);
            int syncedSomething = this.m_net2Client.FindUserId(args.Item1, args.Item2, args.Item3);
            int totalNrOfUsers = this.m_net2Client.GetDefaultId();
           
            List<string> baseLevels = this.GetBaseAccessLevels();
            m_adHandler.BuildGroupMap(baseLevels, this.m_useNestedGroups);
            List<ADUserInfo> lstADUI = m_adHandler.FetchUsers(this.m_maximumADSyncThreads, this.m_adSyncTimeOut);

            // We need to check if the query has failed. 
            if (lstADUI == null)
            {
               // A null list is reported as the query-failed text. An empty list is a normal
               // result, which CheckForNumberADUsersError rejects later.
               e.Result = ADGeneric_lang.adQueryFailed;
            }

            else 
            {
               Tuple<int, bool> adPhotoInfo = GetADPhotoInfo(lstADUI);

               // GetADGroupCombinations sorts each user's group list in place, so the combination
               // keys, and the groups GetADGroupsWithAccessLevel splits out of them, follow sorted
               // order.
               Dictionary<string, int> dict = GetADGroupCombinations(lstADUI);
               List<string> lstADGroupsWithNet2 = GetADGroupsWithAccessLevel(dict);

               int numInvalidAccessMeans = 0;
               int numValidAccessMeans = 0;
               int numSuspiciousCards = 0;
               this.GetAccessMeansCountInfo(lstADUI, out numInvalidAccessMeans, out numValidAccessMeans, out numSuspiciousCards);

               EvaluationResult res = new EvaluationResult(
                  synced,
                  syncByOther,
                  totalNrOfUsers,
                  syncedSomething,
                  numInvalidAccessMeans, 
                  numValidAccessMeans, 
                  numSuspiciousCards,
                  dict, 
                  lstADUI, 
                  lstADGroupsWithNet2, 
                  baseLevels, 
                  adPhotoInfo);

               e.Result = res;
            }
         }

         catch (Exception exc)
         {
            e.Result = exc.Message;
            m_logger.ErrorFormat("Evaluation went wrong.. Stacktrace: {0}", exc);
         }
      }

      /// <summary>
      /// Started after a passed evaluation once the user agrees. The panel stays disabled until
      /// RemoveObsoleteMarkerCompleted runs.
      /// </summary>
      private void RemoveObsoleteMarkers()
      {
         m_logger.Info("Removing obsolete markers!");
         this.ActivityStartStop(true);

         BackgroundWorker worker = new BackgroundWorker();
         worker.DoWork += RemoveObsoleteMarkerAsync;
         worker.RunWorkerCompleted += RemoveObsoleteMarkerCompleted;
         worker.WorkerReportsProgress = false;

         worker.RunWorkerAsync();
      }

      /// <summary>
      /// Finds the users that carry the marker value, blanks the property whose name equals the
      /// marker field through reflection, and saves each one. A user type without a public instance
      /// property of that name is saved unchanged. The result is the list, or an exception message
      /// string.
      /// </summary>
      private void RemoveObsoleteMarkerAsync(object sender, DoWorkEventArgs e)
      {
         try
         {
            List<Net2UserInfo> list = this.m_net2Client.FindUsers(this.m_net2SyncMarkerField, "AD_SYNCED", this.m_net2ADSyncField);
                     
            foreach (Net2UserInfo info in list)
            {
               var props = info.GetType().GetProperty(this.m_net2SyncMarkerField, BindingFlags.Instance | BindingFlags.Public);

               if (props != null)
               {
                  props.SetValue(info, "", null);
               }
                        
               this.m_net2Client.SaveUser(info);
            }

            e.Result = list;
         }

         catch (Exception exc)
         {
            e.Result = exc.Message;
         }
      }

      /// <summary>
      /// Only a list result shows the count of modified users; a string result shows nothing.
      /// </summary>
      private void RemoveObsoleteMarkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         this.ActivityStartStop(false);            

         if (e.Result.GetType() == typeof(List<Net2UserInfo>))
         {
            List<Net2UserInfo> lstRemoved = (List<Net2UserInfo>) e.Result;
            FlexibleMessageBox.Show(
               string.Format(ADGeneric_lang.numUsersModified, lstRemoved.Count),
               ADGeneric_lang.mbSuccess,
               MessageBoxButtons.OK);
         }
      }

      /// <summary>
      /// Writes the counts into the panel before any check runs, so a failed evaluation still shows
      /// its figures. The photo count appears only when photos sync.
      /// </summary>
      private void SetPanel(EvaluationResult evalRes)
      {
         this.m_panel.ClearEvaluationFields();
         this.m_panel.SetNumSyncedNet2Users(evalRes.NumSyncedUsers);
         this.m_panel.SetNumActiveNet2Users(evalRes.NumActiveUsers);
         this.m_panel.SetNumADUsers(evalRes.LstADUsers.Count);
         this.m_panel.SetNumMatchingADGroups(evalRes.ListGroupsWithAccessLevel);
         this.m_panel.SetNumNet2AccessLevels(evalRes.ListBaseAccessLevels.Count);
         this.m_panel.SetADGroupCombinations(evalRes.DictGroupCombinations);
         this.m_panel.SetNumInvalidAccessMeans(evalRes.NumInvalidAccessMeans);
         this.m_panel.SetNumValidAccessMeans(evalRes.NumValidAccessMeans);
         this.m_panel.Enabled = true;

         if (this.m_syncPhotos)
         {
            this.m_panel.SetNumberADPhotos(evalRes.ADPhotoInfo.Item1);
         }
      }

      private void LogEvalResult(EvaluationResult evalRes)
      {
         // Logged before any check, so the raw figures reach the log even when a check then fails.
         m_logger.InfoFormat(
            "Evaluation result: num net2 users synced: {0}, num net2 users found: {1},\n" +
            "num AD users synced: {2}, num matching AD groups: {3}, num Net2 access levels: {4},\n" +
            "num group combinations: {5}, num valid access  means: {6}, num INVALID access means: {7}, num suspicious means: {8}," + 
            "num users marked only as being synced: {9}, num users synced by an other application: {10}.",
            evalRes.NumSyncedUsers, evalRes.NumActiveUsers,
            evalRes.LstADUsers.Count, evalRes.ListGroupsWithAccessLevel.Count, evalRes.ListBaseAccessLevels.Count,
            evalRes.DictGroupCombinations.Count, evalRes.NumValidAccessMeans, evalRes.NumInvalidAccessMeans, evalRes.NumSuspiciousMeans,
            evalRes.NumUserMarkedAsSynced, evalRes.NumSyncedByOtherApps);
      }

      /// <summary>
      /// Offers removal only when at least one user is marked as synced, with singular wording for
      /// exactly one. Only Yes returns true, so No and Cancel both keep the markers.
      /// </summary>
      private bool AskForRemovaOfObsoleteSyncMarkers(EvaluationResult evalRes)
      {
         if (evalRes.NumUserMarkedAsSynced > 0)
         {
            string msg = string.Format(ADGeneric_lang.removeMarkedAsSyncedMarkers, evalRes.NumUserMarkedAsSynced);

            if (evalRes.NumUserMarkedAsSynced == 1)
            {
               msg = ADGeneric_lang.removeMarkedAsSyncedMarker;
            }
            
            if (FlexibleMessageBox.Show(msg, ADGeneric_lang.mbWarningQuestionMessage, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
            {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Runs on the UI thread. wasValidated is captured before any check can clear m_validated,
      /// and m_warningLevel is reset so warnings from the previous run do not carry over. A string
      /// result means failure; anything else is an EvaluationResult.
      /// </summary>
      private void EvaluationCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         bool wasValidated = this.m_validated;
         this.m_warningLevel = 0;

         ActivityStartStop(false);
         this.m_mainForm.ResetProgressBar();

         if (e.Result.GetType() == typeof(string))
         {
            HandleEvaluationException((string)e.Result, wasValidated);
         }

         else
         {
            HandleEvaluationResult((EvaluationResult)e.Result, wasValidated);
         }
      }

      /// <summary>
      /// Outside the CABLE licence, every combination key must itself be one of the groups found,
      /// which holds only when each user has at most one group. For example, keys {'A', 'A -- B'}
      /// give groups {A, B}: both sizes are 2, but 'A -- B' is not in the list, so the check fails.
      /// </summary>
      private bool CheckGroups(EvaluationResult evalRes, bool wasValidated)
      {
         // The users with more than one AD security group doesn't match with the number of AD security groups found.
         if (m_licenceType != LicenceLevel.CABLE && !this.CheckNet2ADGroupsAreEqual(evalRes.DictGroupCombinations, evalRes.ListGroupsWithAccessLevel))
         {
            FlexibleMessageBox.Show(ADGeneric_lang.usersWithMulipleGroups, ADGeneric_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

            this.SetPanelErrorState(EvaluationPanel.FlowLabel.ErrorWithDetails);
            this.m_validated = false;

            if (wasValidated)
            {
               this.OnValidityChanged?.Invoke(this, false);
            }

            return false;
         }

         return true;
      }

      /// <summary>
      /// Fails when photos sync and GetADPhotoInfo reported a photo that Image.FromStream could not
      /// load.
      /// </summary>
      private bool CheckForPhotoErrors(EvaluationResult evalRes, bool wasValidated)
      {
         // Error encouterd reading the photo data.
         if (m_syncPhotos && !evalRes.ADPhotoInfo.Item2)
         {
            FlexibleMessageBox.Show(string.Format(ADGeneric_lang.photoConversionFailed, this.m_adPhotoAttribute), ADGeneric_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.SetPanelErrorState(EvaluationPanel.FlowLabel.PhotoProblemDetected);
            this.m_validated = false;

            if (wasValidated)
            {
               this.OnValidityChanged?.Invoke(this, false);
            }

            return false;
         }

         return true;
      }

      /// <summary>
      /// Uses the same enable condition as GetAccessMeansCountInfo, so the counts it reads come
      /// from a real pass. More than 2 invalid values fail, so 2 passes and 3 fails; having users
      /// but no valid value at all also fails. The card-problem button is shown whenever the check
      /// applies, pass or fail, and hidden otherwise.
      /// </summary>
      private bool CheckForCardErrors(EvaluationResult evalRes, bool wasValidated)
      {
         // We'll generate errors due to invalid card errors only if a card field was given.
         if (m_adCardMetaInfo.GetSkipAdSync())
         {
            if (m_adCardMetaInfo.GetUseAdCardAttribute() || m_adCardMetaInfo.GetUseAdPlateAttribute() || m_adCardMetaInfo.GetUseAdCallerIdAttribute())
            {           
               this.m_panel.SetShowCardProblemButtonVisibility(true);

               // User has a lot of problems..
               if (evalRes.NumInvalidAccessMeans > 2)
               {
                  FlexibleMessageBox.Show(ADGeneric_lang.tooManyCardProblems, ADGeneric_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  this.SetPanelErrorState(EvaluationPanel.FlowLabel.CardProblemDetected);
                  this.m_validated = false;

                  if (wasValidated)
                  {
                     this.OnValidityChanged?.Invoke(this, false);
                  }

                  return false;
               }

               // None of the users had a valid card number (or pin).
               else if (evalRes.NumValidAccessMeans == 0 && evalRes.LstADUsers.Count > 0)
               {
                  FlexibleMessageBox.Show(ADGeneric_lang.noAccessMeansFound, ADGeneric_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  this.SetPanelErrorState(EvaluationPanel.FlowLabel.NoCardDetected);
                  this.m_validated = false;

                  if (wasValidated)
                  {
                     this.OnValidityChanged?.Invoke(this, false);
                  }

                  return false;
               }

               return true;
            }
         }

         // None was found, hence, we don't really need the button.
         this.m_panel.SetShowCardProblemButtonVisibility(false);
         return true;
      }

      private bool CheckForAccessLevelErrors(EvaluationResult evalRes, bool wasValidated)
      {
         // Applies only to the CABLE licence with shared access levels: more than 240 distinct
         // combinations fail. Counts of 231 to 240 pass here but get a severe warning in
         // HandleRemainingWarnings.
         if (this.m_licenceType == LicenceLevel.CABLE && !UseIndividualAccessLevels && evalRes.DictGroupCombinations.Count > 240)
         {
            FlexibleMessageBox.Show(ADGeneric_lang.numberADGroupsTooHigh, ADGeneric_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.SetPanelErrorState(EvaluationPanel.FlowLabel.TooManyADGroups);
            this.m_validated = false;

            if (wasValidated)
            {
               this.OnValidityChanged?.Invoke(this, false);
            }

            return false;
         }

         return true;
      }

      private bool CheckForLicenceError(EvaluationResult evalRes, bool wasValidated)
      {
         // With the BLUE licence, more than 100 directory users fail; exactly 100 passes.
         if (this.m_licenceType == LicenceLevel.BLUE && evalRes.LstADUsers.Count > 100)
         {
            FlexibleMessageBox.Show(
               string.Format(ADGeneric_lang.numberOfUsersTooHigh, evalRes.LstADUsers.Count), 
               ADGeneric_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

            this.SetPanelErrorState(EvaluationPanel.FlowLabel.TooManyUsers);
            this.m_validated = false;

            if (wasValidated)
            {
               this.OnValidityChanged?.Invoke(this, false);
            }

            return false;
         }

         return true;
      }

      private bool CheckForNumberADUsersError(EvaluationResult evalRes, bool wasValidated)
      {
         // An empty user list fails, and the panel shows the TooManyUsers label for it.
         if (evalRes.LstADUsers.Count == 0)
         {
            string noAdUsersFoundMsg = ADGeneric_lang.noAdUsersFound;

            FlexibleMessageBox.Show(noAdUsersFoundMsg, ADGeneric_lang.configError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            SetPanelErrorState(EvaluationPanel.FlowLabel.TooManyUsers);

            m_logger.Info(noAdUsersFoundMsg);
            m_validated = false;

            if (wasValidated)
               this.OnValidityChanged?.Invoke(this, false);

            return false;
         }

         return true;
      }

      private void HandleCardLengthWarning(EvaluationResult evalRes)
      {
         // We should warn the user that it's strange to have normal cards.
         if (m_adCardMetaInfo.GetSkipAdSync())
         {
            // A severe warning, level 2, is given only when cards come from the card attribute
            // with swapped bytes and at least one user had a suspicious-length card.
            if (m_adCardMetaInfo.GetUseAdCardAttribute() && m_adCardMetaInfo.GetBytesSwapped() && evalRes.NumSuspiciousMeans > 0)
            {
               string msg = string.Format(ADGeneric_lang.suspiciousCardLength, evalRes.NumSuspiciousMeans);
               FlexibleMessageBox.Show(msg, ADGeneric_lang.severeWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
               m_logger.Info(msg);
               this.m_warningLevel = 2;
            }
         }
      }

      /// <summary>
      /// Applies at most one of the branches below, in priority order: the CABLE combination limit,
      /// then the count of users left unsynced, then the near-limit and missing-photo warnings.
      /// prepareExistingUsers is true only if the user answers Yes in the middle branch.
      /// </summary>
      private void HandleRemainingWarnings(EvaluationResult evalRes, out bool prepareExistingUsers)
      {
         prepareExistingUsers = false;

         // Active users minus synced users minus users synced by other apps. For example, 40 - 10
         // - 5 = 25 is above 5 and at least 20, so the user is asked and the level becomes 2; a
         // result of 12 would give level 1.
         int newSyncCount = evalRes.NumActiveUsers - evalRes.NumSyncedUsers - evalRes.NumSyncedByOtherApps;

         // Adding too many users at a time (> 20 recommended).
         if (m_licenceType == LicenceLevel.CABLE && !UseIndividualAccessLevels && evalRes.DictGroupCombinations.Count > 230)
         {
            string msg = ADGeneric_lang.numADGroupsExtremeHigh;
            FlexibleMessageBox.Show(msg, ADGeneric_lang.severeWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_logger.Info(msg);
            this.m_warningLevel = 2;
            this.m_panel.SetFlowLabel(EvaluationPanel.FlowLabel.TooManyADGroups, true);
         }
         
         else if (newSyncCount > 5)
         {
            // Warn about the X number of users not being deleted.
            string msg = string.Format(ADGeneric_lang.wouldLeaveUsersUntouched, newSyncCount);
            DialogResult res = FlexibleMessageBox.Show(msg, ADGeneric_lang.mbWarningQuestionMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
            m_logger.Info(msg);

            // Yes makes the link-users button visible once the evaluation passes.
            prepareExistingUsers = res == DialogResult.Yes;
            m_logger.Info(string.Format("Preparing existing users: '{0}'", res));

            if (newSyncCount >= 20)
            {
               this.m_warningLevel = 2;
            }

            else
            {
               this.m_warningLevel = 1;
            }

            this.m_panel.SetFlowLabel(EvaluationPanel.FlowLabel.MassWarning, true);

            // There are already users being synced, therefore, we should show a corresponding warning.
            if (evalRes.NumSyncedUsers > 0)
            {
               // Added on top of MassWarning when some users are already synced.
               this.m_panel.SetFlowLabel(EvaluationPanel.FlowLabel.WarningAboutCorrespondingUsers, true);
            }
         }

         else
         {
            // Warning if we are about to sync AD groups to access levels being close to the maximum number
            // of combinations.
            if (m_licenceType == LicenceLevel.CABLE && !UseIndividualAccessLevels && evalRes.DictGroupCombinations.Count > 200)
            {
               // Between 201 and 230 combinations under CABLE with shared levels gives level 1.
               // The photo branch is reached only when this branch does not apply.
               string msg = ADGeneric_lang.numAdGroupsReachingMaximum;
               FlexibleMessageBox.Show(msg, ADGeneric_lang.mbWarningMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
               this.m_warningLevel = 1;
               m_logger.Info(msg);
               this.m_panel.SetFlowLabel(EvaluationPanel.FlowLabel.TooManyADGroups, true);
            }

            // No photos.
            else if (this.m_syncPhotos && evalRes.ADPhotoInfo.Item1 == 0)
            {
               // Photos enabled but none found is only a warning, whereas an unreadable photo
               // already failed in CheckForPhotoErrors.
               FlexibleMessageBox.Show(string.Format(ADGeneric_lang.noPhotosFound, this.m_adPhotoAttribute), ADGeneric_lang.mbWarningMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
               this.m_warningLevel = 1;
               this.m_panel.SetFlowLabel(EvaluationPanel.FlowLabel.PhotoProblemDetected, true);
            }
         }
      }

      /**
       * Returns the result
       */
      private void HandleEvaluationResult(EvaluationResult evalRes, bool wasValidated)
      {
         // Results are stored in fields before any check runs, so the detail views show this run's
         // data even after a failure.
         this.LogEvalResult(evalRes);
         this.SetPanel(evalRes);

         // Make sure we remember.
         this.m_adGroupsWithAL = evalRes.ListGroupsWithAccessLevel;
         this.m_dictGroupComb = evalRes.DictGroupCombinations;
         this.m_lstADUsersFound = evalRes.LstADUsers;

         // By logging to the log we can see that we have a unique field.
         this.LogNet2AccessLevelsEncountered(evalRes.ListBaseAccessLevels);
         // Must follow the field assignments above, because it reads m_adGroupsWithAL and
         // m_dictGroupComb.
         this.LogSecurityGroupsEncountered();

         // The checks run in this order and the first failure returns. Each failing check has
         // already shown its message, set the error state and, if needed, raised
         // OnValidityChanged(false).
         if (!this.CheckADUserNameFields(evalRes.LstADUsers, wasValidated))
         {
            return;
         }

         // Make sure there are no issues with the groups.
         if (!this.CheckGroups(evalRes, wasValidated))
         {
            return;
         }

         // Make sure we have no issues related to the photos.
         if (!this.CheckForPhotoErrors(evalRes, wasValidated))
         {
            return;
         }

         // Make sure there are no issues related to the cards.
         if (!this.CheckForCardErrors(evalRes, wasValidated))
         {
            return;
         }

         if (!this.CheckForCardErrors(evalRes, wasValidated))
         {
            return;
         }

         // Make sure there are no issues related to the number of groups.
         if (!this.CheckForAccessLevelErrors(evalRes, wasValidated))
         {
            return;
         }

         // Make sure there are no issues related to the Net2 license.
         if (!this.CheckForLicenceError(evalRes, wasValidated))
         {
            return;
         }

         // Make sure we have no issues related to the number of AD Users.
         if (!this.CheckForNumberADUsersError(evalRes, wasValidated))
         {
            return;
         }

         // No critical errors has been encountered, let us continue to see if we should warn the user about anything.
         this.HandleCardLengthWarning(evalRes);

         bool prepareExistingUsers;
         this.HandleRemainingWarnings(evalRes, out prepareExistingUsers);

         // Warnings change only the label and image; the page is still marked valid below.
         if (this.m_warningLevel == 0)
         {
            this.m_panel.SetFlowLabel(ADGeneric_lang.serviceIsConfigured + "!");
            this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.OK_Checkmark);       
         }

         else if (this.m_warningLevel == 1)
         {
            this.m_panel.SetFlowLabel(ADGeneric_lang.serviceIsConfigured + ", " + ADGeneric_lang.withWarning);
            this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.Ok);
         }

         else
         {
            this.m_panel.SetFlowLabel(ADGeneric_lang.serviceIsConfigured + ", " + ADGeneric_lang.withSevereWarning);           
            this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.Ok);
         }
      
         this.m_validated = true;
         m_logger.DebugFormat("Evaluation succeeded with warning level: '{0}'.", this.m_warningLevel);
         
         // Raised with true on every pass, even when the page was already valid. The failure paths
         // raise false only on a change.
         this.OnValidityChanged?.Invoke(this, m_validated);
         this.m_panel.SetShowUsersButtonVisibility(prepareExistingUsers);

         // The marker-removal prompt comes last, after validity is published. Its worker runs
         // separately from this result.
         if (this.AskForRemovaOfObsoleteSyncMarkers(evalRes))
         {
            this.RemoveObsoleteMarkers();
         }
      }

      /// <summary>
      /// Counts users that have photo bytes and test-loads photos with Image.FromStream; after the
      /// first successful load, only photos under 1000 bytes are loaded. An ArgumentException sets
      /// the failure flag and stops the loop, so numPhotos then counts only users before the bad
      /// photo. Returns (0, true) when photos do not sync.
      /// </summary>
      private Tuple<int, bool> GetADPhotoInfo(List<ADUserInfo> lstADUI)
      {
         int numPhotos = 0;
         bool convertOK = true;
         bool syncPhotos = this.m_syncPhotos;
         bool largestFound = false;
         long largest = 0;

         if (syncPhotos)
         {
            foreach (ADUserInfo adUser in lstADUI)
            {
               if (adUser.ADPhotoByteArray != null)
               {
                  if (!largestFound || adUser.ADPhotoByteArray.Length < 1000)
                  {
                     try
                     {
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(adUser.ADPhotoByteArray))
                        {
                           // Make sure we do not encounter any problems when retrieving it out again.
                           Image imgTemp = Image.FromStream(ms);
                           
                           // largest only feeds the debug log and tracks the largest photo that
                           // was actually loaded.
                           if(ms.Length > largest)
                           {
                              largest = ms.Length;
                           }
                        }
                     }

                     catch (ArgumentException)
                     {
                        m_logger.Warn("Encounterd an invalid AD Photo value..");
                        convertOK = false;
                        break;
                     }

                     largestFound = true;
                  }

                  numPhotos++;
               }
            }

            m_logger.DebugFormat("Largest photo encounterd: {0}.", largest);   
         }

         return new Tuple<int, bool>(numPhotos, convertOK);
      }

      /// <summary>
      /// Writes the names quoted and comma-separated, with a line break after every fifth name. For
      /// example, six names give five on the first line and one on the second.
      /// </summary>
      private void LogNet2AccessLevelsEncountered(List<string> lstAccessLevels)
      {
         StringBuilder sb = new StringBuilder();
         bool flag = false;
         int cnt = 0;
         foreach (string str in lstAccessLevels)
         {
            if (flag) { sb.Append(", "); } else { flag = true; }
            sb.Append('\'').Append(str).Append('\'');

            if (++cnt % 5 == 0)
            {
               sb.Append('\n');
               flag = false;
            }
         }

         m_logger.DebugFormat("Net2 Access levels found:\n{0}", sb.ToString());
      }

      /// <summary>
      /// Logs three lists in the same quoted, five-per-line format. cnt is not reset between them,
      /// so breaks in the second and third lists fall where the running total reaches a multiple of
      /// five.
      /// </summary>
      private void LogSecurityGroupsEncountered()
      {
         StringBuilder sb = new StringBuilder();
         bool flag = false;
         int cnt = 0;
         foreach (string str in this.m_adHandler.CollectedGroupNames)
         {
            if (flag) { sb.Append(", "); } else { flag = true; }
            sb.Append('\'').Append(str).Append('\'');

            if (++cnt % 5 == 0)
            {
               sb.Append('\n');
               flag = false;
            }
         }

         m_logger.DebugFormat("AD Security Groups found:\n{0}", sb.ToString());

         sb.Clear();
         flag = false;
         foreach (string str in this.m_adGroupsWithAL)
         {
            if (flag) { sb.Append(", "); } else { flag = true; }
            sb.Append('\'').Append(str).Append('\'');

            if (++cnt % 5 == 0)
            {
               sb.Append('\n');
               flag = false;
            }
         }

         m_logger.DebugFormat("Matching AD Security Groups found:\n{0}", sb.ToString());

         sb.Clear();
         flag = false;
         foreach (var pair in this.m_dictGroupComb)
         {
            if (flag) { sb.Append(", "); } else { flag = true; }
            sb.Append('\'').Append(pair.Key).Append("' Count: ").Append(pair.Value);

            if (++cnt % 5 == 0)
            {
               sb.Append('\n');
               flag = false;
            }
         }

         m_logger.DebugFormat("Matching AD Security Group Combinations found:\n{0}", sb.ToString());
      }

      /// <summary>
      /// Shows the error image, passes the given flow label with false, where the warning paths
      /// pass true, and then sets the overall failed text. Every failing check uses it.
      /// </summary>
      private void SetPanelErrorState(EvaluationPanel.FlowLabel label)
      {
         this.m_panel.SetFlowImageByIndex(EvaluationPanel.FlowCanvasImageEnum.Error);
         this.m_panel.SetFlowLabel(label, false);
         this.m_panel.SetFlowLabel(ADGeneric_lang.evaluationFailed);
      }

      /// <summary>
      /// Fails on the first user whose surname attribute is null or an empty string while the
      /// first-name attribute is also null or empty; a non-string value counts as filled. With no
      /// first-name link only the surname is tested. Using sAMAccountName as the surname skips the
      /// check.
      /// </summary>
      private bool CheckADUserNameFields(List<ADUserInfo> lstADUsers, bool wasValidated)
      {
         // There is nothing to double check if we are using the 'sAMAccountName' as an surname replacement.
         if (m_adSurnameAttribute.Equals("sAMAccountName"))
         {
            return true;
         }

         foreach (ADUserInfo ui in lstADUsers)
         {
            object surnameObj = ui.GetADAttributeValue(this.m_adSurnameAttribute);
            object firstNameObj = this.m_firstNameAttribute == null ? null : ui.GetADAttributeValue(this.m_firstNameAttribute);

            if (surnameObj == null || (surnameObj.GetType() == typeof(string) && string.IsNullOrEmpty((string)surnameObj)))
            {
               if (firstNameObj == null || (firstNameObj.GetType() == typeof(string) && string.IsNullOrEmpty((string)firstNameObj)))
               {
                  if (m_firstNameAttribute == null)
                  {
                     m_logger.WarnFormat(
                        "AD Attribue: '{0}', assigned to the users surname, doesn't hold a value for user: '{1}'.",
                        m_adSurnameAttribute, ui.ToString());
                  }

                  else
                  {
                     m_logger.WarnFormat(
                        "Neither of the AD Attribues: '{0}' and '{1}', assigned to the users surname and firstname, hold a value for user: '{2}'.",
                        m_adSurnameAttribute, m_firstNameAttribute, ui.ToString());
                  }

                  FlexibleMessageBox.Show(
                     m_firstNameAttribute == null ? ADGeneric_lang.emptySurnameField : ADGeneric_lang.emptyFirstAndSurnameField,
                     ADGeneric_lang.mbErrorMessage, 
                     MessageBoxButtons.OK, 
                     MessageBoxIcon.Error);

                  this.SetPanelErrorState(EvaluationPanel.FlowLabel.MissingADLastName);
                  this.m_validated = false;

                  if (wasValidated)
                  {
                     this.OnValidityChanged?.Invoke(this, false);
                  }

                  return false;
               }
            }
         }

         return true;
      }

      /// <summary>
      /// True only when both hold the same number of entries and every key is in the list.
      /// Dictionary keys are distinct, and GetADGroupsWithAccessLevel's list has no repeats, so
      /// this means the two sets are equal.
      /// </summary>
      private bool CheckNet2ADGroupsAreEqual(Dictionary<string, int> dict, List<string> lst)
      {
         if (dict.Count == lst.Count)
         {
            foreach (KeyValuePair<string, int> entry in dict)
            {
               if (!lst.Contains(entry.Key))
               {
                  return false;
               }
            }

            // They match in size, and all entries are equal.
            return true;
         }

         return false;
      }

      /// <summary>
      /// Keeps the card names that do not start with "DR_AL_", in their original order. A repeated
      /// name throws, and the worker turns that into the error message shown to the user. For
      /// example, {'Staff', 'DR_AL_x', 'Staff'} throws on the second 'Staff'.
      /// </summary>
      private List<string> GetBaseAccessLevels()
      {
          List<string> allLevels = this.m_net2Client.GetCardNames();

          // Will only include the base access levels.
          List<string> result = new List<string>();

          foreach (string name in allLevels)
          {
              // Groups added by migration tools, management software or others.
              if (name.StartsWith("DR_AL_"))
              {
                  continue;
              }

              if (!result.Contains(name))
              {
                  result.Add(name);
              }

              else
              {
                  throw new Exception(string.Format("Two access levels have been found that both have the same name: '{0}'.\n" +
                                                    "This *MUST* be fixed before the application can continue!", name));
              }
          }

          return result;
      }

      /// <summary>
      /// Splits each combination key on " -- " and collects each group once, in first-seen order.
      /// For example, keys 'A -- B' and 'B' give {A, B}.
      /// </summary>
      private List<string> GetADGroupsWithAccessLevel(Dictionary<string, int> dictGroupComb)
      {
         List<string> list = new List<string>();

         // We need to retrieve all the AD Security Groups mentioned in the AD Group Combinations.
         foreach (KeyValuePair<string, int> pair in dictGroupComb)
         {
            string[] split = pair.Key.Split(new string[] { " -- " }, StringSplitOptions.None);

            foreach (string group in split)
            {
               if (!list.Contains(group))
               {
                  list.Add(group);
               }
            }
         }

         return list;
      }
   
      /// <summary>
      /// Each key is a user's sorted group names joined with " -- ", and its value counts the users
      /// with that key. For example, users with [B, A], [A, B] and [A] give 'A -- B' = 2 and 'A' =
      /// 1. The sort is in place, so the users' own lists are reordered too.
      /// </summary>
      private Dictionary<string, int> GetADGroupCombinations(List<ADUserInfo> lstADUserInfo)
      {
         Dictionary<string, int> res = new Dictionary<string, int>();

         foreach (ADUserInfo u in lstADUserInfo)
         {
            // We need a way to make sure that a user that have multiple AD security groups gets synced in the *same*
            // way every time. Thus, we should sort all the groups (should probably not be done in this class).
            u.ADAccessLevelNames.Sort();

            // We will concatenate the sorted groups and count the number of occurances, and log users with two 
            // or more groups encountered (not allowed).
            string combination = string.Join(" -- ", u.ADAccessLevelNames);

            // Users with several groups are only logged here; outside CABLE, CheckGroups then
            // fails the evaluation for them.
            if (m_licenceType != LicenceLevel.CABLE && u.ADAccessLevelNames.Count > 1)
            {
               m_logger.WarnFormat("*** User: '{0}' is member of groups: '{1}' ***", u.FullUserString, combination);
            }
            
            if (res.ContainsKey(combination))
            {
               res[combination]++;
            }

            else
            {
               res.Add(combination, 1);
            }
         }

         return res;
      }

      /// <summary>
      /// Converting a 'Dictionary of lists' into a 'DataSet' object.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnShowCombinations(object sender, EventArgs e)
      {
         // Each show handler fills the shared result panel, brings it to the front and raises
         // OnFreezePage(true); HandleResultPanelClose raises false when it closes. Combinations go
         // through SetCombinationData, while groups and card problems use SetData.
         DataSet dss = this.CreateADGroupCombinationDataSet();
         this.m_resultPanel.SetCombinationData(dss);
         this.m_resultPanel.Visible = true;

         this.OnFreezePage?.Invoke(this, true);
         this.m_resultPanel.BringToFront();
      }

      private void OnShowGroups(object sender, EventArgs e)
      {
         DataSet dss = this.CreateADGroupsDataSet();
         this.m_resultPanel.SetData(dss);
         this.m_resultPanel.Visible = true;

         this.OnFreezePage?.Invoke(this, true);
         this.m_resultPanel.BringToFront();
      }

      private void OnShowCardProblems(object sender, EventArgs e)
      {
         DataSet dss = this.CreateADUserCardProblemDataSet();
         this.m_resultPanel.SetData(dss);
         this.m_resultPanel.Visible = true;

         this.OnFreezePage?.Invoke(this, true);
         this.m_resultPanel.BringToFront();
      }

      private void HandleResultPanelClose(object sender, EventArgs e)
      {
         this.OnFreezePage?.Invoke(this, false);
      }

      /// <summary>
      /// Opens the linking form modally with the last fetched user list and the same "AD_SYNCED"
      /// marker value. The button is hidden afterwards and is shown again only by the next passing
      /// evaluation where the user answers Yes.
      /// </summary>
      private void OnLinkAdUsers(object sender, EventArgs e)
      {
         m_logger.Debug("Starting the Link users form.");
         AdRelationForm linkUsers = new AdRelationForm(
            this.m_net2Client, 
            m_net2SyncMarkerField, 
            m_net2ADSyncField, 
            m_adSurnameAttribute, "AD_SYNCED", 
            this.m_adCardMetaInfo, 
            m_lstLinkedNet2ADFields);

         linkUsers.SetUserList(m_lstADUsersFound);
         linkUsers.ShowDialog();

         // Remove the link button in case pins/cards were removed (or could be due to the total removal of such from the system).
         this.m_panel.SetShowUsersButtonVisibility(false);
      }

      /// <summary>
      /// One row per combination key with its user count, taken from the last stored result.
      /// </summary>
      private DataSet CreateADGroupCombinationDataSet()
      {
         DataSet ds = new DataSet();
         DataTable combDt = new DataTable("GroupComb");
         combDt.Columns.Add(Net2ADSyncServerMgr.Resources.ADGeneric_lang.combination, typeof(string));
         combDt.Columns.Add(Net2ADSyncServerMgr.Resources.ADGeneric_lang.timesUsed, typeof(int));

         foreach (var pair in m_dictGroupComb)
         {
            DataRow row = combDt.NewRow();
            row[0] = pair.Key;
            row[1] = pair.Value;
            combDt.Rows.Add(row);
         }

         ds.Tables.Add(combDt);

         return ds;
      }

      /// <summary>
      /// One row per group found in the combinations of the last result.
      /// </summary>
      private DataSet CreateADGroupsDataSet()
      {
         DataSet ds = new DataSet();
         DataTable groupDt = new DataTable("Groups");
         groupDt.Columns.Add(Net2ADSyncServerMgr.Resources.ADGeneric_lang.groupName, typeof(string));
         
         foreach (string group in m_adGroupsWithAL)
         {
            DataRow row = groupDt.NewRow();
            row[0] = group;
            groupDt.Rows.Add(row);
         }

         ds.Tables.Add(groupDt);

         return ds;
      }

      /// <summary>
      /// One row per user with parse errors: the user string, the supplied values for each kind
      /// that had errors joined by " - ", and the errors joined by ", ". Card numbers are appended
      /// bare, while plate, PIN and caller-ID values are quoted. For example, card and PIN errors
      /// give 1234 - '99'.
      /// </summary>
      private DataSet CreateADUserCardProblemDataSet()
      {
         DataSet ds = new DataSet();
         DataTable groupDt = new DataTable("UsersWithCardProblem");
         groupDt.Columns.Add(ADGeneric_lang.adUser, typeof(string));
         groupDt.Columns.Add(ADGeneric_lang.cardPinLp, typeof(string));
         groupDt.Columns.Add(ADGeneric_lang.error, typeof(string));

         foreach (var pair in m_dictUsersWithCardProblems)
         {
            var row = groupDt.NewRow();
            StringBuilder sbCardFields = new StringBuilder();

            row[0] = pair.Key.FullUserString;

            bool addDash = false;

            if (pair.Value.NumCardErrors > 0)
            {
               sbCardFields.Append(pair.Value.CardNumberStrSupplied);
               addDash = true;
            }

            if (pair.Value.NumLicencePlateErrors > 0)
            {
               if (addDash)
               {
                  sbCardFields.Append(" - ");
               }

               addDash = true;
               sbCardFields.Append("'").Append(pair.Value.LicencePlateStrSupplied).Append("'");
            }

            if (pair.Value.NumPinErrors > 0)
            {
               if (addDash)
               {
                  sbCardFields.Append(" - ");
               }

               addDash = true;
               sbCardFields.Append("'").Append(pair.Value.PinCodeStrSupplied).Append("'");
            }

            if (pair.Value.NumCallIdErrors > 0)
            {
               if (addDash)
               {
                  sbCardFields.Append(" - ");
               }

               addDash = true;
               sbCardFields.Append("'").Append(pair.Value.CallerIDStrSupplied).Append("'");
            }

            row[1] = sbCardFields;
            row[2] = string.Join(", ", pair.Value.AllParseErrors);
            groupDt.Rows.Add(row);
         }

         ds.Tables.Add(groupDt);

         return ds;
      }

      /// <summary>
      /// OnValidityChanged carries the new validity, OnActivityStartStop is true while a worker
      /// runs, and OnFreezePage is true while the result panel is shown.
      /// </summary>
      public event BoolValueChangeHandler OnValidityChanged;
      public event BoolValueChangeHandler OnActivityStartStop;
      public event BoolValueChangeHandler OnFreezePage;

      /// <summary>
      /// Carries one worker run's figures back to the UI thread through e.Result. The constructor
      /// takes the synced-by-other count second and the active count third, so callers must keep
      /// that order.
      /// </summary>
      private class EvaluationResult
      {
         internal int NumSyncedUsers { get; set; }
         internal int NumActiveUsers { get; set; }
         internal int NumSyncedByOtherApps { get; set; }
         internal List<ADUserInfo> LstADUsers { get; set; }
         internal Dictionary<string, int> DictGroupCombinations { get; set; }
         internal List<string> ListGroupsWithAccessLevel { get; set; }
         internal List<string> ListBaseAccessLevels { get; set; }
         internal Tuple<int, bool> ADPhotoInfo { get; set; }
         internal int NumInvalidAccessMeans { get; set; }
         internal int NumValidAccessMeans { get; set; }
         internal int NumSuspiciousMeans { get; set; }
         internal int NumUserMarkedAsSynced { get; set; }

         internal EvaluationResult(
            int numSyncedUsers, 
            int numSyncedByOtherApps, 
            int numActiveUsers, 
            int numNet2UsersMarkedAsSyncedOnly,
            int numInvalidMeans,
            int numValidAccessMeans,
            int numSuspiciousMeans,
            Dictionary<string, int> dictGroupCombinations,
            List<ADUserInfo> lstADUI, 
            List<string> lstGroupsWithAccessLevel, 
            List<string> lstBaseAccessLevels,
            Tuple<int, bool> adPhotoInfo)
         {
            this.NumSyncedUsers          = numSyncedUsers;
            this.NumActiveUsers          = numActiveUsers;
            this.NumSyncedByOtherApps    = numSyncedByOtherApps;
            this.NumUserMarkedAsSynced   = numNet2UsersMarkedAsSyncedOnly;
            this.DictGroupCombinations   = dictGroupCombinations;
            this.LstADUsers              = lstADUI;
            this.ListGroupsWithAccessLevel = lstGroupsWithAccessLevel;
            this.ListBaseAccessLevels    = lstBaseAccessLevels;
            this.ADPhotoInfo             = adPhotoInfo;
            this.NumInvalidAccessMeans   = numInvalidMeans;
            this.NumValidAccessMeans     = numValidAccessMeans;
            this.NumSuspiciousMeans      = numSuspiciousMeans;
         }
      }
   }
}
