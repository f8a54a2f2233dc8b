namespace SyncSettings {
    public class SyncSettingsHost : B.BV {
        public SyncSettingsHost() {
        }
    }
}
