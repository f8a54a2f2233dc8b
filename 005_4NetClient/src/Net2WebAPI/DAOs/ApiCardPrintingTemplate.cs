/*
 * Extends ApiNameId with a template string, serialised under the key template.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCardPrintingTemplate : ApiNameId
    {
        [JsonProperty("template")]
        public string Template { get; set; }
    }
}
