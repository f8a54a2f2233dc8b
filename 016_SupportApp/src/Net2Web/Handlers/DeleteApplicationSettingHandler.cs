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
    /// Delete an application setting.
    /// </summary>
    //************************************************************************
    public class DeleteApplicationSettingHandler : RestHandlerBase
    {
        //********************************************************************
        /// <summary>
        /// log4net logging object for this class type.
        /// </summary>
        //********************************************************************
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text227());

        //********************************************************************
        /// <summary>
        /// "send" code for this class.
        /// </summary>
        /// <param name="e">
        /// Incoming Net2 API Command.
        /// </param>
        /// <param name="n2api">
        /// Instance of AcuClient.
        /// </param>
        //********************************************************************
        public DeleteApplicationSettingHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            DeleteApplicationSettingReq req =
                ReadJsonBody<DeleteApplicationSettingReq>(e.Request, StringTable.Text186(), false);

            bool success =
                n2api.DeleteApplicationSetting(req.applicationName, req.settingName, req.userName);

            WriteResult(success);
        }
    }
}
