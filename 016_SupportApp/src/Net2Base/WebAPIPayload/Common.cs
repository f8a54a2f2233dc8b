/*
 * Two request handlers that do all their work in their constructors, and neither reads the request
 * body. Each reads one value, logs it, wraps it in a ValueRes<String> and writes the serialized
 * bytes to the response stream. VersionHandler reports the version of the executing assembly.
 * ServerInfoHandler reports whatever the client's GetLastError property holds.
 */
using System;
using System.Reflection;
using App.Text;
using B;
using log4net;
using Net2JsonRestServer.Json;

namespace App.ServerHost
{
    using AcuClient = global::AcuClient.AcuManager;
    public class VersionHandler
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text147());

        public VersionHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs webAPIHandler, AcuClient app)
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            _log.DebugFormat(StringTable.Text146(), version);

            Byte[] bytes = new ValueRes<String>(version).GetBytes();
            // Writes straight to the output stream; no status code or headers are set here.
            webAPIHandler.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    public class ServerInfoHandler
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text149());

        public ServerInfoHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs webAPIHandler, AcuClient app)
        {
            string mode = app.GetLastError;

            _log.DebugFormat(StringTable.Text148(), mode);

            Byte[] bytes = new ValueRes<String>(mode).GetBytes();
            webAPIHandler.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
