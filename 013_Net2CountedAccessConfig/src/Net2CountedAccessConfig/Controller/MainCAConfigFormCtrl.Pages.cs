using Net2MgrBase.Controller;

namespace Net2CountedAccessMgr.Controller
{
    public partial class MainCAConfigFormCtrl
    {
        private I_Controller GetCounterDoorController()
        {
            m_counterDoorSelectionCtrl = new CounterDoorSelectionCtrl(m_mainForm, m_settings, m_tooltip);
            m_counterDoorSelectionCtrl.OnValidityChanged += HandleControllerValidityChanged;
            return m_counterDoorSelectionCtrl;
        }
    }
}
