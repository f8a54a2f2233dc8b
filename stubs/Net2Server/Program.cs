// Stand-in for the Net2 server (the server that commands the door controllers): its Local Web API routes that
// Net2WebAPI.ApiClient calls, over an SQLite database made at start from schema.sql. Not the product: no controllers,
// door/relay commands only become rows (events, door status). Usage: Net2Server [address:]<port> [more.sql ...]
// (listens on 127.0.0.1, or the given loopback address, only; the products' schema-*.sql beside schema.sql, then the given files, add tables and rows).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Net2Server
{
    public class ApiError : Exception
    {
        public int Status;
        public ApiError(int status, string message) : base(message) { Status = status; }
    }

    public static class Program
    {
        const string Now = "datetime('now','localtime')";
        static SqliteConnection db;
        static readonly HashSet<string> tokens = new HashSet<string>();
        static readonly List<(string Method, Regex Path, Func<Match, HttpListenerRequest, JsonNode, object> Run)> routes = new();

        public static void Main(string[] args)
        {
            string[] hostPort = args[0].Split(':');
            string address = hostPort.Length > 1 ? hostPort[0] : "127.0.0.1";
            if (!IPAddress.IsLoopback(IPAddress.Parse(address)))
                throw new ArgumentException("loopback addresses only: " + address);
            int port = int.Parse(hostPort[hostPort.Length - 1]);
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            Exec(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "schema-*.sql").OrderBy(f => f).Concat(args.Skip(1)))
                Exec(File.ReadAllText(file));
            AddRoutes();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add($"http://{address}:{port}/");
            listener.Start();
            Console.WriteLine($"Net2Server stand-in listening on http://{address}:{port}/api/v1/");
            while (true)
                Handle(listener.GetContext());
        }

        static void Handle(HttpListenerContext ctx)
        {
            int status = 200;
            object result;
            try
            {
                string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var hits = routes.Select(r => (r, m: r.Path.Match(path))).Where(x => x.m.Success).ToList();
                if (hits.Count == 0)
                    throw new ApiError(404, "No such route: " + path);
                var hit = hits.FirstOrDefault(x => x.r.Method == ctx.Request.HttpMethod);
                if (hit.m == null)
                    throw new ApiError(405, "Method not allowed");
                bool open = path.EndsWith("/version") && !path.EndsWith("/server/version") || path.EndsWith("/authorization/tokens");
                string auth = ctx.Request.Headers["Authorization"] ?? "";
                if (!open && !(auth.StartsWith("Bearer ") && tokens.Contains(auth.Substring(7))))
                    throw new ApiError(401, "Authorization has been denied for this request.");
                JsonNode json = body.Length > 0 && (ctx.Request.ContentType ?? "").Contains("json") ? JsonNode.Parse(body) : null;
                result = hit.r.Run(hit.m, ctx.Request, json ?? (body.Length > 0 ? JsonValue.Create(body) : null));
            }
            catch (ApiError ex)
            {
                status = ex.Status;
                result = ex.Data["body"] ?? new JsonObject { ["message"] = ex.Message };
            }
            catch (Exception ex)
            {
                status = ex is SqliteException || ex is FormatException || ex is InvalidOperationException ? 400 : 500;
                result = new JsonObject { ["message"] = ex.Message };
            }
            if (result is List<JsonObject> list)
                result = new JsonArray(list.ToArray());
            byte[] data = Encoding.UTF8.GetBytes(result is JsonNode n ? n.ToJsonString() : result == null ? "" : result.ToString());
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        static void Route(string method, string pattern, Func<Match, HttpListenerRequest, JsonNode, object> run)
        {
            routes.Add((method, new Regex("^/api/v1/" + pattern + "$", RegexOptions.IgnoreCase), run));
        }

        static void AddRoutes()
        {
            Route("GET", "version", (m, r, b) => new JsonArray(new JsonObject { ["version"] = "v1" }));
            Route("POST", "authorization/tokens", (m, r, b) => Login(System.Web.HttpUtility.ParseQueryString(b?.GetValue<string>() ?? "")));
            Route("GET", "operators", (m, r, b) => Rows("SELECT o.UserID AS userID, u.FirstName AS firstName, u.Surname AS surname, TRIM(u.FirstName || ' ' || u.Surname) AS displayName, o.OperatorLevel AS operatorLevel FROM Operators o JOIN Users u ON u.UserID = o.UserID"));
            Route("GET", "server/features", (m, r, b) => new JsonObject(Rows("SELECT * FROM ServerFeatures")[0].Select(f => KeyValuePair.Create(f.Key, (JsonNode)((long)f.Value != 0)))));
            Route("GET", "server/version", (m, r, b) => JsonValue.Create((string)Scalar("SELECT ApplicationVersion FROM Version ORDER BY InstallDate DESC LIMIT 1")));
            Route("GET", "server/producttype", (m, r, b) => JsonValue.Create("ptNet2Pro"));
            Route("GET", "server/properties", (m, r, b) => Rows("SELECT * FROM ServerProperties")[0]);
            Route("POST", "query", (m, r, b) => Rows(Translate(S(b, "sql"))));

            Route("POST", "users", (m, r, b) => SaveUser(null, b));
            Route("GET", @"users/(\d+)", (m, r, b) => GetUser(Id(m)));
            Route("PUT", @"users/(\d+)", (m, r, b) => SaveUser(Id(m), b));
            Route("DELETE", @"users/(\d+)", (m, r, b) => DeleteUser(Id(m), r.QueryString["purge"] == "true"));
            Route("PUT", @"users/(\d+)/department", (m, r, b) => Change(Exec("UPDATE Users SET DepartmentID = @p0, LastUpdated = " + Now + " WHERE UserID = @p1", I(b, "id") ?? 0, Id(m))));
            Route("POST", @"users/(\d+)/image", (m, r, b) => Change(Exec("INSERT OR REPLACE INTO UserImages SELECT UserID, @p1 FROM Users WHERE UserID = @p0", Id(m), S(b, "base64Data"))));
            Route("DELETE", @"users/(\d+)/image", (m, r, b) => { Exec("DELETE FROM UserImages WHERE UserID = @p0", Id(m)); return null; });
            Route("GET", @"users/(\d+)/tokens", (m, r, b) => Rows(TokenSql + " WHERE UserID = @p0", Id(m)));
            Route("POST", @"users/(\d+)/tokens", (m, r, b) => SaveToken(Id(m), null, b));
            Route("PUT", @"users/(\d+)/tokens/(\d+)", (m, r, b) => SaveToken(Id(m), Id(m, 2), b));
            Route("DELETE", @"users/(\d+)/tokens/(\d+)", (m, r, b) => Change(Exec("DELETE FROM Tokens WHERE UserID = @p0 AND TokenID = @p1", Id(m), Id(m, 2))));
            Route("POST", @"users/(\d+)/temporaryaccess", (m, r, b) => new JsonObject { ["set"] = Exec("INSERT OR REPLACE INTO TemporaryAccess SELECT UserID, @p1, @p2 FROM Users WHERE UserID = @p0", Id(m), I(b, "accessLevelId"), D(b, "expiryDateTime")) > 0 });
            Route("GET", @"users/(\d+)/temporaryaccess", (m, r, b) => new JsonObject { ["userId"] = Id(m), ["userHasTemporaryAccess"] = Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TemporaryAccess WHERE UserID = @p0 AND ExpiryDateTime > " + Now, Id(m))) > 0 });
            Route("DELETE", "users/temporaryaccess", (m, r, b) => Exec("DELETE FROM TemporaryAccess WHERE UserID IN (" + string.Join(",", (r.QueryString["userIds"] ?? "").Split(',').Select(int.Parse)) + ")"));

            Route("GET", "accesslevels", (m, r, b) => Rows("SELECT AccessLevelID AS id, AccessLevelName AS name FROM AccessLevels ORDER BY AccessLevelID"));
            Route("POST", "accesslevels", (m, r, b) => SaveAccessLevel(null, b));
            Route("PUT", @"accesslevels/(\d+)", (m, r, b) => SaveAccessLevel(Id(m), b));
            Route("DELETE", @"accesslevels/(\d+)", (m, r, b) => Change(Exec("DELETE FROM AccessLevelDetail WHERE AccessLevelID = @p0; DELETE FROM UserAccessLevels WHERE AccessLevelID = @p0; UPDATE Users SET AccessLevelID = 0 WHERE AccessLevelID = @p0; DELETE FROM AccessLevels WHERE AccessLevelID = @p0", Id(m))));
            Route("POST", "departments", (m, r, b) => NameId(Insert("INSERT INTO Departments (DepartmentName) VALUES (@p0)", Name(b)), Name(b)));
            Route("PUT", @"departments/(\d+)", (m, r, b) => { Change(Exec("UPDATE Departments SET DepartmentName = @p0 WHERE DepartmentID = @p1", Name(b), Id(m))); return NameId(Id(m), Name(b)); });
            Route("DELETE", @"departments/(\d+)", (m, r, b) => Change(Exec("UPDATE Users SET DepartmentID = 0 WHERE DepartmentID = @p0; DELETE FROM Departments WHERE DepartmentID = @p0", Id(m))));
            Route("GET", @"timezones/(\d+)", (m, r, b) => GetTimezone(Id(m)));
            Route("POST", "timezones", (m, r, b) => SaveTimezone(null, b));
            Route("PUT", @"timezones/(\d+)", (m, r, b) => SaveTimezone(Id(m), b));
            Route("DELETE", @"timezones/(\d+)", (m, r, b) => Change(Exec("DELETE FROM TimeSlots WHERE TimezoneID = @p0; DELETE FROM Timezones WHERE TimezoneID = @p0", Id(m))));

            Route("POST", "commands/door/control", (m, r, b) => ControlDoor(b));
            Route("POST", "commands/reader/(flashaccessdenied|flashaccesspermitted)", (m, r, b) => Command(m.Groups[1].Value, b, () => AddEvent(550, 0, I(b, "acuAddress"), I(b, "readerId"), null, null, m.Groups[1].Value)));
            Route("POST", "commands/lockdown", (m, r, b) => Command("ControlLockdown", b, () => AddEvent(b["lockdown"]?.GetValue<bool>() == true ? 590 : 591, 0, 0, 0, null, null, "API")));
            Route("POST", "commands/alarms/silence", (m, r, b) => Command("SilenceAlarms", b, () => { foreach (JsonNode n in b["serialNumbers"]?.AsArray() ?? new JsonArray()) AddEvent(83, 0, (int)n, 0, null, null, "API"); }));
            Route("POST", "commands/antipassback/reset", (m, r, b) => Command("AntiPassbackReset", b, () => AddEvent(576, 0, 0, 0, I(b, "userId"), null, "Reset")));
            Route("GET", "ioboards", (m, r, b) => Rows("SELECT IOBoardID AS id, Name AS name, MACAddress AS macAddress FROM IOBoards"));
            Route("GET", @"ioboards/(\d+)/inputs", (m, r, b) => Rows("SELECT InputIndex AS localIndex, Name AS name, IsPressed AS isPressed FROM IOBoardInputs WHERE IOBoardID = @p0 ORDER BY InputIndex", Id(m)));
            Route("GET", @"ioboards/(\d+)/outputs", (m, r, b) => Rows("SELECT OutputIndex AS localIndex, Name AS name, IsEnergised AS isEnergised FROM IOBoardOutputs WHERE IOBoardID = @p0 ORDER BY OutputIndex", Id(m)));
            Route("POST", @"ioboards/(\d+)/relays", (m, r, b) => OpenRelays(Id(m), b.AsArray()));
            Route("POST", "events", (m, r, b) => new JsonObject { ["id"] = AddEvent(I(b, "systemEventID") ?? 0, I(b, "systemEventSubTypeID") ?? 0, I(b, "deviceAddress"), I(b, "deviceSubAddress"), I(b, "userId"), I(b, "cardNo"), S(b, "eventDetails"), I(b, "linkedEventId"), I(b, "ioBoardId"), I(b, "inputId"), I(b, "outputId")) });
            Route("GET", "events/live", (m, r, b) => Page("Events", "EventID", int.Parse(r.QueryString["after"] ?? "-1"), LiveEventSql));
            Route("GET", "doors/status/events", (m, r, b) => Page("DoorStatusEvents", "ID", int.Parse(r.QueryString["after"] ?? "-1"), DoorStatusSql));
            Route("GET", @"applicationsettings/([^/]+)/([^/]+)", (m, r, b) => Rows("SELECT Setting AS setting, Value AS value FROM ApplicationSettings WHERE " + SettingKey, Setting(m, r)).FirstOrDefault() ?? throw new ApiError(404, "Setting not found"));
            Route("PUT", @"applicationsettings/([^/]+)/([^/]+)", (m, r, b) => Exec("INSERT OR REPLACE INTO ApplicationSettings VALUES (@p0, @p1, @p2, @p3, @p4)", Setting(m, r).Concat(new object[] { S(b, "valueType"), S(b, "value") }).ToArray()));
            Route("DELETE", @"applicationsettings/([^/]+)/([^/]+)", (m, r, b) => Change(Exec("DELETE FROM ApplicationSettings WHERE " + SettingKey, Setting(m, r))));
        }

        #region Sign-in, users, tokens

        static JsonNode Login(System.Collections.Specialized.NameValueCollection form)
        {
            if (string.IsNullOrEmpty(form["client_id"]))
                throw Oauth("invalid_client", "A client id is required.");
            object userId = Scalar("SELECT o.UserID FROM Operators o JOIN Users u ON u.UserID = o.UserID WHERE u.Deleted = 0 AND LOWER(TRIM(u.FirstName || ' ' || u.Surname)) = LOWER(TRIM(@p0)) AND o.Password = @p1", form["username"] ?? "", form["password"] ?? "");
            if (userId == null)
                throw Oauth("invalid_grant", "The user name or password is incorrect.");
            string token = Guid.NewGuid().ToString("N");
            tokens.Add(token);
            return new JsonObject { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 1800 };
        }

        static ApiError Oauth(string error, string description)
        {
            ApiError e = new ApiError(400, description);
            e.Data["body"] = new JsonObject { ["error"] = error, ["error_description"] = description };
            return e;
        }

        static string FieldColumn(int id) => $"Field{id}_" + (id <= 2 ? "100" : id == 13 ? "Memo" : "50");

        static JsonNode GetUser(int id)
        {
            JsonObject u = Rows("SELECT UserID AS id, FirstName AS firstName, MiddleName AS middleName, Surname AS surname, Telephone AS telephone, Extension AS extension, Fax AS fax, PIN AS pin, ActivateDate AS activateDate, ExpiryDate AS expiryDate, AlarmUser AS isAlarmUser, AntiPassbackUser AS isAntiPassbackUser, LockdownExempt AS isLockdownExempt, EXISTS (SELECT 1 FROM UserImages i WHERE i.UserID = u.UserID) AS hasImage, "
                + string.Join(", ", Enumerable.Range(1, 14).Select(FieldColumn)) + " FROM Users u WHERE Deleted = 0 AND UserID = @p0", id).FirstOrDefault()
                ?? throw new ApiError(404, $"User {id} not found");
            JsonArray fields = new JsonArray();
            for (int f = 1; f <= 14; f++)
            {
                fields.Add(new JsonObject { ["id"] = f, ["value"] = u[FieldColumn(f)]?.DeepClone() });
                u.Remove(FieldColumn(f));
            }
            u["customFields"] = fields;
            u["doorAccessPermissionSet"] = new JsonObject
            {
                ["accessLevels"] = new JsonArray(Rows("SELECT AccessLevelID AS a FROM UserAccessLevels WHERE UserID = @p0", id).Select(x => x["a"].DeepClone()).ToArray()),
                ["individualPermissions"] = new JsonArray(Rows("SELECT AreaID AS areaId, TimezoneID AS timezoneId FROM UserIndividualAreas WHERE UserID = @p0", id).ToArray())
            };
            return u;
        }

        static JsonNode SaveUser(int? id, JsonNode b)
        {
            var cols = new (string Column, object Value)[] {
                ("FirstName", S(b, "firstName")), ("MiddleName", S(b, "middleName")), ("Surname", S(b, "surname")), ("Telephone", S(b, "telephone")),
                ("Extension", S(b, "extension")), ("Fax", S(b, "fax")), ("PIN", S(b, "pin")), ("ActivateDate", D(b, "activateDate")),
                ("ExpiryDate", D(b, "expiryDate")), ("AlarmUser", B(b, "isAlarmUser")), ("AntiPassbackUser", B(b, "isAntiPassbackUser")),
                ("LockdownExempt", B(b, "isLockdownExempt")) }.ToList();
            foreach (JsonNode f in b["customFields"]?.AsArray() ?? new JsonArray())
                if (I(f, "id") is int fid && fid >= 1 && fid <= 14)
                    cols.Add((FieldColumn(fid), S(f, "value")));
            JsonNode perms = b["doorAccessPermissionSet"];
            List<int> levels = perms?["accessLevels"]?.AsArray().Select(x => (int)x).ToList();
            if (levels != null)
                cols.Add(("AccessLevelID", levels.FirstOrDefault()));
            cols.RemoveAll(c => c.Value == null);
            object[] values = cols.Select(c => c.Value).ToArray();
            if (id == null)
            {
                if (string.IsNullOrWhiteSpace(S(b, "firstName")) && string.IsNullOrWhiteSpace(S(b, "surname")))
                    throw new ApiError(400, "A user needs a first name or a surname.");
                id = (int)Insert($"INSERT INTO Users (UserGUID, LastUpdated, {string.Join(", ", cols.Select(c => c.Column))}) VALUES ('{Guid.NewGuid()}', {Now}, {string.Join(", ", cols.Select((c, i) => "@p" + i))})", values);
            }
            else
                Change(Exec($"UPDATE Users SET LastUpdated = {Now}{string.Concat(cols.Select((c, i) => $", {c.Column} = @p{i}"))} WHERE Deleted = 0 AND UserID = {id}", values));
            if (levels != null)
            {
                Exec("DELETE FROM UserAccessLevels WHERE UserID = @p0", id);
                levels.ForEach(l => Exec("INSERT INTO UserAccessLevels VALUES (@p0, @p1)", id, l));
            }
            if (perms?["individualPermissions"] is JsonArray areas)
            {
                Exec("DELETE FROM UserIndividualAreas WHERE UserID = @p0", id);
                foreach (JsonNode a in areas)
                    Exec("INSERT INTO UserIndividualAreas VALUES (@p0, @p1, @p2)", id, I(a, "areaId"), I(a, "timezoneId"));
            }
            return GetUser(id.Value);
        }

        static object DeleteUser(int id, bool purge)
        {
            if (!purge)
                return Change(Exec("UPDATE Users SET Deleted = 1, LastUpdated = " + Now + " WHERE UserID = @p0", id));
            Change(Exec("DELETE FROM Users WHERE UserID = @p0", id));
            return Exec("DELETE FROM Tokens WHERE UserID = @p0; DELETE FROM UserAccessLevels WHERE UserID = @p0; DELETE FROM UserIndividualAreas WHERE UserID = @p0; DELETE FROM UserImages WHERE UserID = @p0; DELETE FROM TemporaryAccess WHERE UserID = @p0; DELETE FROM Operators WHERE UserID = @p0", id);
        }

        const string TokenSql = "SELECT TokenID AS id, TokenType AS tokenType, TokenValue AS tokenValue, IsLost AS isLost FROM Tokens";

        static JsonNode SaveToken(int userId, int? tokenId, JsonNode b)
        {
            string type = S(b, "tokenType") ?? "Card", value = S(b, "tokenValue");
            if (type != "Card" && type != "LicencePlate")
                throw new ApiError(400, "Unknown token type " + type);
            if (string.IsNullOrWhiteSpace(value) || type == "Card" && !uint.TryParse(value, out _))
                throw new ApiError(400, $"Invalid {type} value '{value}'");
            if (Scalar("SELECT UserID FROM Users WHERE Deleted = 0 AND UserID = @p0", userId) == null)
                throw new ApiError(404, $"User {userId} not found");
            if (Scalar("SELECT TokenID FROM Tokens WHERE TokenType = @p0 AND TokenValue = @p1 AND TokenID <> @p2", type, value, tokenId ?? 0) != null)
                throw new ApiError(409, $"{type} '{value}' is already in use");
            if (tokenId == null)
                tokenId = (int)Insert("INSERT INTO Tokens (UserID, TokenType, TokenValue, CardTypeID, IsLost) VALUES (@p0, @p1, @p2, @p3, @p4)", userId, type, value, type == "Card" ? 1 : 7, B(b, "isLost") ?? 0);
            else
                Change(Exec("UPDATE Tokens SET TokenType = @p0, TokenValue = @p1, IsLost = @p2 WHERE UserID = @p3 AND TokenID = @p4", type, value, B(b, "isLost") ?? 0, userId, tokenId));
            return Rows(TokenSql + " WHERE TokenID = @p0", tokenId)[0];
        }

        #endregion

        #region Access levels, timezones

        static JsonNode SaveAccessLevel(int? id, JsonNode b)
        {
            if (id == null)
                id = (int)Insert("INSERT INTO AccessLevels (AccessLevelName) VALUES (@p0)", Name(b));
            else
                Change(Exec("UPDATE AccessLevels SET AccessLevelName = IFNULL(@p0, AccessLevelName) WHERE AccessLevelID = @p1", S(b, "name"), id));
            Exec("DELETE FROM AccessLevelDetail WHERE AccessLevelID = @p0", id);
            foreach (JsonNode d in b["details"]?.AsArray() ?? new JsonArray())
                Exec("INSERT INTO AccessLevelDetail VALUES (@p0, @p1, @p2)", id, I(d, "areaId"), I(d, "timezoneId"));
            JsonObject res = Rows("SELECT AccessLevelID AS id, AccessLevelName AS name FROM AccessLevels WHERE AccessLevelID = @p0", id)[0];
            res["details"] = new JsonArray(Rows("SELECT AreaID AS areaId, TimezoneID AS timezoneId FROM AccessLevelDetail WHERE AccessLevelID = @p0", id).ToArray());
            return res;
        }

        static JsonNode GetTimezone(int id)
        {
            JsonObject tz = Rows("SELECT TimezoneID AS id, Name AS name FROM Timezones WHERE TimezoneID = @p0", id).FirstOrDefault()
                ?? throw new ApiError(404, $"Timezone {id} not found");
            tz["timeslots"] = new JsonArray(Rows("SELECT SlotID AS slotId, Day AS dayId, SUBSTR(StartTime, 12) AS startTime, SUBSTR(EndTime, 12) AS endTime FROM TimeSlots WHERE TimezoneID = @p0 ORDER BY Day, StartTime", id).ToArray());
            return tz;
        }

        static JsonNode SaveTimezone(int? id, JsonNode b)
        {
            if (id == null)
                id = (int)Insert("INSERT INTO Timezones (Name) VALUES (@p0)", Name(b));
            else
                Change(Exec("UPDATE Timezones SET Name = IFNULL(@p0, Name) WHERE TimezoneID = @p1", S(b, "name"), id));
            Exec("DELETE FROM TimeSlots WHERE TimezoneID = @p0", id);
            foreach (JsonNode s in b["timeslots"]?.AsArray() ?? new JsonArray())
                Exec("INSERT INTO TimeSlots (TimezoneID, Day, StartTime, EndTime) VALUES (@p0, @p1, '1900-01-01 ' || @p2, '1900-01-01 ' || @p3)", id, I(s, "dayId"), Time(s, "startTime"), Time(s, "endTime"));
            return GetTimezone(id.Value);
        }

        static string Time(JsonNode n, string key) => TimeSpan.Parse(S(n, key) ?? "00:00:00", CultureInfo.InvariantCulture).ToString(@"hh\:mm\:ss");

        #endregion

        #region Commands and events

        static JsonNode Command(string name, JsonNode input, Action effect)
        {
            effect();
            return new JsonObject { ["commandName"] = name, ["input"] = input?.DeepClone(), ["output"] = new JsonObject { ["status"] = "Completed", ["errors"] = null }, ["id"] = Convert.ToInt32(Scalar("SELECT MAX(EventID) FROM Events")) };
        }

        static JsonNode ControlDoor(JsonNode b)
        {
            int door = I(b, "doorId") ?? 0;
            string relay = S(b["relayFunction"], "relayId"), action = S(b["relayFunction"], "relayAction");
            JsonObject errors = new JsonObject();
            if (Scalar("SELECT ID FROM Devices WHERE Deleted = 0 AND Address = @p0", door) == null)
                errors["doorId"] = $"Door {door} not found";
            if (relay != "Relay1" && relay != "Relay2")
                errors["relayId"] = $"Invalid relay '{relay}'";
            if (action != "Close" && action != "TimedOpen" && action != "HoldOpen")
                errors["relayAction"] = $"Invalid relay action '{action}'";
            if (errors.Count > 0)
                return new JsonObject { ["commandName"] = "ControlDoor", ["input"] = b.DeepClone(), ["output"] = new JsonObject { ["status"] = "Failed", ["errors"] = errors } };
            bool open = action != "Close";
            Exec($"UPDATE Devices SET StatusFlag = CASE WHEN @p0 THEN StatusFlag | 32 ELSE StatusFlag & ~32 END WHERE Address = @p1; INSERT INTO DoorStatusEvents (DoorID, StatusFlag) SELECT Address, StatusFlag FROM Devices WHERE Address = @p1", open, door);
            return Command("ControlDoor", b, () => AddEvent(open ? 580 : 29, 0, door, 0, null, null, $"{relay} {action} {I(b["relayFunction"], "relayOpenTime")}".Trim()));
        }

        static object OpenRelays(int board, JsonArray relays)
        {
            foreach (JsonNode r in relays)
            {
                bool open = S(r, "relaySetting") == "IoBoardRelayOpen";
                object output = Scalar("SELECT OutputID FROM IOBoardOutputs WHERE IOBoardID = @p0 AND OutputIndex = @p1", board, I(r, "relayIndex"))
                    ?? throw new ApiError(404, $"IO board {board} has no relay {I(r, "relayIndex")}");
                Exec("UPDATE IOBoardOutputs SET IsEnergised = @p0 WHERE OutputID = @p1", open, output);
                AddEvent(60, 0, 0, 0, null, null, $"Relay {I(r, "relayIndex")} {(open ? "open" : "closed")} {I(r, "relayOpenDuration")}".Trim(), null, board, null, Convert.ToInt32(output));
            }
            return null;
        }

        static long AddEvent(int type, int subType, int? address, int? subAddress, int? userId, int? cardNo, string details,
            int? linkedEventId = null, int? ioBoardId = null, int? inputId = null, int? outputId = null)
        {
            return Insert("INSERT INTO Events (EventTime, EventTypeID, EventSubTypeID, SerialNumber, SubAddress, UserID, CardNumber, EventDetails, LinkedEventID, IOBoardID, InputID, OutputID) VALUES ("
                + Now + ", @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)", type, subType, address ?? 0, subAddress ?? 0, userId, cardNo, details, linkedEventId, ioBoardId, inputId, outputId);
        }

        const string LiveEventSql = "SELECT e.EventID AS _id, REPLACE(e.EventTime, ' ', 'T') AS eventTime, e.EventTypeID AS eventType, IFNULL(e.EventSubTypeID, 0) AS eventSubType, CASE WHEN e.CardNumber IS NULL THEN NULL ELSE 'Card' END AS tokenType, IFNULL(e.CardNumber, 0) AS tokenNumber, IFNULL(e.UserID, 0) AS userId, TRIM(IFNULL(e.FirstName, '') || ' ' || IFNULL(e.Surname, '')) AS userName, e.SerialNumber AS deviceId, a.AreaName AS areaName, e.EventDetails AS details, e.SubAddress AS subAddress, 'LiveEvent' AS notificationType FROM EventsEx e LEFT JOIN Peripherals p ON p.Address = e.SerialNumber AND p.SubAddress = e.SubAddress LEFT JOIN Areas a ON a.AreaID = p.ToAreaID WHERE e.EventID > @p0 ORDER BY e.EventID LIMIT 500";
        const string DoorStatusSql = "SELECT ID AS _id, DoorID AS doorId, json_object('intruderAlarmArmed', json(IIF(StatusFlag & 1, 'true', 'false')), 'psuContactClosed', json(IIF(StatusFlag & 2, 'true', 'false')), 'tamperContactClosed', json(IIF(StatusFlag & 4, 'true', 'false')), 'doorContactClosed', json(IIF(StatusFlag & 8, 'true', 'false')), 'alarmTripped', json(IIF(StatusFlag & 16, 'true', 'false')), 'doorRelayOpen', json(IIF(StatusFlag & 32, 'true', 'false'))) AS status, 'DoorStatus' AS notificationType FROM DoorStatusEvents WHERE ID > @p0 ORDER BY ID LIMIT 500";

        // Rows after the given id; a negative id only tells the newest id. lastId drops below the caller's when the database was made anew.
        static JsonNode Page(string table, string idColumn, int after, string sql)
        {
            int newest = Convert.ToInt32(Scalar($"SELECT IFNULL(MAX({idColumn}), 0) FROM {table}"));
            List<JsonObject> rows = after < 0 ? new List<JsonObject>() : Rows(sql, after);
            int last = after < 0 ? newest : rows.Count > 0 ? (int)(long)rows[^1]["_id"] : Math.Min(after, newest);
            foreach (JsonObject row in rows)
            {
                if (row["status"] is JsonValue v && v.TryGetValue(out string s))
                    row["status"] = JsonNode.Parse(s);
                row.Remove("_id");
            }
            return new JsonObject { ["lastId"] = last, ["events"] = new JsonArray(rows.ToArray()) };
        }

        #endregion

        #region SQL

        // T-SQL as the suite writes it → SQLite: TOP n → LIMIT n, getdate(), [names], dbo., ISNULL/LEN, N'..', a 'yyyy-MM-dd'
        // compared with a date column (…Date, …Time, LastUpdated: SQL Server takes it as that day's midnight) → 'yyyy-MM-dd 00:00:00' as dates are
        // stored here, and the sdk_AddNewEvent procedure.
        public static string Translate(string sql)
        {
            sql = sql.Trim().TrimEnd(';').Trim();
            Match proc = Regex.Match(sql, @"^(exec(ute)?\s+)?(dbo\.)?sdk_AddNewEvent\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (proc.Success)
                return AddNewEventSql(proc.Groups[4].Value);
            sql = Regex.Replace(sql, @"\bgetdate\s*\(\s*\)", Now, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[([^\]']+)\]", "\"$1\"");
            sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bN'", "'");
            sql = Regex.Replace(sql, @"(?<=(?:date|time|updated)""?\s*(?:[<>!]?=|<>|<|>|between|between\s*'[^']*'\s*and)\s*')\d{4}-\d{2}-\d{2}(?=')", "$0 00:00:00", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^select\s+(distinct\s+)?top\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            return sql;
        }

        static string AddNewEventSql(string args)
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
                ["event_type_id"] = "EventTypeID", ["event_sub_type_id"] = "EventSubTypeID", ["device_address"] = "SerialNumber",
                ["device_sub_addr"] = "SubAddress", ["user_id"] = "UserID", ["card_no"] = "CardNumber", ["event_detail"] = "EventDetails",
                ["linked_event_id"] = "LinkedEventID", ["io_board_id"] = "IOBoardID", ["input_id"] = "InputID", ["output_id"] = "OutputID" };
            List<string> cols = new List<string> { "EventTime" }, vals = new List<string> { Now };
            foreach (Match a in Regex.Matches(args, @"@(\w+)\s*=\s*('(?:[^']|'')*'|-?\d+)"))
                if (map.TryGetValue(a.Groups[1].Value, out string col))
                {
                    cols.Add(col);
                    vals.Add(a.Groups[2].Value);
                }
            return $"INSERT INTO Events ({string.Join(", ", cols)}) VALUES ({string.Join(", ", vals)})";
        }

        static SqliteCommand Cmd(string sql, object[] args)
        {
            SqliteCommand cmd = db.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        static int Exec(string sql, params object[] args) { using var cmd = Cmd(sql, args); return cmd.ExecuteNonQuery(); }
        static object Scalar(string sql, params object[] args) { using var cmd = Cmd(sql, args); object v = cmd.ExecuteScalar(); return v is DBNull ? null : v; }
        static long Insert(string sql, params object[] args) { Exec(sql, args); return (long)Scalar("SELECT last_insert_rowid()"); }

        static List<JsonObject> Rows(string sql, params object[] args)
        {
            List<JsonObject> rows = new List<JsonObject>();
            using var cmd = Cmd(sql, args);
            using var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                JsonObject row = new JsonObject();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    object v = reader.GetValue(i);
                    row[reader.GetName(i)] = v switch { long l => JsonValue.Create(l), double d => JsonValue.Create(d), string s => JsonValue.Create(s), byte[] bytes => JsonValue.Create(Convert.ToBase64String(bytes)), _ => null };
                }
                rows.Add(row);
            }
            return rows;
        }

        #endregion

        #region Request helpers

        static int Id(Match m, int group = 1) => int.Parse(m.Groups[group].Value);
        static string S(JsonNode n, string key) => n?[key] is JsonValue v ? v.ToString() : null;
        static int? I(JsonNode n, string key) => n?[key] is JsonValue v ? (int)v : null;
        static int? B(JsonNode n, string key) => n?[key] is JsonValue v ? (v.GetValue<bool>() ? 1 : 0) : null;
        static string D(JsonNode n, string key) => S(n, key) is string s ? DateTime.Parse(s, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss") : null;
        static string Name(JsonNode b) => string.IsNullOrWhiteSpace(S(b, "name")) ? throw new ApiError(400, "A name is required.") : S(b, "name");
        static JsonNode NameId(long id, string name) => new JsonObject { ["id"] = id, ["name"] = name };
        static object Change(int count) => count > 0 ? null : throw new ApiError(404, "Not found");
        const string SettingKey = "Application = @p0 AND Setting = @p1 AND UserName = @p2";
        static object[] Setting(Match m, HttpListenerRequest r) => new object[] { Uri.UnescapeDataString(m.Groups[1].Value), Uri.UnescapeDataString(m.Groups[2].Value), r.QueryString["user"] ?? "" };

        #endregion
    }
}
