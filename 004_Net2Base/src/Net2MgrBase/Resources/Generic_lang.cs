namespace Net2MgrBase.Resources {
    // Strongly typed access to Generic_lang.resx, the captions and messages of the manager base
    public class Generic_lang {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Net2MgrBase.Resources.Generic_lang", typeof(Generic_lang).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string close { get { return ResourceManager.GetString("close", Culture); } }
        public static string back { get { return ResourceManager.GetString("back", Culture); } }
        public static string next { get { return ResourceManager.GetString("next", Culture); } }
        public static string save { get { return ResourceManager.GetString("save", Culture); } }
        public static string mainTitle { get { return ResourceManager.GetString("mainTitle", Culture); } }
        public static string saveChanges { get { return ResourceManager.GetString("saveChanges", Culture); } }
        public static string mbWarningMessage { get { return ResourceManager.GetString("mbWarningMessage", Culture); } }
        public static string mbErrorMessage { get { return ResourceManager.GetString("mbErrorMessage", Culture); } }
        public static string mbSuccess { get { return ResourceManager.GetString("mbSuccess", Culture); } }
        public static string net2Title { get { return ResourceManager.GetString("net2Title", Culture); } }
        public static string net2Host { get { return ResourceManager.GetString("net2Host", Culture); } }
        public static string net2Port { get { return ResourceManager.GetString("net2Port", Culture); } }
        public static string net2Operator { get { return ResourceManager.GetString("net2Operator", Culture); } }
        public static string net2Password { get { return ResourceManager.GetString("net2Password", Culture); } }
        public static string allowSelfSigned { get { return ResourceManager.GetString("allowSelfSigned", Culture); } }
        public static string connect { get { return ResourceManager.GetString("connect", Culture); } }
        public static string net2HostNotEmpty { get { return ResourceManager.GetString("net2HostNotEmpty", Culture); } }
        public static string net2SignupSuccessful { get { return ResourceManager.GetString("net2SignupSuccessful", Culture); } }
        public static string signupNet2Failed { get { return ResourceManager.GetString("signupNet2Failed", Culture); } }
        public static string net2ConnectionFailed { get { return ResourceManager.GetString("net2ConnectionFailed", Culture); } }
        public static string netConnectionFailedWithMess { get { return ResourceManager.GetString("netConnectionFailedWithMess", Culture); } }
        public static string insufficientOperatorRights { get { return ResourceManager.GetString("insufficientOperatorRights", Culture); } }
        public static string mailTitle { get { return ResourceManager.GetString("mailTitle", Culture); } }
        public static string mailEnabled { get { return ResourceManager.GetString("mailEnabled", Culture); } }
        public static string smtpServer { get { return ResourceManager.GetString("smtpServer", Culture); } }
        public static string smtpPort { get { return ResourceManager.GetString("smtpPort", Culture); } }
        public static string smtpUser { get { return ResourceManager.GetString("smtpUser", Culture); } }
        public static string smtpPassword { get { return ResourceManager.GetString("smtpPassword", Culture); } }
        public static string mailSender { get { return ResourceManager.GetString("mailSender", Culture); } }
        public static string mailRecipients { get { return ResourceManager.GetString("mailRecipients", Culture); } }
        public static string testMail { get { return ResourceManager.GetString("testMail", Culture); } }
        public static string testMailSubject { get { return ResourceManager.GetString("testMailSubject", Culture); } }
        public static string testMailSent { get { return ResourceManager.GetString("testMailSent", Culture); } }
        public static string licenceTitle { get { return ResourceManager.GetString("licenceTitle", Culture); } }
        public static string licenceStatus { get { return ResourceManager.GetString("licenceStatus", Culture); } }
        public static string licenceRequired { get { return ResourceManager.GetString("licenceRequired", Culture); } }
        public static string licenceExpiry { get { return ResourceManager.GetString("licenceExpiry", Culture); } }
        public static string licenceInvalid { get { return ResourceManager.GetString("licenceInvalid", Culture); } }
        public static string loadLicence { get { return ResourceManager.GetString("loadLicence", Culture); } }
        public static string serviceTitle { get { return ResourceManager.GetString("serviceTitle", Culture); } }
        public static string serviceName { get { return ResourceManager.GetString("serviceName", Culture); } }
        public static string serviceState { get { return ResourceManager.GetString("serviceState", Culture); } }
        public static string start { get { return ResourceManager.GetString("start", Culture); } }
        public static string stop { get { return ResourceManager.GetString("stop", Culture); } }
        public static string noServiceControl { get { return ResourceManager.GetString("noServiceControl", Culture); } }
        public static string logTitle { get { return ResourceManager.GetString("logTitle", Culture); } }
        public static string logFile { get { return ResourceManager.GetString("logFile", Culture); } }
        public static string refresh { get { return ResourceManager.GetString("refresh", Culture); } }
    }
}
