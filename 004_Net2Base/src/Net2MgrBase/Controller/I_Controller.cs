namespace Net2MgrBase.Controller {
    public interface I_Controller {
        void Init();
        void Activate();
        void DeActivate();
        bool IsValid();
        bool IsChanged();
        void WriteSettings();
        bool MustBeConcealed { get; set; }
    }
}
