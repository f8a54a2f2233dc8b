using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Net2ADSyncServerMgr.Resources;

namespace ADSync.Config
{
    // Page of the evaluation: what a sync would do with the settings made, and whether it may run
    public class EvaluationPanel : PanelBase
    {
        public enum FlowCanvasImageEnum { NotEvaluated, Ok, OK_Checkmark, Error }

        public enum FlowLabel { ErrorWithDetails, PhotoProblemDetected, CardProblemDetected, NoCardDetected, TooManyADGroups, TooManyUsers, MassWarning, WarningAboutCorrespondingUsers, MissingADLastName }

        private readonly Button m_btnEvaluate, m_btnCombinations, m_btnGroups, m_btnCardProblems, m_btnLinkUsers;
        private readonly PictureBox m_picFlow, m_picPhotos;
        private readonly Label m_lblFlow;
        private readonly ListBox m_lstFlowLabels;
        private readonly Dictionary<string, Label> m_counts = new Dictionary<string, Label>();
        private string m_flowText = "";

        public EvaluationPanel(ToolTip toolTip) : base(toolTip, ADGeneric_lang.hdrEvaluation)
        {
            m_btnEvaluate = Add(new Button(), "btnEvaluate", 12, 50, 130, ADGeneric_lang.evaluate);
            m_picFlow = Add(new PictureBox { Height = 32, SizeMode = PictureBoxSizeMode.Zoom }, "picFlow", 155, 46, 32);
            m_lblFlow = Add(new Label(), "lblFlow", 195, 54, 320);
            m_picPhotos = Add(new PictureBox { Height = 32, SizeMode = PictureBoxSizeMode.Zoom }, "picPhotoSync", 525, 46, 32);
            string[] counts = { "NumSyncedNet2Users", "NumActiveNet2Users", "NumADUsers", "NumMatchingADGroups", "NumNet2AccessLevels", "NumADGroupCombinations", "NumValidAccessMeans", "NumInvalidAccessMeans", "NumADPhotos" };
            for (int i = 0; i < counts.Length; i++)
            {
                Add(new Label(), "lblCaption" + counts[i], 12, 90 + 22 * i, 300, ADGeneric_lang.ResourceManager.GetString("eval" + counts[i], ADGeneric_lang.Culture));
                m_counts[counts[i]] = Add(new Label(), "lbl" + counts[i], 320, 90 + 22 * i, 80);
            }
            m_lstFlowLabels = Add(new ListBox { Height = 70 }, "lstFlowLabels", 12, 292, 390);
            m_btnCombinations = Add(new Button(), "btnShowCombinations", 415, 90, 145, ADGeneric_lang.showCombinations);
            m_btnGroups = Add(new Button(), "btnShowGroups", 415, 122, 145, ADGeneric_lang.showGroups);
            m_btnCardProblems = Add(new Button { Visible = false }, "btnShowCardProblems", 415, 154, 145, ADGeneric_lang.showCardProblems);
            m_btnLinkUsers = Add(new Button { Visible = false }, "btnLinkUsers", 415, 186, 145, ADGeneric_lang.linkUsers);
            ClearDynamicFields();
        }

        public void SetEvaluateButtonEventHandler(EventHandler handler) { m_btnEvaluate.Click += handler; }
        public void SetShowCombinationEventHandler(EventHandler handler) { m_btnCombinations.Click += handler; }
        public void SetShowGroupsEventHandler(EventHandler handler) { m_btnGroups.Click += handler; }
        public void SetShowUsersEventHandler(EventHandler handler) { m_btnLinkUsers.Click += handler; }
        public void SetShowCardProblemEventHandler(EventHandler handler) { m_btnCardProblems.Click += handler; }

        public void SetFlowImageByIndex(FlowCanvasImageEnum image)
        {
            switch (image)
            {
                case FlowCanvasImageEnum.Ok: m_picFlow.Image = Resources2.ResourceBitmap06(); break;
                case FlowCanvasImageEnum.OK_Checkmark: m_picFlow.Image = Resources2.ResourceBitmap07(); break;
                case FlowCanvasImageEnum.Error: m_picFlow.Image = Resources2.ResourceBitmap09(); break;
                default: m_picFlow.Image = Resources2.ResourceBitmap05(); break;
            }
            m_picFlow.Tag = image;
        }

        public void SetFlowLabel(string text) { m_lblFlow.Text = m_flowText = text; }

        // Lists a problem (isWarning false) or a warning of the evaluation
        public void SetFlowLabel(FlowLabel label, bool isWarning)
        {
            string text = ADGeneric_lang.ResourceManager.GetString("flow" + label, ADGeneric_lang.Culture);
            if (!m_lstFlowLabels.Items.Contains(text))
                m_lstFlowLabels.Items.Add(text);
        }

        public void ClearDynamicFields()
        {
            ClearEvaluationFields();
            m_lstFlowLabels.Items.Clear();
            m_btnCardProblems.Visible = m_btnLinkUsers.Visible = false;
            m_btnCombinations.Enabled = m_btnGroups.Enabled = false;
        }

        public void ClearEvaluationFields()
        {
            foreach (Label count in m_counts.Values)
                count.Text = "-";
            m_lstFlowLabels.Items.Clear();
        }

        public void SetNumSyncedNet2Users(int value) { m_counts["NumSyncedNet2Users"].Text = value.ToString(); }
        public void SetNumActiveNet2Users(int value) { m_counts["NumActiveNet2Users"].Text = value.ToString(); }
        public void SetNumADUsers(int value) { m_counts["NumADUsers"].Text = value.ToString(); }
        public void SetNumMatchingADGroups(List<string> groups) { m_counts["NumMatchingADGroups"].Text = groups.Count.ToString(); m_btnGroups.Enabled = true; }
        public void SetNumNet2AccessLevels(int value) { m_counts["NumNet2AccessLevels"].Text = value.ToString(); }
        public void SetADGroupCombinations(Dictionary<string, int> combinations) { m_counts["NumADGroupCombinations"].Text = combinations.Count.ToString(); m_btnCombinations.Enabled = true; }
        public void SetNumInvalidAccessMeans(int value) { m_counts["NumInvalidAccessMeans"].Text = value.ToString(); }
        public void SetNumValidAccessMeans(int value) { m_counts["NumValidAccessMeans"].Text = value.ToString(); }
        public void SetNumberADPhotos(int value) { m_counts["NumADPhotos"].Text = value.ToString(); }

        public void SetSyncPhotoState(bool sync) { m_picPhotos.Image = sync ? Resources2.ResourceBitmap11() : Resources2.ResourceBitmap12(); }

        public void ShowEvaluationInProgess(bool inProgress) { m_lblFlow.Text = inProgress ? ADGeneric_lang.evaluationInProgress : m_flowText; }

        public void SetShowCardProblemButtonVisibility(bool visible) { m_btnCardProblems.Visible = visible; }

        public void SetShowUsersButtonVisibility(bool visible) { m_btnLinkUsers.Visible = visible; }
    }

    // A table of the evaluation's results (group combinations, groups, card problems) over the evaluation page
    public class ResultPanel : PanelBase
    {
        private readonly DataGridView m_grid;
        private readonly Button m_btnClose;

        public ResultPanel() : base(null, ADGeneric_lang.hdrEvaluationResult)
        {
            m_grid = Add(new DataGridView { Height = 280, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill }, "grdResult", 12, 50, 550);
            m_btnClose = Add(new Button(), "btnClose", 472, 340, 90, Net2MgrBase.Resources.Generic_lang.close);
            m_btnClose.Click += (s, e) => Visible = false;
        }

        public void SetCloseEventHandler(EventHandler handler) { m_btnClose.Click += handler; }

        public void SetCombinationData(DataSet data) { SetData(data); }

        public void SetData(DataSet data) { m_grid.DataSource = data.Tables[0]; }
    }
}
