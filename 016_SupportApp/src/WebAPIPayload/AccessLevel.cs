/*
 * Grants a user a temporary access level until a given expiry, and writes the bool result of
 * SetUserTemporaryAccessUntil.
 */
using App.ServerHost;
using App.Text;
using B;
using log4net;
using Net2JsonRestServer.Json;

namespace Net2Web.Handlers
{
    using AcuClient = global::AcuClient.AcuManager;
    public class SetTemporaryAccessHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text242());

        public SetTemporaryAccessHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var reqObj = ReadJsonBody<SetUserTemporaryAccessReq>(e.Request, StringTable.Text241());
            // A missing expiry falls back to today at midnight, and an earlier date is raised to
            // the client's minimum date.
            this.WriteResult(app.SetUserTemporaryAccessUntil(reqObj.userId, reqObj.accessLevelId, Converters.ToDateOrToday(reqObj.expiryDateTime)));
        }
    }

}
