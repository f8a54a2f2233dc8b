using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Net2JsonRestServerMgr.Resources;

namespace ConfigForms
{
    // Page of the blocked calls: every API call of the service, the checked ones are answered with 404
    public class BlockedCallsPanel : PanelBase
    {
        private readonly CheckBox m_all;
        private readonly CheckedListBox m_calls;

        public BlockedCallsPanel(ToolTip tt) : base(Lang.blockedCalls)
        {
            m_all = AddRow(Lang.apiCallsToBlock, new CheckBox { Name = "chkBlockAll", Text = Lang.blockAll, AutoSize = true }, 300);
            m_calls = AddRow(null, new CheckedListBox { Name = "clbCalls", CheckOnClick = true, Width = 530 }, 220, 270);
            m_all.CheckedChanged += (s, e) => { for (int i = 0; i < m_calls.Items.Count; i++) m_calls.SetItemChecked(i, m_all.Checked); };
            tt.SetToolTip(m_all, Lang.ttBlockAll);
            tt.SetToolTip(m_calls, Lang.ttCheckToBlock);
        }

        public void A(string[] calls)
        {
            m_calls.Items.Clear();
            m_calls.Items.AddRange(calls);
        }

        public List<string> A()
        {
            return m_calls.CheckedItems.Cast<string>().ToList();
        }

        public void A(List<string> blocked)
        {
            for (int i = 0; i < m_calls.Items.Count; i++)
                m_calls.SetItemChecked(i, blocked.Contains((string)m_calls.Items[i]));
        }
    }
}
