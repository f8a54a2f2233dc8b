/*
 * Adds a card entirely in its constructor: the JSON body supplies card number, card type id and
 * user id, which go straight to AddCard, and the boolean outcome is written back.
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
    public class AddCardHandler : RestHandlerBase
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text211());

        public AddCardHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            AddCardReq req = ReadJsonBody<AddCardReq>(e.Request, StringTable.Text179(), false);

            bool success = n2api.AddCard(req.cardNo, req.cardTypeId, req.userId);

            WriteResult(success);
        }
    }
}
