/*
 * An empty subclass of AcuClient.AcuManager with no members of its own.
 */
namespace SyncSettings {
    public class SyncSettingsHost : AcuClient.AcuManager {
        public SyncSettingsHost() {
        }
    }
}
