/*
 * Carries the JSON body of a delete-setting request; the handler reads it and passes its three
 * strings unchanged to the ACU client's DeleteApplicationSetting call.
 */
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Unlike ApplicationSettingBase, userName here is a plain property, so an omitted name stays
    /// null rather than reading back as "SYSTEM".
    /// </summary>
    public class DeleteApplicationSettingReq
    {
        //****************************************************************
        /// <summary>
        /// Application name.
        /// </summary>
        //****************************************************************
        [JsonProperty]
        public string applicationName { get; set; }

        //****************************************************************
        /// <summary>
        /// Setting name.
        /// </summary>
        //****************************************************************
        [JsonProperty]
        public string settingName { get; set; }

        //****************************************************************
        /// <summary>
        /// Application user name.
        /// </summary>
        //****************************************************************
        [JsonProperty]
        public string userName { get; set; }
    }
}
