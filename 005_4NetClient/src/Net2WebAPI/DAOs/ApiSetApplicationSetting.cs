/*
 * Sends a setting value as a string together with a string that names its value type.
 */
using System;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiSetApplicationSetting
    {
        [JsonProperty("valueType")]
        public string ValueType { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
