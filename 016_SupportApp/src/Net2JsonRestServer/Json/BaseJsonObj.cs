using System;
using System.Text;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Base of all response objects. Subclasses that need a different JSON shape override GetBytes,
    /// and the rest rely on Json.NET here.
    /// </summary>
    public class BaseJsonObj
    {
        //********************************************************************
        /// <summary>
        /// String encoding helper.
        /// </summary>
        //********************************************************************
        protected static UTF8Encoding encoding = new UTF8Encoding();

        //********************************************************************
        /// <summary>
        /// Serialize this object as JSON bytes for use by the HTTP server.
        /// </summary>
        //********************************************************************
        public virtual byte[] GetBytes()
        {
            // SerializeObject works on the runtime type, so a subclass's own attributes and
            // properties apply. Output is UTF-8 with no byte-order mark.
            return encoding.GetBytes(JsonConvert.SerializeObject(this));
        }
    }
}
