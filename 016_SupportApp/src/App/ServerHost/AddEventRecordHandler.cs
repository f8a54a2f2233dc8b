/*
 * Records an event from a JSON request. The constructor reads the body, forwards its eleven fields
 * unchanged to AddEventRecord, and writes back whether the client reported success.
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
    public class AddEventRecordHandler : RestHandlerBase
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text214());

        public AddEventRecordHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            AddEventRecordReq req = ReadJsonBody<AddEventRecordReq>(e.Request, StringTable.Text181(), false);

            // Arguments are matched by position, so this order must follow AddEventRecord's
            // parameter list; no request field is checked or altered before the call.
            bool success = n2api.AddEventRecord(req.eventType,
                                  req.eventSubType,
                                  req.address,
                                  req.subAddress,
                                  req.userId,
                                  req.cardNo,
                                  req.eventDetail,
                                  req.linkedEventId,
                                  req.ioBoardId,
                                  req.inputId,
                                  req.outputId);

            WriteResult(success);
        }
    }
}
