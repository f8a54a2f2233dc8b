/*
 * Base class shared by the REST handlers. Its constructor stores the request and the AcuManager
 * client, and subclasses then do all their work inside their own constructors. ReadJsonBody turns
 * the body into a typed object and converts every failure into BadRequest. WriteResult logs and
 * writes a bool outcome. DecodeImage turns a base64 string into a Bitmap.
 */
using App.Text;
using B;
using log4net;
using Net2JsonRestServer.Json;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;

namespace App.ServerHost
{
    using AcuClient = global::AcuClient.AcuManager;
    public class RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text145());

        protected Net2Base.WebSocket.Server.HttpRequestEventArgs RequestEvent;
        protected AcuClient Proxy;

        public RestHandlerBase(Net2Base.WebSocket.Server.HttpRequestEventArgs webAPIHandler, AcuClient app)
        {
            RequestEvent = webAPIHandler;
            Proxy = app;
        }

        /// <summary>
        /// Reads the whole body, logs the action name and deserializes it. A null result, or for
        /// strings a blank one, is an error unless nullPayload is true. For a value type such as
        /// int the null check can never fire. Every failure, JSON errors included, is logged and
        /// rethrown as BadRequest naming the action.
        /// </summary>
        protected T ReadJsonBody<T>(Net2Base.WebSocket.Net.HttpListenerRequest httpServerRequest, string webAPIAction, bool nullPayload = false)
        {
            T req = default(T);
            try
            {
                // Disposing the reader also closes the request input stream, so the body can be
                // read only once per request.
                using (StreamReader input = new StreamReader(httpServerRequest.InputStream))
                {
                    string raw_json = input.ReadToEnd();
                    _log.Debug(webAPIAction);

                    req = JsonConvert.DeserializeObject<T>(raw_json);

                    if (req is string && !nullPayload && string.IsNullOrWhiteSpace(req as string))
                    {
                        throw new Exception(StringTable.Text139());
                    }
                }

                if (req == null && !nullPayload)
                {
                    throw new Exception(StringTable.Text140());
                }

                return req;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.BadRequest, StringTable.Text141() + webAPIAction + StringTable.Text142());
            }
        }

        /// <summary>
        /// On false it logs the client's last error, so it belongs right after the failing client
        /// call, before another call can change that error.
        /// </summary>
        protected void WriteResult(bool success)
        {
            if (!success)
            {
                _log.Error(Proxy.GetLastError);
            }
            else
            {
                _log.DebugFormat(StringTable.Text143());
            }

            Byte[] bytes = new ValueRes<bool>(success).GetBytes();
            RequestEvent.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Returns null for a null or empty string. Invalid base64 throws FormatException from the
        /// decode, which is outside the inner try, while undecodable image bytes throw a plain
        /// Exception with Text144.
        /// </summary>
        protected Image DecodeImage(string base64)
        {
            Image image = null;

            if (!string.IsNullOrEmpty(base64))
            {
                // We will restrict our self that if the user provided a image it should be a valide png jpg etc
                // in other words an empty string in the user picture will be ignored 

                byte[] imageByteArray = System.Convert.FromBase64CharArray(base64.ToCharArray(), 0, base64.Length);

                try
                {
                    using (MemoryStream ms = new MemoryStream(imageByteArray))
                    {
                        // Copying into a new Bitmap lets the image outlive the MemoryStream, which
                        // an image from Image.FromStream otherwise needs open for its whole
                        // lifetime.
                        image = new Bitmap(Image.FromStream(ms));
                    }
                }
                catch (Exception)
                {
                    throw new Exception(StringTable.Text144());
                }
            }

            return image;

        }
    }
}
