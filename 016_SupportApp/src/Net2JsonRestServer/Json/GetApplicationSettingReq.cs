/*
 * Reads the JSON body of a get-setting request; every field, including the userName fallback to
 * "SYSTEM" and the asBase64 flag, comes from ApplicationSettingBase.
 */
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    [JsonObject(MemberSerialization.OptIn)]
    public class GetApplicationSettingReq : ApplicationSettingBase
    {
        //********************************************************************
        /// <summary>
        /// Create new GetApplicationSettingReq instance.
        /// </summary>
        //********************************************************************
        public GetApplicationSettingReq()
            : base()
        {
        }
    }
}
