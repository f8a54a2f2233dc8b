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
    /// Energize or de-energize a IO-Module board relay.
    /// </summary>
    //************************************************************************
    public class ActivateIOBoardRelayHandler : RestHandlerBase
    {
        //********************************************************************
        /// <summary>
        /// log4net logging object for this class type.
        /// </summary>
        //********************************************************************
        private static readonly ILog log =
            LogManager.GetLogger(StringTable.Text240());

        //********************************************************************
        /// <summary>
        /// HttpServer can can change the state of an IO-Module board relay.
        /// </summary>
        /// <param name="e">
        /// Incoming Net2 API Command.
        /// </param>
        /// <param name="n2api">
        /// Instance of AcuClient.
        /// </param>
        //********************************************************************
        public ActivateIOBoardRelayHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            ActivateIOBoardRelayReq req =
                ReadJsonBody<ActivateIOBoardRelayReq>(e.Request,
                                                        StringTable.Text177(), false);

            bool success =
                n2api.ActivateRelayForDuration(req.ioBoardId,
                        req.relayIndex,
                        req.relayOpenDuration,
                        req.isEnergized);

            WriteResult(success);
        }
    }
}
