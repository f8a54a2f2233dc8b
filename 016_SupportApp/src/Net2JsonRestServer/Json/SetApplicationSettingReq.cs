using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Adds the value to store. Json.NET reads a byte[] property from a Base64 JSON string, so
    /// value already arrives as bytes. base64Value instead stays as text, for use when asBase64 is
    /// true. Both are null when omitted.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SetApplicationSettingReq : ApplicationSettingBase
    {
        //********************************************************************
        /// <summary>
        /// Creates a new SetApplicationSettingReq from JSON input.
        /// </summary>
        //********************************************************************
        public SetApplicationSettingReq()
            : base()
        {
        }

        //********************************************************************
        /// <summary>
        /// The actual value to be saved in the database.  This is a container
        /// for a serialized primitive datatype that needs an additional layer
        /// of serialization as a text-only protocol like JSON does not
        /// support byte arrays natively for example.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public byte[] value { get; set; }

        //********************************************************************
        /// <summary>
        /// If ApplicationSettingBase.asBase64 is "true", this is the
        /// Base64-encoded version of the value parameter.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string base64Value { get; set; }
    }
}
