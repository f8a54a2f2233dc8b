/*
 * Looks up image data by an integer id read from the JSON body, using a UserImageLoader built on
 * the AcuManager client, and writes the reply directly to the response stream. Found data is sent
 * as base64 text wrapped by the same StringTable text used for other base64 replies. A missing
 * image produces a fixed StringTable text instead of an error status.
 */
using System;
using System.Text;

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
    /// Card holder image retrieval by ID.
    /// </summary>
    //************************************************************************
    public class GetBase64ByIdHandler : RestHandlerBase
    {
        //********************************************************************
        /// <summary>
        /// log4net logging object for this class type.
        /// </summary>
        //********************************************************************
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text236());

        //********************************************************************
        /// <summary>
        /// HttpServer can retrieve card holder image data.
        /// </summary>
        /// <param name="e">
        /// Incoming Net2 API Command.
        /// </param>
        /// <param name="n2api">
        /// Instance of AcuClient.
        /// </param>
        //********************************************************************
        public GetBase64ByIdHandler(HttpRequestEventArgs e, AcuClient n2api)
            : base(e, n2api)
        {
            // One UTF-8 encoder serves both branches below, turning the chosen text into the
            // response bytes.
            UTF8Encoding utf8Encoding = new UTF8Encoding();

            int pictureId = ReadJsonBody<int>(e.Request, StringTable.Text193(), false);

            UserImageLoader picOps = new UserImageLoader(n2api);

            // is the picture there?
            byte[] data = picOps.GetUserImage(pictureId);

            byte[] output;

            // Only a null from GetUserImage takes this branch; a zero-length array counts as found
            // and yields empty base64 text between the two wrappers.
            if (data == null)
            {
                log.DebugFormat(StringTable.Text233(), pictureId);
                output = utf8Encoding.GetBytes(StringTable.Text234());
            }
            else
            {
                log.DebugFormat(StringTable.Text235(), data.Length, pictureId);
                // Example: 4 image bytes encode to 8 base64 characters, since every 3 input bytes
                // become 4 characters, with padding filling the last group.
                string base64 = Convert.ToBase64String(data);
                output = utf8Encoding.GetBytes(StringTable.Text231() + base64 + StringTable.Text231());
            }

            e.Response.OutputStream.Write(output, 0, output.Length);
        }
    }
}
