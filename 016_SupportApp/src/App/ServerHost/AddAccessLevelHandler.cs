/*
 * Adds an access level from a JSON request. The constructor reads the body, converts its access
 * level details into an array of entries, asks the AcuManager client to add them under the given
 * name, and writes back the boolean outcome.
 */
using System;
using log4net;
using Net2Base.WebSocket.Server;
using Net2Base.WebSocket.Net;
using Net2JsonRestServer.Json;
using B;
using A;
using App.Text;
using AccessLevelEntry = App.Admin.IntRange;

namespace App.ServerHost
{
    using AcuClient = global::AcuClient.AcuManager;
    public class AddAccessLevelHandler : RestHandlerBase
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text213());

        public AddAccessLevelHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            AddAccessLevelReq req = ReadJsonBody<AddAccessLevelReq>(e.Request, StringTable.Text178(), false);

            AccessLevelEntry[] accessLevels;
            try
            {
                accessLevels = Converters.ToAccessLevelSets(req.accessLevelDetails);
            }
            catch (Exception ex)
            {
                // A conversion failure is logged by its message and becomes a BadRequest status,
                // so AddAccessLevel never runs with unconverted details.
                log.Error(ex.Message);
                throw new HttpStatusException(HttpStatusCode.BadRequest, StringTable.Text212());
            }

            bool success = n2api.AddAccessLevel(req.accessLevelName, accessLevels);

            WriteResult(success);
        }
    }
}
