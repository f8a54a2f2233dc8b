/*
 * Holds an ACU address and a reader ID, both nullable, under the keys acuAddress and readerId.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandFlash
    {
        [JsonProperty("acuAddress")]
        public int? ACUAddress { get; set; }

        [JsonProperty("readerId")]
        public int? ReaderID { get; set; }
    }
}
