/*
 * Answers without reading any request body: the constructor asks the AcuManager client whether
 * advanced permissions are enabled and writes that flag as the result.
 */
using log4net;
using Net2Base.WebSocket.Server;
using Net2Base.WebSocket.Net;
using Net2JsonRestServer.Json;
using B;
using A;
using App.Text;

namespace App.ServerHost
{
    using AcuClient = global::AcuClient.AcuManager;
    public class CheckAccessHandler : RestHandlerBase
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text218());

        public CheckAccessHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            bool success = n2api.AdvancedPermissionsEnabled();

            WriteResult(success);
        }
    }
}
