/*
 * Extends ApiNameId with a nullable type code and a nullable maximum length.
 */
using System;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCustomFieldName : ApiNameId
    {
        [JsonProperty("type")]
        public int? Type { get; set; }

        [JsonProperty("maxLength")]
        public int? MaxLength { get; set; }
    }
}
