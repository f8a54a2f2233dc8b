/*
 * Stores an application setting under the application, setting and user names from the JSON body,
 * and writes back whether the store succeeded. The value arrives either as raw bytes or as base64
 * text, depending on asBase64.
 */
using System;

using log4net;
using a;

using B;
using App.ServerHost;
using Net2JsonRestServer.Json;
using Net2Base.WebSocket.Server;
using Net2Base.WebSocket.Net;
using App.Text;

namespace Net2Web.Handlers
{
    using AcuClient = global::AcuClient.AcuManager;
    //************************************************************************
    /// <summary>
    /// Write an application setting.
    /// </summary>
    //************************************************************************
    public class SetApplicationSettingHandler : RestHandlerBase
    {
        //********************************************************************
        /// <summary>
        /// log4net logging object for this class type.
        /// </summary>
        //********************************************************************
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text228());

        //********************************************************************
        /// <summary>
        /// "send" code for this class.
        /// </summary>
        /// <param name="e">
        /// Incoming Net2 API Command.
        /// </param>
        /// <param name="n2api">
        /// Instance of AcuClient.
        /// </param>
        //********************************************************************
        public SetApplicationSettingHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {

            SetApplicationSettingReq req =
                ReadJsonBody<SetApplicationSettingReq>(e.Request, StringTable.Text200(), false);

            // Starts null, so a base64 request with no base64Value passes null to
            // SetApplicationSetting.
            byte[] byteValue = null;
            if (req.asBase64)
            {
                if (req.base64Value != null)
                {
                    // Example: base64Value "AQID" decodes to bytes {1, 2, 3}. Text that is not
                    // valid base64 makes Convert.FromBase64String throw FormatException, which
                    // leaves the constructor before any store is attempted.
                    byteValue = Convert.FromBase64String(req.base64Value);
                }
            }
            else
            {
                // In raw mode the value array is forwarded as is, null included, and base64Value
                // is ignored.
                byteValue = req.value;
            }

            bool success =
                n2api.SetApplicationSetting(req.applicationName,
                        req.settingName,
                        req.userName,
                        byteValue);

            WriteResult(success);
        }
    }
}
