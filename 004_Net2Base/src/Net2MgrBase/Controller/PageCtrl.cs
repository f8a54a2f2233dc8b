namespace Net2MgrBase.Controller {
    using System.Windows.Forms;
    using CertificateTools;
    using Net2MgrBase.UI;

    // What the base's pages share: the settings, a page panel shown while the page is active; by default nothing to check or write.
    public abstract class PageCtrl<TSettings> : I_Controller where TSettings : ConfigSourceBase {
        protected readonly TSettings m_settings;
        protected readonly PagePanel m_panel;

        protected PageCtrl(Form baseForm, TSettings settings, string title) {
            m_settings = settings;
            m_panel = new PagePanel(baseForm, title);
        }

        public bool MustBeConcealed { get; set; }

        public virtual void Init() {
            Refresh();
        }

        public void Activate() {
            Refresh();
            m_panel.Visible = true;
        }

        public void DeActivate() {
            m_panel.Visible = false;
        }

        public virtual bool IsValid() {
            return true;
        }

        public virtual bool IsChanged() {
            return false;
        }

        public virtual void WriteSettings() {
        }

        // Shows the current state of what the page is about, when it is built and each time it is shown
        protected virtual void Refresh() {
        }
    }
}
