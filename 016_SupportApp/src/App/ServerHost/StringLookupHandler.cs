/*
 * Reads a single string from the JSON body, hands it to DeleteCardOrVehicle, and writes back the
 * boolean outcome; the string goes through unchanged, with no empty or null check here.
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
    public class StringLookupHandler : RestHandlerBase
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text215());

        public StringLookupHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            string sessionId = ReadJsonBody<string>(e.Request, StringTable.Text187(), false);

            bool success = n2api.DeleteCardOrVehicle(sessionId);

            WriteResult(success);
        }
    }
}
