using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization;

namespace AzureADXS.Logic
{
    // RestSharp (de)serializer over Newtonsoft.Json, so the DTOs' [JsonProperty] names apply
    public class JsonNetSerializer : IRestSerializer
    {
        public string[] SupportedContentTypes { get; } = { "application/json", "text/json", "*+json" };

        public DataFormat DataFormat { get; } = DataFormat.Json;

        public string ContentType { get; set; } = "application/json";

        public string Serialize(object obj) => JsonConvert.SerializeObject(obj);

        public string Serialize(Parameter parameter) => JsonConvert.SerializeObject(parameter.Value);

        public T Deserialize<T>(IRestResponse response) => JsonConvert.DeserializeObject<T>(response.Content);
    }
}
