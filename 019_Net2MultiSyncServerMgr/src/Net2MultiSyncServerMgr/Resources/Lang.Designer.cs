namespace Net2MultiSyncServerMgr.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Lang {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Lang() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Net2MultiSyncServerMgr.Resources.Lang", typeof(Lang).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string btnAdd {
            get {
                return ResourceManager.GetString("btnAdd", resourceCulture);
            }
        }
        
        internal static string btnAuthenticate {
            get {
                return ResourceManager.GetString("btnAuthenticate", resourceCulture);
            }
        }
        
        internal static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }
        
        internal static string btnConnect {
            get {
                return ResourceManager.GetString("btnConnect", resourceCulture);
            }
        }
        
        internal static string btnNew {
            get {
                return ResourceManager.GetString("btnNew", resourceCulture);
            }
        }
        
        internal static string btnOK {
            get {
                return ResourceManager.GetString("btnOK", resourceCulture);
            }
        }
        
        internal static string capError {
            get {
                return ResourceManager.GetString("capError", resourceCulture);
            }
        }

        internal static string cbAllowSelfSignedCert {
            get {
                return ResourceManager.GetString("cbAllowSelfSignedCert", resourceCulture);
            }
        }
        
        internal static string cbCheckOnlyMajorAndMinorVersion {
            get {
                return ResourceManager.GetString("cbCheckOnlyMajorAndMinorVersion", resourceCulture);
            }
        }
        
        internal static string connectToNet2Form {
            get {
                return ResourceManager.GetString("connectToNet2Form", resourceCulture);
            }
        }
        
        internal static string disabledInBrackets {
            get {
                return ResourceManager.GetString("disabledInBrackets", resourceCulture);
            }
        }
        
        internal static string enabledInBrackets {
            get {
                return ResourceManager.GetString("enabledInBrackets", resourceCulture);
            }
        }
        
        internal static string error {
            get {
                return ResourceManager.GetString("error", resourceCulture);
            }
        }
        
        internal static string gbChildConnections {
            get {
                return ResourceManager.GetString("gbChildConnections", resourceCulture);
            }
        }
        
        internal static string gbxConnectionParams {
            get {
                return ResourceManager.GetString("gbxConnectionParams", resourceCulture);
            }
        }
        
        internal static string gbxSyncSettings {
            get {
                return ResourceManager.GetString("gbxSyncSettings", resourceCulture);
            }
        }
        
        internal static string information {
            get {
                return ResourceManager.GetString("information", resourceCulture);
            }
        }
        
        internal static string lblBlacklistReset {
            get {
                return ResourceManager.GetString("lblBlacklistReset", resourceCulture);
            }
        }
        
        internal static string lblConcurrentTaskCount {
            get {
                return ResourceManager.GetString("lblConcurrentTaskCount", resourceCulture);
            }
        }
        
        internal static string lblCreateMissingAccessLevels {
            get {
                return ResourceManager.GetString("lblCreateMissingAccessLevels", resourceCulture);
            }
        }
        
        internal static string lblHours {
            get {
                return ResourceManager.GetString("lblHours", resourceCulture);
            }
        }
        
        internal static string lblIPAddress {
            get {
                return ResourceManager.GetString("lblIPAddress", resourceCulture);
            }
        }
        
        internal static string lblIPAddressHeader {
            get {
                return ResourceManager.GetString("lblIPAddressHeader", resourceCulture);
            }
        }
        
        internal static string lblLockDownSettingsCheck {
            get {
                return ResourceManager.GetString("lblLockDownSettingsCheck", resourceCulture);
            }
        }
        
        internal static string lblMinutes {
            get {
                return ResourceManager.GetString("lblMinutes", resourceCulture);
            }
        }
        
        internal static string lblNoConnections {
            get {
                return ResourceManager.GetString("lblNoConnections", resourceCulture);
            }
        }
        
        internal static string lblNotesHeader {
            get {
                return ResourceManager.GetString("lblNotesHeader", resourceCulture);
            }
        }
        
        internal static string lblOperatorName {
            get {
                return ResourceManager.GetString("lblOperatorName", resourceCulture);
            }
        }
        
        internal static string lblPassword {
            get {
                return ResourceManager.GetString("lblPassword", resourceCulture);
            }
        }
        
        internal static string lblSeconds {
            get {
                return ResourceManager.GetString("lblSeconds", resourceCulture);
            }
        }
        
        internal static string lblSyncAccessLevels {
            get {
                return ResourceManager.GetString("lblSyncAccessLevels", resourceCulture);
            }
        }
        
        internal static string lblSyncInterval {
            get {
                return ResourceManager.GetString("lblSyncInterval", resourceCulture);
            }
        }
        
        internal static string lblSyncMarker {
            get {
                return ResourceManager.GetString("lblSyncMarker", resourceCulture);
            }
        }
        
        internal static string lblSyncSettings {
            get {
                return ResourceManager.GetString("lblSyncSettings", resourceCulture);
            }
        }
        
        internal static string lblUserId {
            get {
                return ResourceManager.GetString("lblUserId", resourceCulture);
            }
        }
        
        internal static string msgHostAlreadyAdded {
            get {
                return ResourceManager.GetString("msgHostAlreadyAdded", resourceCulture);
            }
        }
        
        internal static string msgHostSameAsParent {
            get {
                return ResourceManager.GetString("msgHostSameAsParent", resourceCulture);
            }
        }
        
        internal static string pbDisable {
            get {
                return ResourceManager.GetString("pbDisable", resourceCulture);
            }
        }
        
        internal static string pbEdit {
            get {
                return ResourceManager.GetString("pbEdit", resourceCulture);
            }
        }
        
        internal static string pbRemove {
            get {
                return ResourceManager.GetString("pbRemove", resourceCulture);
            }
        }
        
        internal static string successfullyTriggered {
            get {
                return ResourceManager.GetString("successfullyTriggered", resourceCulture);
            }
        }
        
        internal static string tbxIPorHost {
            get {
                return ResourceManager.GetString("tbxIPorHost", resourceCulture);
            }
        }
        
        internal static string titleNet2ChildConnectionPanel {
            get {
                return ResourceManager.GetString("titleNet2ChildConnectionPanel", resourceCulture);
            }
        }
        
        internal static string triggerSync {
            get {
                return ResourceManager.GetString("triggerSync", resourceCulture);
            }
        }
        
        internal static string tryAgainAfter {
            get {
                return ResourceManager.GetString("tryAgainAfter", resourceCulture);
            }
        }

        internal static string ttAllowSelfSignedCert {
            get {
                return ResourceManager.GetString("ttAllowSelfSignedCert", resourceCulture);
            }
        }
        
        internal static string ttBlacklistReset {
            get {
                return ResourceManager.GetString("ttBlacklistReset", resourceCulture);
            }
        }
        
        internal static string ttCheckOnlyMajorAndMinorVersion {
            get {
                return ResourceManager.GetString("ttCheckOnlyMajorAndMinorVersion", resourceCulture);
            }
        }
        
        internal static string ttConcurrentTaskCount {
            get {
                return ResourceManager.GetString("ttConcurrentTaskCount", resourceCulture);
            }
        }
        
        internal static string ttCreateMissingAccessLevels {
            get {
                return ResourceManager.GetString("ttCreateMissingAccessLevels", resourceCulture);
            }
        }
        
        internal static string ttLockDownSettingsCheck {
            get {
                return ResourceManager.GetString("ttLockDownSettingsCheck", resourceCulture);
            }
        }
        
        internal static string ttSyncAccessLevels {
            get {
                return ResourceManager.GetString("ttSyncAccessLevels", resourceCulture);
            }
        }
        
        internal static string ttSyncInterval {
            get {
                return ResourceManager.GetString("ttSyncInterval", resourceCulture);
            }
        }
        
        internal static string ttSyncMarker {
            get {
                return ResourceManager.GetString("ttSyncMarker", resourceCulture);
            }
        }
        
        internal static string ttSyncUserId {
            get {
                return ResourceManager.GetString("ttSyncUserId", resourceCulture);
            }
        }
        
        internal static string warning {
            get {
                return ResourceManager.GetString("warning", resourceCulture);
            }
        }
        
        internal static string warningCheckOnlyMajorAndMinorVersion {
            get {
                return ResourceManager.GetString("warningCheckOnlyMajorAndMinorVersion", resourceCulture);
            }
        }
    }
}
