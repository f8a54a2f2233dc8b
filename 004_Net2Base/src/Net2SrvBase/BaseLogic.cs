using System;
using AcuClient;
using CertificateTools;
using log4net;

namespace Net2SrvBase
{
    // Logic of a service: settings, Net2 connection, licence level and scheduler, around the service's own start and stop
    public abstract class BaseLogic<TSettings> where TSettings : ConfigSourceBase, new()
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(BaseLogic<>));

        protected TSettings m_settings;
        protected AcuManager m_net2XS;
        protected Scheduler m_scheduler = new Scheduler();
        protected ChannelStatus m_licenceType;

        internal event Action StopRequested;

        protected BaseLogic()
        {
            m_settings = new TSettings();
            ConfigSourceBase.Product = m_settings.A();
            m_net2XS = new AcuManager();
        }

        public void Start()
        {
            ConfigLoader<TSettings> licence = new ConfigLoader<TSettings>(m_settings);
            m_licenceType = licence.IsValid() ? licence.Status() : ChannelStatus.Waiting;
            Log.InfoFormat("Licence: {0}", LicenceName(m_licenceType));

            if (!m_net2XS.TryConnect())
            {
                Log.Warn("Not connected to the Net2 server");
            }

            try
            {
                CustomStart();
            }
            catch (Exception ex)
            {
                OnFailedToStart(ex.Message);
                throw;
            }
        }

        public void Stop()
        {
            try
            {
                CustomStop();
            }
            finally
            {
                m_net2XS.Dispose();
            }
        }

        protected abstract void CustomStart();

        protected abstract void CustomStop();

        protected virtual void OnFailedToStart(string message)
        {
            Log.Error("Failed to start: " + message);
        }

        // The service keeps running while this returns true
        public virtual bool Continue()
        {
            return true;
        }

        protected void StopService()
        {
            StopRequested?.Invoke();
        }

        protected string LicenceName(ChannelStatus licence)
        {
            return ConfigLoader<TSettings>.GetStatusText(licence);
        }
    }
}
