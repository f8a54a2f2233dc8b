/*
 * Binds the service host base to SyslogSettings; adds no members.
 */
namespace Net2SyslogBridge
{
    using Net2SrvBase;

    public class SyslogServiceHost : ServiceHostBase<SyslogSettings>
    {
    }
}
