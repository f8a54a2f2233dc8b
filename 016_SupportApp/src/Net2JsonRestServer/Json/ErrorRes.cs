using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Error response, written by BaseJsonObj.GetBytes as {"code":...,"message":...}. Both values
    /// are stored as given. A null message is written as JSON null, and code is not checked against
    /// any list.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ErrorRes : BaseJsonObj
    {
        //********************************************************************
        /// <summary>
        /// Create a new instance of ErrorRes.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="message"></param>
        //********************************************************************
        public ErrorRes(int code, string message)
            : base()
        {
            this.code = code;
            this.message = message;
        }

        //********************************************************************
        /// <summary>
        /// A valid Net2-API error code.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int code
        {
            get;
            set;
        }

        //********************************************************************
        /// <summary>
        /// User-displayable error string corresponding to error code.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string message
        {
            get;
            set;
        }
    }
}
