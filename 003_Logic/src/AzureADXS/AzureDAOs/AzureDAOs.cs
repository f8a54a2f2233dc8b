using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AzureADXS.AzureDAOs
{
    // One page of a Graph list; the next page's address is in "@odata.nextLink"
    public class AzurePagedResponse<T>
    {
        public List<T> value { get; set; } = new List<T>();

        [JsonProperty("@odata.nextLink")]
        public string odata_nextLink { get; set; }
    }

    public class AzureApplication
    {
        public string id { get; set; }
        public string displayName { get; set; }
    }

    public class AzureApplicationResponse : AzurePagedResponse<AzureApplication> { }

    public class AzureApplicationExtProperty
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class AzureApplicationExtProperties : AzurePagedResponse<AzureApplicationExtProperty> { }

    public class AzureSchemaExtension
    {
        public string id { get; set; }
        public string description { get; set; }
        public IEnumerable<string> targetTypes { get; set; }
    }

    public class AzureAllSchemaExtensionsResponse : AzurePagedResponse<AzureSchemaExtension> { }

    public class AzureApplicationIdAndName
    {
        public string id { get; set; }
        public string displayName { get; set; }
    }

    public class AzureApplicationIdAndNameResponse : AzurePagedResponse<AzureApplicationIdAndName> { }

    public class AzureGroup
    {
        public string id { get; set; }
        public string displayName { get; set; }
    }

    public class AzureGroupResponse : AzurePagedResponse<AzureGroup> { }

    public class AzureUser
    {
        public string id { get; set; }
        public string displayName { get; set; }
        public string userPrincipalName { get; set; }
    }

    public class AzureUsersResponse : AzurePagedResponse<AzureUser> { }

    public class AzureGeneralResponse : AzurePagedResponse<JToken> { }

    public class OAuthResponse
    {
        public string access_token { get; set; }
        public int expires_in { get; set; }
    }

    public class ErrorResponseError
    {
        public ErrorCodeMessage error { get; set; }

        public class ErrorCodeMessage
        {
            public string code { get; set; }
            public string message { get; set; }
        }
    }

    public class ErrorInvalidRequestResponse
    {
        public string error { get; set; }
        public string error_description { get; set; }
    }
}
