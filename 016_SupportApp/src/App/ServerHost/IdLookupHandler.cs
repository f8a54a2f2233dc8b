/*
 * Handles a request whose JSON body is a single integer: the constructor passes that integer to
 * DeleteAccessLevel and writes back the boolean outcome.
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
    public class IdLookupHandler : RestHandlerBase
    {
        //********************************************************************
        /// <summary>
        /// log4net logging object for this class type.
        /// </summary>
        //********************************************************************
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text216());

        public IdLookupHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            int userId = ReadJsonBody<int>(e.Request, StringTable.Text185(), false);

            // The integer read into userId is the id handed to DeleteAccessLevel; no range or
            // existence check happens here, so any value the body parses to is forwarded.
            bool success = n2api.DeleteAccessLevel(userId);

            WriteResult(success);
        }
    }
}
