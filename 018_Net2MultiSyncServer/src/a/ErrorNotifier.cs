using CertificateTools;
using log4net;

namespace a
{
    // Alerts by e-mail (when mail is enabled in the settings) and in the log
    public static class ErrorNotifier
    {
        private static readonly ILog Log = LogManager.GetLogger("ErrorNotifier");

        public static void SendEmail(string subject, string body)
        {
            Log.Error(subject + ": " + body);
            Mailer.SendHtmlTo(subject, body);
        }
    }
}
