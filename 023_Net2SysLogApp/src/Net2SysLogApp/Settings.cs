namespace Net2SyslogBridge
{
    public class SyslogServiceHost : ServiceHostBase<SyslogSettings>
    {
    }
}
