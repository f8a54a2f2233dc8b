/*
 * Reads a single integer from the JSON body, passes it to PurgeUserRecord, and writes back whether
 * the purge succeeded; all work happens in the constructor, so building the handler serves the
 * request.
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
    public class StatusByIdHandler : RestHandlerBase
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text217());

        public StatusByIdHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            int userId = ReadJsonBody<int>(e.Request, StringTable.Text189(), false);

            bool success = n2api.PurgeUserRecord(userId);

            WriteResult(success);
        }
    }
}
