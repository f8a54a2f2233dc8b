using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using App.ServerHost;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Net2JsonRestServer.Tests
{
    // Net2JsonRestServer started as its Main starts it (ServiceLogic on the service base) against the Net2 server stand-in,
    // with the settings its manager saves
    public sealed class ServiceRun : IDisposable
    {
        public readonly Rig Rig = new Rig();
        internal readonly ServiceLogic Logic = new ServiceLogic();

        public ServiceRun()
        {
            Rig.StartNet2();
            Rig.Configure();
            Logic.Start();
        }

        public void Dispose()
        {
            Logic.Stop();
            Rig.Dispose();
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceRun>
    {
    }

    [Collection("service")]
    public class RouteTests
    {
        private readonly Rig m_rig;

        public RouteTests(ServiceRun run)
        {
            m_rig = run.Rig;
        }

        private JArray Query(string sql)
        {
            return JArray.Parse(m_rig.Post("queryDb", JsonString(sql)));
        }

        private static string JsonString(string s)
        {
            return Newtonsoft.Json.JsonConvert.ToString(s);
        }

        [Fact]
        public void UsersAreAddedUpdatedReadAndFound()
        {
            int id = int.Parse(m_rig.Post("addNewUser", "{\"accessLevelId\":1,\"departmentId\":1,\"firstName\":\"Carol\",\"surname\":\"Clark\",\"cardNumber\":20000004,\"cardTypeId\":1,\"active\":true,\"pinCode\":\"4321\",\"expiryDate\":\"2031-01-01T00:00:00\"}"));
            Assert.True(id > 3);
            Assert.Equal(new DateTime(2031, 1, 1), (DateTime)JArray.Parse(m_rig.Post("getUserRecord", id.ToString()))[0]["ExpiryDate"]);
            Assert.Equal("true", m_rig.Post("updateUserRecord", "{\"userId\":" + id + ",\"accessLevelId\":2,\"departmentId\":2,\"firstName\":\"Carol\",\"surname\":\"Clarke\",\"activeInd\":true,\"activationDate\":\"1990-05-01T00:00:00\",\"expiryDate\":\"2032-02-02T00:00:00\"}"));
            JObject user = (JObject)JArray.Parse(m_rig.Post("getUserRecord", id.ToString()))[0];
            // a date before the minimum is raised to it
            Assert.Equal(new[] { new DateTime(1999, 1, 1), new DateTime(2032, 2, 2) }, new[] { (DateTime)user["ActivateDate"], (DateTime)user["ExpiryDate"] });
            Assert.Equal("Clarke", (string)user["Surname"]);
            Assert.Equal(2, (int)user["AccessLevelID"]);
            Assert.Equal("true", m_rig.Post("userExists", id.ToString()));
            Assert.Equal("false", m_rig.Post("userExists", "999"));
            Assert.Single(JArray.Parse(m_rig.Post("getUsers", JsonString("Surname = 'Archer'"))));
            Assert.True(JArray.Parse(m_rig.Post("getUsers", "")).Count >= 3);
        }

        [Fact]
        public void CardsAreAddedMarkedLostAndDeleted()
        {
            Assert.Equal("true", m_rig.Post("addCard", "{\"cardNo\":\"12345\",\"cardTypeId\":1,\"userId\":2}"));
            Assert.Equal("true", m_rig.Post("updateCard", "{\"cardNo\":\"12345\",\"cardTypeId\":1,\"userId\":2,\"lostCard\":true}"));
            Assert.Contains(JArray.Parse(m_rig.Post("getUserCards", "2")), c => (string)c["CardNumber"] == "12345" && (bool)c["LostCard"]);
            Assert.Equal("true", m_rig.Post("deleteCard", JsonString("12345")));
            Assert.DoesNotContain(JArray.Parse(m_rig.Post("getUserCards", "2")), c => (string)c["CardNumber"] == "12345");
        }

        [Fact]
        public void AccessLevelsTimezonesAndDepartmentsAreMaintained()
        {
            Assert.Equal("true", m_rig.Post("addTimezone", "{\"timezoneName\":\"Nights\",\"timeSlots\":[{\"day\":1,\"start\":\"2000-01-01T22:00:00\",\"end\":\"2000-01-01T23:59:00\"}]}"));
            int tz = (int)Query("SELECT TimezoneID FROM Timezones WHERE Name = 'Nights'")[0]["TimezoneID"];
            Assert.Equal("true", m_rig.Post("updateTimezone", "{\"timezoneId\":" + tz + ",\"timezoneName\":\"Late\",\"timeSlots\":[{\"day\":2,\"start\":\"2000-01-01T23:00:00\",\"end\":\"2000-01-01T23:30:00\"}]}"));
            Assert.Equal("1900-01-01 23:30:00", (string)Query("SELECT EndTime FROM TimeSlots WHERE TimezoneID = " + tz)[0]["EndTime"]);

            Assert.Equal("true", m_rig.Post("addAccessLevel", "{\"accessLevelName\":\"Lab\",\"accessLevelDetails\":[{\"timezoneId\":" + tz + ",\"areaId\":2}]}"));
            int al = (int)Query("SELECT AccessLevelID FROM AccessLevels WHERE AccessLevelName = 'Lab'")[0]["AccessLevelID"];
            Assert.Equal("true", m_rig.Post("updateAccessLevel", "{\"accessLevelId\":" + al + ",\"accessLevelName\":\"Lab 2\",\"accessLevelDetails\":[{\"timezoneId\":1,\"areaId\":3}]}"));
            JObject detail = (JObject)Query("SELECT AreaID, TimezoneID FROM AccessLevelDetail WHERE AccessLevelID = " + al)[0];
            Assert.Equal(new[] { "3", "1" }, new[] { (string)detail["AreaID"], (string)detail["TimezoneID"] });
            Assert.Equal("true", m_rig.Post("deleteAccessLevel", al.ToString()));
            Assert.Empty(Query("SELECT * FROM AccessLevels WHERE AccessLevelID = " + al));

            Assert.Equal("true", m_rig.Post("addDepartment", JsonString("Lab")));
            int dept = (int)Query("SELECT DepartmentID FROM Departments WHERE DepartmentName = 'Lab'")[0]["DepartmentID"];
            Assert.Equal("true", m_rig.Post("updateDepartment", "{\"deptId\":" + dept + ",\"deptName\":\"Lab 2\"}"));
            Assert.Equal("true", m_rig.Post("deleteDepartment", dept.ToString()));
            Assert.Empty(Query("SELECT * FROM Departments WHERE DepartmentID = " + dept));
        }

        [Fact]
        public void DoorsAndRelaysAreCommanded()
        {
            Assert.Equal("true", m_rig.Post("controlDoorEx", "{\"addresses\":[1001,1002],\"relais\":0,\"function\":1,\"doorOpenTime\":5,\"ledFlash\":0}"));
            Assert.Equal(2, Query("SELECT * FROM Events WHERE EventTypeID = 580 AND SerialNumber IN (1001, 1002)").Count);
            Assert.Equal("false", m_rig.Post("controlDoorEx", "{\"address\":4711,\"relais\":0,\"function\":1,\"doorOpenTime\":5,\"ledFlash\":0}"));
            Assert.Equal("true", m_rig.Post("activateIOBoardRelay", "{\"ioBoardId\":1,\"relayIndex\":2,\"relayOpenDuration\":3,\"isEnergized\":true}"));
            Assert.Equal("1", (string)Query("SELECT IsEnergised FROM IOBoardOutputs WHERE IOBoardID = 1 AND OutputIndex = 2")[0]["IsEnergised"]);
        }

        [Fact]
        public void ApplicationSettingsAreWrittenReadAndDeleted()
        {
            Assert.Equal("true", m_rig.Post("setApplicationSetting", "{\"applicationName\":\"MyApp\",\"settingName\":\"Colour\",\"userName\":\"SYSTEM\",\"base64Value\":\"cmVk\",\"asBase64\":true}"));
            Assert.Equal("\"cmVk\"", m_rig.Post("getApplicationSetting", "{\"applicationName\":\"MyApp\",\"settingName\":\"Colour\",\"asBase64\":true}"));
            Assert.Equal("[114,101,100]", m_rig.Post("getApplicationSetting", "{\"applicationName\":\"MyApp\",\"settingName\":\"Colour\"}"));
            Assert.Equal("true", m_rig.Post("deleteApplicationSetting", "{\"applicationName\":\"MyApp\",\"settingName\":\"Colour\",\"userName\":\"SYSTEM\"}"));
            Assert.Equal("null", m_rig.Post("getApplicationSetting", "{\"applicationName\":\"MyApp\",\"settingName\":\"Colour\",\"asBase64\":true}"));
        }

        [Fact]
        public void ServerInformationIsAnswered()
        {
            Assert.Equal("true", m_rig.Post("isLoggedIn"));
            Assert.Equal("false", m_rig.Post("getAdvancedPermissions"));
            Assert.Equal("\"" + typeof(ServiceLogic).Assembly.GetName().Version + "\"", m_rig.Post("getVersion"));
            Assert.Contains("{\"1001\":\"Front door\"}", m_rig.Post("getDoorNames"));
            Assert.StartsWith("[{\"", m_rig.Post("validateOperator", "{\"userName\":\"System engineer\",\"password\":\"net2\"}"));
            Assert.Equal("[]", m_rig.Post("validateOperator", "{\"userName\":\"System engineer\",\"password\":\"wrong\"}"));
            Assert.Equal("null", m_rig.Post("getUserPicture", "2"));
        }

        [Fact]
        public void TemporaryAccessIsGrantedAndRevoked()
        {
            Assert.Equal("true", m_rig.Post("setUserTemporaryAccess", "{\"userId\":3,\"accessLevelId\":1,\"expiryDateTime\":\"2030-01-01T00:00:00\"}"));
            Assert.Equal(new DateTime(2030, 1, 1), (DateTime)Assert.Single(Query("SELECT * FROM TemporaryAccess WHERE UserID = 3"))["ExpiryDateTime"]);
            Assert.Equal("true", m_rig.Post("revokeTemporaryAccess", "3"));
            Assert.Empty(Query("SELECT * FROM TemporaryAccess WHERE UserID = 3"));
        }

        [Fact]
        public void EventRecordIsAddedAndPushedToWebSocketClientsForMonitoredAcus()
        {
            List<JObject> received = new List<JObject>();
            using (WebSocketSharp.WebSocket ws = new WebSocketSharp.WebSocket("ws://127.0.0.1:" + m_rig.WebPort + "/events"))
            {
                ws.SetCredentials("admin", "secret", true);
                ws.OnMessage += (s, e) => { lock (received) received.Add(JObject.Parse(e.Data)); };
                ws.Connect();
                Assert.Equal(WebSocketSharp.WebSocketState.Open, ws.ReadyState);
                Assert.True(Rig.WaitFor(() => Rig.Logged("Adding session")));
                Assert.Equal("true", m_rig.Post("addEventRecord", "{\"eventType\":47,\"eventSubType\":0,\"address\":1002,\"subAddress\":1,\"userId\":\"2\",\"cardNo\":0,\"eventDetail\":\"other\",\"linkedEventId\":0,\"ioBoardId\":0,\"inputId\":0,\"outputId\":0}"));
                Assert.Equal("true", m_rig.Post("addEventRecord", "{\"eventType\":20,\"eventSubType\":0,\"address\":1001,\"subAddress\":1,\"userId\":\"2\",\"cardNo\":0,\"eventDetail\":\"test\",\"linkedEventId\":0,\"ioBoardId\":0,\"inputId\":0,\"outputId\":0}"));
                Assert.True(Rig.WaitFor(() => { lock (received) return received.Count > 0; }), "no event pushed");
                Thread.Sleep(2000);
            }
            JObject ev = received[0];
            Assert.Equal(20, (int)ev["eventType"]);
            Assert.Equal(1001, (int)ev["address"]);
            Assert.DoesNotContain(received, e => (int)e["address"] == 1002);
        }

        [Fact]
        public void StaticFilesComeFromTheZip()
        {
            HttpResponseMessage index = m_rig.Call("", null);
            Assert.Equal(HttpStatusCode.OK, index.StatusCode);
            Assert.Equal("<html>Net2 JSON REST</html>", Rig.Text(index));
            Assert.Equal("body{}", Rig.Text(m_rig.Call("css/app.css", null)));
            Assert.Equal(HttpStatusCode.NotFound, m_rig.Call("missing.html", null).StatusCode);
        }

        [Fact]
        public void EveryCallNeedsAKnownUserAndPassword()
        {
            Assert.Equal(HttpStatusCode.Unauthorized, m_rig.Call("getVersion", "", null).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, m_rig.Call("getVersion", "", "admin", "wrong").StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, m_rig.Call("", null, "nobody", "secret").StatusCode);
            Assert.Equal(HttpStatusCode.OK, m_rig.Call("getVersion", "", "bob", "pw2").StatusCode);
        }

        [Fact]
        public void BlockedAndUnknownCallsGet404()
        {
            HttpResponseMessage blocked = m_rig.Call("purgeUser", "3");
            Assert.Equal(HttpStatusCode.NotFound, blocked.StatusCode);
            Assert.Equal(404, (int)JObject.Parse(Rig.Text(blocked))["code"]);
            Assert.Equal("true", m_rig.Post("userExists", "3"));
            Assert.True(Rig.Logged("Blocked call: /purgeUser"));
            Assert.Equal(HttpStatusCode.NotFound, m_rig.Call("noSuchCall", "1").StatusCode);
        }

        [Fact]
        public void BadBodiesGetTheirError()
        {
            HttpResponseMessage bad = m_rig.Call("addCard", "{oops");
            Assert.Equal(HttpStatusCode.BadRequest, bad.StatusCode);
            JObject error = JObject.Parse(Rig.Text(bad));
            Assert.Equal(400, (int)error["code"]);
            Assert.Equal("Invalid JSON data for the 'addCard' request", (string)error["message"]);
            Assert.Equal(HttpStatusCode.BadRequest, m_rig.Call("addDepartment", "\"  \"").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, m_rig.Call("addAccessLevel", "{\"accessLevelName\":\"X\"}").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, m_rig.Call("addTimezone", "{\"timezoneName\":\"X\"}").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, m_rig.Call("queryDb", "\"SELECT * FROM NoSuchTable\"").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, m_rig.Call("getUsers", "\"NoSuchColumn = 1\"").StatusCode);
        }

        [Fact]
        public void EmailIsRefusedWhileMailIsNotEnabled()
        {
            Assert.Equal("false", m_rig.Post("sendEmail", "{\"subject\":\"Hi\",\"msgText\":\"x\",\"recipient\":\"a@example.org\"}"));
            Assert.True(Rig.Logged("Sending e-mail is not enabled"));
        }

        [Fact]
        public void ServerScriptRunsBesideTheService()
        {
            Assert.True(Rig.WaitFor(() => System.IO.File.Exists(m_rig.ScriptOutput)));
            Assert.Equal("hello", System.IO.File.ReadAllText(m_rig.ScriptOutput).Trim());
        }

        [Fact]
        public void ServiceRefusesToStartUntilTheManagerSavedAValidConfiguration()
        {
            m_rig.Settings.MgrConfigValid = false;
            try
            {
                Exception ex = Assert.ThrowsAny<Exception>(() => new ServiceLogic().Start());
                Assert.Equal("Application is not yet configured!", ex.Message);
            }
            finally
            {
                m_rig.Settings.MgrConfigValid = true;
            }
        }
    }
}
