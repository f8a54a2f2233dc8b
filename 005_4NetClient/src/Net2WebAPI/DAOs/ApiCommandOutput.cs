/*
 * Holds a command's status string and an errors map whose values stay untyped objects, so callers
 * must cast them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandOutput
    {
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("errors")]
        public Dictionary<string, object> Errors { get; set; }
    }
}
