/*
 * Reads a single integer from the JSON body, passes it to RevokeUserTemporaryAccess on the
 * AcuManager client, and writes back the boolean outcome; the whole exchange happens in the
 * constructor.
 */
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
    public class GetResultByIdHandler : RestHandlerBase
    {
        //********************************************************************
        /// <summary>
        /// log4net logging object for this class type.
        /// </summary>
        //********************************************************************
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text220());

        //********************************************************************
        /// <param name="e">
        /// Incoming Net2 API Command.
        /// </param>
        /// <param name="n2api">
        /// Instance of AcuClient.
        /// </param>
        //********************************************************************
        public GetResultByIdHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            // Whatever integer the body holds is forwarded unchanged as the only argument to
            // RevokeUserTemporaryAccess; zero or negative values are not filtered here.
            int accessLevelId =
                ReadJsonBody<int>(e.Request, StringTable.Text219(), false);

            bool success = n2api.RevokeUserTemporaryAccess(accessLevelId);

            WriteResult(success);
        }
    }
}
