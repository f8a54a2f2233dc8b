// Stand-in for Azure AD sign-in and Microsoft Graph v1.0: the client-credentials token route and the Graph routes
// AzureADXS.Logic.AzureXS calls (groups, group members with selected properties, nested groups, user photos,
// applications, extension properties, schema extensions), over the directory in a JSON file. Not the product.
// Usage: Graph <port> [directory.json]  (listens on 127.0.0.1 only; default seed.json beside it; the file is read
// again when it changes, so a test can change the directory between sync runs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Web;

namespace Graph
{
    public static class Program
    {
        static string file;
        static DateTime loaded;
        static JsonObject dir;
        static readonly HashSet<string> tokens = new HashSet<string>();
        static readonly string[] UserDefault = { "id", "displayName", "givenName", "surname", "mail", "userPrincipalName" };

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            file = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "seed.json"));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Graph stand-in listening on http://127.0.0.1:{port}/ over {file}");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Reply(ctx, 500, new JsonObject { ["error"] = new JsonObject { ["code"] = "generalException", ["message"] = ex.Message } });
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            if (File.GetLastWriteTimeUtc(file) != loaded)
            {
                loaded = File.GetLastWriteTimeUtc(file);
                dir = JsonNode.Parse(File.ReadAllText(file)).AsObject();
            }
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Match m = Regex.Match(path, @"^/([^/]+)/oauth2/v2\.0/token$");
            if (m.Success && ctx.Request.HttpMethod == "POST")
            {
                var form = HttpUtility.ParseQueryString(body);
                bool known = List("tenants").Any(t => (string)t["tenant"] == m.Groups[1].Value && (string)t["clientId"] == form["client_id"] && (string)t["clientSecret"] == form["client_secret"]);
                if (form["grant_type"] != "client_credentials" || !known)
                {
                    Reply(ctx, 401, new JsonObject { ["error"] = "invalid_client", ["error_description"] = "AADSTS7000215: Invalid client secret or unknown client for tenant " + m.Groups[1].Value });
                    return;
                }
                string token = Guid.NewGuid().ToString("N");
                tokens.Add(token);
                Reply(ctx, 200, new JsonObject { ["token_type"] = "Bearer", ["expires_in"] = 3599, ["access_token"] = token });
                return;
            }
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || !tokens.Contains(auth.Substring(7)))
            {
                Reply(ctx, 401, Error("InvalidAuthenticationToken", "Access token is empty or invalid."));
                return;
            }
            string[] select = ctx.Request.QueryString["$select"]?.Split(',');
            string[] p = path.Split('/').Skip(2).ToArray();   // after "/v1.0"
            if (p.Length == 1 && p[0] == "groups")
                Page(ctx, List("groups").Select(g => Pick(g, "#microsoft.graph.group", select ?? new[] { "id", "displayName", "description" })));
            else if (p.Length >= 3 && p[0] == "groups" && p[2] == "members")
            {
                JsonNode group = Find("groups", p[1]);
                if (group == null)
                {
                    Reply(ctx, 404, Error("Request_ResourceNotFound", $"Resource '{p[1]}' does not exist."));
                    return;
                }
                var members = (group["members"]?.AsArray() ?? new JsonArray()).Select(id => (Find("users", (string)id), Find("groups", (string)id))).ToList();
                if (p.Length == 4 && p[3] == "microsoft.graph.user")
                    Page(ctx, members.Where(x => x.Item1 != null).Select(x => Pick(x.Item1, "#microsoft.graph.user", select ?? UserDefault)));
                else if (p.Length == 4 && p[3] == "microsoft.graph.group")
                    Page(ctx, members.Where(x => x.Item2 != null).Select(x => Pick(x.Item2, "#microsoft.graph.group", select ?? new[] { "id", "displayName" })));
                else
                    Page(ctx, members.Where(x => x.Item1 != null || x.Item2 != null).Select(x => x.Item1 != null
                        ? Pick(x.Item1, "#microsoft.graph.user", select ?? UserDefault)
                        : Pick(x.Item2, "#microsoft.graph.group", (select ?? new[] { "id", "displayName" }).Where(s => x.Item2[s] != null).ToArray())));
            }
            else if (p.Length == 5 && p[0] == "users" && p[2] == "photos" && p[4] == "$value")
            {
                string photo = (string)Find("users", p[1])?["photo"];
                if (photo == null)
                {
                    Reply(ctx, 404, Error("ImageNotFound", "The photo wasn't found."));
                    return;
                }
                byte[] data = Convert.FromBase64String(photo);
                ctx.Response.ContentType = "image/png";
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
            else if (p.Length == 1 && (p[0] == "applications" || p[0] == "schemaExtensions"))
                Page(ctx, List(p[0]).Select(a => select == null ? a.DeepClone() : Pick(a, null, select)));
            else if (p.Length == 2 && p[0] == "applications" && Find("applications", p[1]) is JsonNode app)
                Page(ctx, new[] { app.DeepClone() });
            else if (p.Length == 3 && p[0] == "applications" && p[2] == "extensionProperties" && Find("applications", p[1]) is JsonNode owner)
                Page(ctx, (owner["extensionProperties"]?.AsArray() ?? new JsonArray()).Select(x => x.DeepClone()));
            else
                Reply(ctx, 400, Error("BadRequest", "Unsupported request: " + path));
        }

        static IEnumerable<JsonNode> List(string name) => dir[name]?.AsArray() ?? new JsonArray();

        static JsonNode Find(string list, string id) => List(list).FirstOrDefault(x => (string)x["id"] == id);

        // The selected properties of an object, as Graph gives them: unset ones as null
        static JsonNode Pick(JsonNode item, string type, string[] select)
        {
            JsonObject o = new JsonObject();
            if (type != null)
                o["@odata.type"] = type;
            foreach (string s in select)
                o[s] = item[s]?.DeepClone();
            return o;
        }

        // A list in pages of "pageSize" items, chained by @odata.nextLink
        static void Page(HttpListenerContext ctx, IEnumerable<JsonNode> items)
        {
            int size = (int?)dir["pageSize"] ?? 100;
            int skip = int.Parse(ctx.Request.QueryString["$skiptoken"] ?? "0");
            List<JsonNode> all = items.ToList();
            JsonObject page = new JsonObject { ["value"] = new JsonArray(all.Skip(skip).Take(size).ToArray()) };
            if (skip + size < all.Count)
            {
                var query = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
                query["$skiptoken"] = (skip + size).ToString();
                page["@odata.nextLink"] = ctx.Request.Url.GetLeftPart(UriPartial.Path) + "?" + HttpUtility.UrlDecode(query.ToString());
            }
            Reply(ctx, 200, page);
        }

        static JsonObject Error(string code, string message) => new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } };

        static void Reply(HttpListenerContext ctx, int status, JsonNode json)
        {
            byte[] data = Encoding.UTF8.GetBytes(json.ToJsonString());
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
