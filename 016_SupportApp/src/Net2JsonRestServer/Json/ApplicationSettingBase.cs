using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Shared fields of the Get and Set application-setting requests. Derived request types inherit
    /// these properties, including the "SYSTEM" fallback for userName.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ApplicationSettingBase
    {
        //********************************************************************
        /// <summary>
        /// Name of calling application.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string applicationName { get; set; }

        //********************************************************************
        /// <summary>
        /// Name of setting to be changed.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string settingName { get; set; }

        /// <summary>
        /// Backing field for userName, where null means unset. It has no [JsonProperty], so only
        /// the property is read from or written to JSON.
        /// </summary>
        private string m_userName = null;

        //********************************************************************
        /// <summary>
        /// Name of user and workstation of calling application in form
        /// "username at workstation".  This property will by default
        /// return "SYSTEM" if accessed when it has not been set.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string userName
        {
            get
            {
                // Null here covers both a missing field and an explicit JSON null.
                if (m_userName != null)
                {
                    return m_userName;
                }
                else
                {
                    // Serializing an unset instance therefore writes "SYSTEM", not null.
                    return "SYSTEM";
                }
            }

            set
            {
                // Assigning null brings back the "SYSTEM" fallback.
                m_userName = value;
            }
        }

        //********************************************************************
        /// <summary>
        /// Flag to indicate that incoming base64 encoded value should be
        /// converted to an array of bytes before being processed.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public bool asBase64 { get; set; }
    }
}
