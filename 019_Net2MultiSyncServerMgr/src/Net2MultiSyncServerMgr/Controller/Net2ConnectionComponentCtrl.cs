/*
 * Connects to and signs in on a Net2 server for the configuration UI. A connect request checks the
 * host, then runs the connection attempt on a BackgroundWorker. The worker returns "OK" or an
 * error text, and the completion handler turns that into OnConnectionSuccess or
 * OnConnectionFailed. Sign-in runs synchronously: it configures the client with the operator's
 * credentials, reads a count used as the operator level, and raises a signup event or
 * OnConnectionSuccess depending on the result and whether an exception occurs.
 */
using Net2Client = AcuClient.AcuManager;
using SyncSettings;
using Net2MgrBase.Resources;
using Net2MultiSyncServer.DAO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Policy;
using System.Windows.Forms;

namespace Net2MultiSyncServerMgr.Controller
{
    internal class Net2ConnectionComponentCtrl
    {
        private Net2Client m_net2Client;

        private int m_net2Port;

        public Dictionary<int, string> Net2Operators;
        public bool OnlyCheckMajorAndMinorVersion { get; internal set; }

        public event EventHandler OnConnectionSuccess;
        public event EventHandler OnConnectionFailed;

        public event EventHandler OnSignupSuccess;
        public event EventHandler OnSignupFailed;
        /// <summary>
        /// Held by the worker for the whole connect call, so overlapping connect requests run one
        /// after another.
        /// </summary>
        private Object lockObj = new object();
        public Net2ConnectionComponentCtrl(SyncSettingsHost net2, int net2Port)
        {
            m_net2Client = net2;
            m_net2Port = net2Port;
            Net2Operators = new Dictionary<int, string>();
        }

        /// <summary>
        /// A blank or whitespace host shows a warning and starts no worker. Otherwise a new
        /// Net2ChildConnection carries the host, the stored port and the certificate flag to the
        /// worker.
        /// </summary>
        public void HandleNet2ConnectClicked(string net2Host, bool allowSelfSignedCert)
        {
            if (string.IsNullOrWhiteSpace(net2Host))
            {
                MessageBox.Show(Generic_lang.net2HostNotEmpty, Generic_lang.mbWarningMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += ManualConnectToTheNet2ServerASync;
            backgroundWorker.RunWorkerCompleted += ManualConnectToTheNet2ServerCompleted;
            backgroundWorker.WorkerReportsProgress = false;
            var connection = new Net2ChildConnection()
            {
                Port = m_net2Port,
                Host = net2Host,
                AllowSelfSignedCert = allowSelfSignedCert,
            };
            backgroundWorker.RunWorkerAsync(connection);
        }

        /// <summary>
        /// Any exception from Configure or GetCount shows its message and raises OnSignupFailed.
        /// The events here are raised with null sender and arguments.
        /// </summary>
        public void HandleAuthenticateClicked(Net2ChildConnection connection)
        {
            try
            {
                m_net2Client.Configure(connection.OperatorName, connection.OperatorPassword, connection.Host, connection.Port, connection.AllowSelfSignedCert);

                // The returned count is used as the operator level checked below.
                int operatorLevel = m_net2Client.GetCount();

                if (!IsNet2VersionCompatible(connection.Host))
                {
                    OnSignupFailed?.Invoke(null, null);
                }
                else if (OperatorIsValid(operatorLevel))
                {
                    MessageBox.Show(Generic_lang.net2SignupSuccessful, Generic_lang.mbSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    OnSignupSuccess?.Invoke(null, null);
                }
                else
                {
                    // When the level is too low, OnConnectionSuccess is raised instead of either
                    // signup event.
                    MessageBox.Show(Generic_lang.insufficientOperatorRights, Generic_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    OnConnectionSuccess?.Invoke(null, null);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(Generic_lang.signupNet2Failed + ex.Message, Generic_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                OnSignupFailed?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Accepts any level of zero or above; for example 0 passes and -1 fails.
        /// </summary>
        protected bool OperatorIsValid(int operatorLevel)
        {
            return operatorLevel.GetType() == typeof(int) && operatorLevel >= 0;
        }
        private bool IsNet2VersionCompatible(string host)
        {
            return true;
        }
        /// <summary>
        /// Runs on the worker thread and catches all exceptions, so the result is always a string:
        /// "OK" on success, otherwise a message for the user.
        /// </summary>
        private void ManualConnectToTheNet2ServerASync(object sender, DoWorkEventArgs e)
        {
            lock (lockObj)
            {
                try
                {

                    var connection = (Net2ChildConnection)e.Argument;
                    if (!m_net2Client.Connect(connection.Host, connection.Port, connection.AllowSelfSignedCert))
                    {
                        e.Result = Generic_lang.net2ConnectionFailed;
                    }
                    else
                    {
                        e.Result = "OK";
                    }
                    return;
                }
                catch (Exception ex)
                {
                    e.Result = string.Format(Generic_lang.netConnectionFailedWithMess, ex.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// Success depends only on the result being exactly "OK"; any other string is shown in an
        /// error box after OnConnectionFailed is raised.
        /// </summary>
        private void ManualConnectToTheNet2ServerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ("OK".Equals((string)e.Result))
            {
                OnConnectionSuccess?.Invoke(sender, e);
            }
            else
            {
                OnConnectionFailed?.Invoke(sender, e);
                MessageBox.Show((string)e.Result, Generic_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
