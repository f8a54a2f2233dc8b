/*
 * Returns the door names known to the AcuManager client as a serialized dictionary of integer ids
 * to names, written directly to the response stream; no request body is read.
 */
using System;
using System.Text;
using System.Collections.Generic;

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
    public class GetDictionaryHandler : RestHandlerBase
    {
        //********************************************************************
        /// <summary>
        /// log4net logging object for this class type.
        /// </summary>
        //********************************************************************
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text238());

        //********************************************************************
        /// <param name="e">
        /// Incoming Net2 API Command.
        /// </param>
        /// <param name="n2api">
        /// Instance of AcuClient.
        /// </param>
        //********************************************************************
        public GetDictionaryHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            // The returned dictionary must not be null, because its Count is read for the debug
            // log before serialization.
            Dictionary<int, string> data = n2api.GetDoorNames();

            log.DebugFormat(StringTable.Text237(), data.Count);

            // Serialization goes through KeyValueDictRes, and the resulting buffer is written
            // whole from offset zero without going through WriteResult.
            KeyValueDictRes<int, string> res =
                new KeyValueDictRes<int, string>(data);

            byte[] output = res.GetBytes();

            e.Response.OutputStream.Write(output, 0, output.Length);
        }

    }
}
