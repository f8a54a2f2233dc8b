using CertificateTools;

namespace Net2SrvBase
{
    // Settings of a service: the product's settings store (ConfigSourceBase), named by the service
    public abstract class Net2SettingsBase : ConfigSourceBase
    {
        public abstract override string A();

        public abstract string a();
    }
}
