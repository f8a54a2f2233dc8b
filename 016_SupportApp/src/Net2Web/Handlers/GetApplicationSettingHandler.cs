/*
 * Fetches a stored application setting for the application, setting and user names in the JSON
 * body, and writes it straight to the response stream rather than through WriteResult. The body
 * takes one of three forms. When nothing comes back, it is a serialized null value. When asBase64
 * is set, it is base64 text wrapped on both sides by the same StringTable text. Otherwise it is a
 * serialized byte array.
 */
using System;
using System.Text;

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
    /// Retrieve an application setting.
    /// </summary>
    //************************************************************************
    public class GetApplicationSettingHandler : RestHandlerBase
    {
        //********************************************************************
        /// <summary>
        /// log4net logging object for this class type.
        /// </summary>
        //********************************************************************
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text232());

        //********************************************************************
        /// <summary>
        /// HttpServer will retrieve a Net2 API Application Setting for a
        /// caller, if one exists and can be successfully fetched with
        /// read permission.
        /// </summary>
        /// <param name="e">
        /// Incoming Net2 API Command.
        /// </param>
        /// <param name="n2api">
        /// Instance of AcuClient.
        /// </param>
        //********************************************************************
        public GetApplicationSettingHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            GetApplicationSettingReq req =
                ReadJsonBody<GetApplicationSettingReq>(e.Request, StringTable.Text191(), false);

            byte[] settingData = 
                n2api.GetApplicationSetting(req.applicationName,
                        req.settingName,
                        req.userName);

            byte[] output;

            // Only a null from GetApplicationSetting reaches this branch; an empty array takes the
            // else branch instead, logging a length of zero.
            if (settingData == null)
            {
                ValueRes<object> res = new ValueRes<object>(null);
                log.Debug(StringTable.Text229());
                output = res.GetBytes();
            }
            else
            {
                log.DebugFormat(StringTable.Text230(), settingData.Length);

                if (req.asBase64)
                {
                    // Example: setting bytes {1, 2, 3} give base64 "AQID", so the body is that
                    // text between two copies of the wrapper text, UTF-8 encoded.
                    string base64 = Convert.ToBase64String(settingData);

                    output =
                        new UTF8Encoding().GetBytes(StringTable.Text231() + base64 +
                                                    StringTable.Text231());
                }
                else
                {
                    ArrayRes<byte> res = new ArrayRes<byte>(settingData);
                    output = res.GetBytes();
                }
            }

            // Every branch above assigns output, so it is always set here, and the whole buffer is
            // written in one call from offset zero.
            e.Response.OutputStream.Write(output, 0, output.Length);
        }
    }
}
