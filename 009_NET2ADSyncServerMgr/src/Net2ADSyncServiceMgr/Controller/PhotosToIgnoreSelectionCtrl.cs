/*
 * Lets the user pick Active Directory photos to ignore, identified by MD5 sum. The owner supplies
 * the AD client, root OU, user filter and photo attribute through setters, then calls Init, which
 * marks the controller usable only if an AD connector exists. Clicking the panel's button
 * configures ADUserInfo for the photo attribute and starts a BackgroundWorker. The worker builds
 * the group map from repository names, fetches AD users and keeps only photos shared by two or
 * more users. The completion handler hands the result to the panel, and IsChanged and
 * WriteSettings compare or copy the panel's selected sums against SyncSettings.PhotosToIgnore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Net2ADSyncServer.DAO;
using Net2MgrBase.Controller;
using Net2ADSyncServerMgr.Resources;
using ADSync.Config;
using log4net;
using ADXS;
using System.Linq;

namespace Net2ADSyncServerMgr.Controller
{
    class PhotosToIgnoreSelectionCtrl : I_Controller
    {
        #region private member

        private SyncSettings m_settings;
        private PhotosToIgnorePanel m_panel;
        private string m_rootOU = "";
        private string m_userFilter = "";
        private bool m_initialized = false;
        private bool m_useNestedGroups;
        private static readonly ILog m_logger = LogManager.GetLogger("PhotosToIgnoreSelectorCtrl");
        private AdSync.ADDirectoryConnector m_adHandler;
        private UserRepository m_net2Client;
        private string m_adPhotoAttribute;

        /// <summary>
        /// Per-hash tally built while scanning AD users: one instance per distinct MD5 sum, holding
        /// the first user's photo bytes and how many users carry that sum.
        /// </summary>
        private class PhotoOccurenceInfo
        {
            #region private members

            private byte[] m_photoByteArray;
            private string m_md5Sum;

            #endregion

            #region public properties

            public int Count { get; set; }
            public byte[] PhotoByteArray { get { return m_photoByteArray; } }
            public string MD5Sum { get { return m_md5Sum; } }

            #endregion

            #region constructor

            public PhotoOccurenceInfo(byte[] photoByteArray, string md5Sum)
            {
                // Construction stands for the first occurrence, so the tally starts at 1 and each
                // later match increments it.
                this.Count = 1;
                m_photoByteArray = photoByteArray;
                m_md5Sum = md5Sum;
            }

            #endregion
        }

        #endregion

        #region public properties

        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// Write-only; PrepareADUserInfo reads it when a search starts, so it must be set before
        /// the button is clicked.
        /// </summary>
        public string ADPhotoAttribute
        {
            set
            {
                if (m_adPhotoAttribute == null || !m_adPhotoAttribute.Equals(value))
                {
                    m_adPhotoAttribute = value;
                }
            }
        }

        public string ADRootOU
        {
            set
            {
                // Only a changed value is pushed to the connector; if no connector exists yet, the
                // value is kept and applied when ADClient is set.
                if (m_rootOU == null || !m_rootOU.Equals(value))
                {
                    if (m_adHandler != null)
                        m_adHandler.SetSearchBase(value);
                    m_rootOU = value;
                }
            }
        }
        public string ADUserFilter
        {
            set
            {
                if (m_userFilter == null || !m_userFilter.Equals(value))
                {
                    if (m_adHandler != null)
                        m_adHandler.SetUserFilter(value);
                    m_userFilter = value;
                }
            }
        }

        public ADClient ADClient
        {
            set
            {
                // Assigning a client replaces the connector, so the stored filter and search base
                // are reapplied to it; blank values are not passed on.
                m_adHandler = new AdSync.ADDirectoryConnector(value, true);
                if (!String.IsNullOrWhiteSpace(m_userFilter))
                    m_adHandler.SetUserFilter(m_userFilter);
                if (!String.IsNullOrWhiteSpace(m_rootOU))
                    m_adHandler.SetSearchBase(m_rootOU);
            }
        }

        public bool UseNestedGroups { set { m_useNestedGroups = value; } }

        #endregion

        #region constructor

        public PhotosToIgnoreSelectionCtrl(Form baseForm, SyncSettings settings, UserRepository net2, ToolTip tooltip)
        {
            m_settings = settings;
            m_net2Client = net2;

            m_panel = new PhotosToIgnorePanel(tooltip);
            m_panel.AddButton1Click(OnSearchDoubleImages);
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            m_panel.Visible = false;
        }

        #endregion

        #region public methods

        public void Init()
        {
            // The root OU and filter start as empty strings, so this is false only when no
            // ADClient was assigned or one of them was set to null; while false, IsChanged reports
            // no change and WriteSettings does nothing.
            m_initialized = m_adHandler != null && m_rootOU != null && m_userFilter != null ? true : false;
        }

        public void Activate()
        {
            m_panel.Visible = true;
            m_logger.Debug("PhotoInfo -> Activated!!!");
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return true;
        }

        public bool IsChanged()
        {
            if (!m_initialized)
                return false;

            var settingsPList = m_settings.PhotosToIgnore;
            var panelPList = m_panel.SelectedMD5Sums;
            var ChgResult = !ListsAreEqual(settingsPList, panelPList);
            m_logger.DebugFormat("IsChanged(): {0}.", ChgResult);
            return ChgResult;
        }

        /// <summary>
        /// Compares as multisets: equal lengths, and every element of the first list occurring
        /// equally often in both. For example [a, a, b] against [a, b, b] has equal length 3, but a
        /// occurs twice versus once, so the result is false; order is ignored. Both lists must be
        /// non-null.
        /// </summary>
        private bool ListsAreEqual(List<string> lst1, List<string> lst2)
        {
            return lst1.Count == lst2.Count && lst1.All(x => lst2.Contains(x) && lst1.Count(a => a == x) == lst2.Count(b => b == x));
        }


        public void WriteSettings()
        {
            if (m_initialized)
            {
                m_logger.Debug("WriteSettings() called.");
                m_settings.PhotosToIgnore = m_panel.SelectedMD5Sums;
            }
            else
                m_logger.Debug("WriteSettings() called while not initialized.");
        }

        private void OnSearchDoubleImages(object sender, EventArgs e)
        {
            // The cursor is set back to the default in EvaluationCompleted.
            Cursor.Current = Cursors.WaitCursor;
            BackgroundWorker evaluateAD = new BackgroundWorker();
            evaluateAD.DoWork += EvaluateASync;
            evaluateAD.RunWorkerCompleted += EvaluationCompleted;
            evaluateAD.WorkerReportsProgress = false;
            // ADUserInfo is configured on the UI thread before the worker starts, so the
            // configuration is complete before EvaluateASync calls FetchUsers.
            PrepareADUserInfo();
            evaluateAD.RunWorkerAsync(null);
        }

        private void PrepareADUserInfo()
        {
            ADUserInfo.ClearADAttributes();
            ADUserInfo.SetPhotoAttribute(m_adPhotoAttribute);
            ADUserInfo.AddADAttribute(new ADAttribute(m_adPhotoAttribute, typeof(byte[])));
        }

        /// <summary>
        /// Collects the distinct repository names that do not start with DR_AL_, which become the
        /// groups passed to BuildGroupMap; [A, A, DR_AL_X, B] yields [A, B].
        /// </summary>
        private List<string> GetBaseAccessLevels()
        {
            var lstALs = m_net2Client.GetCardNames();
            var retLst = new List<string>();
            foreach (var al in lstALs)
            {
                if (!al.StartsWith("DR_AL_") && !retLst.Contains(al))
                {
                    retLst.Add(al);
                }
            }
            return retLst;
        }

        /// <summary>
        /// Runs on a worker thread. e.Result is either a List&lt;PhotoInfo&gt; or a string: the
        /// localized query-failed text when FetchUsers returns null, or the exception message;
        /// EvaluationCompleted tells them apart by type.
        /// </summary>
        private void EvaluateASync(object sender, DoWorkEventArgs e)
        {
            try
            {
                var lstCheckedALs = GetBaseAccessLevels();
                
                List<string> lstSelectedMd5Sums = m_settings.PhotosToIgnore;
                m_adHandler.BuildGroupMap(lstCheckedALs, m_useNestedGroups);
                List<ADUserInfo> lstADUI = m_adHandler.FetchUsers(m_settings.MaximumADCallThreads, m_settings.BaseADCallTimeOut);
                if (lstADUI == null) //AD-Query failed
                    e.Result = Net2ADSyncServerMgr.Resources.ADGeneric_lang.adQueryFailed;
                else
                {
                    List<PhotoInfo> lstPhotoInfo = GetADPhotoInfo(lstADUI, lstSelectedMd5Sums);
                    e.Result = lstPhotoInfo;
                }
            }
            catch (Exception ex)
            {
                e.Result = ex.Message;
            }
        }

        /// <summary>
        /// Returns one PhotoInfo per MD5 sum shared by more than one user, pre-checked when the sum
        /// is already ignored; users with a null or empty sum are skipped. Example: three users
        /// with sum X and one with sum Y give X a count of 3 and Y a count of 1, so only X is
        /// returned, carrying the first X user's photo bytes.
        /// </summary>
        private List<PhotoInfo> GetADPhotoInfo(List<ADUserInfo> lstADUI, List<string> lstSelectedMd5Sums)
        {
            Dictionary<string, PhotoOccurenceInfo> dicMd5SumToPhotoInfo = new Dictionary<string, PhotoOccurenceInfo>();
            List<PhotoInfo> retLst;
            foreach (ADUserInfo userInfo in lstADUI)
            {
                if (!String.IsNullOrEmpty(userInfo.ADPhotoMD5Sum))
                {
                    if (dicMd5SumToPhotoInfo.ContainsKey(userInfo.ADPhotoMD5Sum))
                        dicMd5SumToPhotoInfo[userInfo.ADPhotoMD5Sum].Count++; //increment Occurence-Count
                    else
                        dicMd5SumToPhotoInfo.Add(userInfo.ADPhotoMD5Sum, new PhotoOccurenceInfo(userInfo.ADPhotoByteArray,userInfo.ADPhotoMD5Sum));
                }
            }

            retLst = new List<PhotoInfo>();
            foreach (KeyValuePair<string, PhotoOccurenceInfo> kvp in dicMd5SumToPhotoInfo)
            {
                if (kvp.Value.Count > 1)
                {
                    bool isChecked = lstSelectedMd5Sums.Contains(kvp.Key);
                    retLst.Add(new PhotoInfo(kvp.Value.PhotoByteArray, kvp.Value.MD5Sum, isChecked));
                }
            }

            return retLst;
        }

        private void EvaluationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor.Current = Cursors.Default;
            // A string result means the query failed or threw.
            if (e.Result.GetType() == typeof(String)) //Exception or Query failed
                HandleEvaluationException(e.Result as String);
            else
            {
                m_panel.EvaluationFinished(e.Result as List<PhotoInfo>);
            }
   
        }



        /// <summary>
        /// Failures are only logged as a warning; the panel's EvaluationFinished is not called.
        /// </summary>
        private void HandleEvaluationException(String errMess)
        {
            m_logger.WarnFormat("Evaluation exception occurred. Message: {0}.", errMess);
        }

        #endregion
    }
}
