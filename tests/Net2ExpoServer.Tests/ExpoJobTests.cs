using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Visitors;
using Newtonsoft.Json.Linq;
using Net2Suite.Tests;
using Xunit;

namespace Net2ExpoServer.Tests
{
    public class ExpoJobTests : IClassFixture<ExpoRun>
    {
        private readonly ExpoRun m_run;
        private readonly string m_today = DateTime.Today.ToString("yyyy-MM-dd");

        public ExpoJobTests(ExpoRun run)
        {
            m_run = run;
        }

        [Fact]
        public void ManagerSavesWhatTheServiceReads()
        {
            VisitorSettings s = new VisitorSettings();
            Assert.True(s.R());
            Assert.Equal(m_run.Stand.ClientPort, s.GetClientPort());
            Assert.Equal(ExpoRun.Secret, s.GetClientSecret());
            Assert.Equal("Expo visitors", s.GetVisitorDepartment());
            Assert.Equal(1, s.GetVisitorAccessLevelId());
            Assert.Equal(new[] { 1, 2 }, s.GetVisitorAccessLevelIds());
            Assert.Equal("Short visit=30", string.Join(",", s.GetValidityDurations().Select(d => d.Name + "=" + d.Id)));
            Assert.Equal(60, s.GetValidityDuration());
            Assert.True(s.GetLimitedAccessEnabled()); // one-time access
            Assert.False(s.GetCodeUsePin());
            Assert.True(s.GetEmailingAllowed()); // e-mailing
            Assert.Equal("expo@example.org", s.J());
            Assert.Equal("Your visitor code", s.GetEmailingSubject());
            Assert.True(s.GetPrintingAllowed());
            Assert.Equal("PDF", s.GetPrinterName());
            Assert.Equal(2, s.GetLimitedAccessCheckInterval()); // check interval
            // on this machine there is no Windows firewall nor netsh: saving says so (firewall rule, URL ACL)
            Assert.Equal(2, m_run.SaveDialogs.Count);
            Assert.True(Stand.Logged("Configuring firewall failed") && Stand.Logged("Setting ACL failed"));
        }

        [Fact]
        public void AliveAnswersOk()
        {
            int status;
            Assert.Equal("OK", m_run.Call("/alive", "", out status));
            Assert.Equal(200, status);
        }

        [Fact]
        public void WrongSecretGets401()
        {
            int status;
            m_run.Call("/alive", "", out status, "wrong");
            Assert.Equal(401, status);
        }

        // the selectable access levels and durations are extended-licence features: without a licence the lists stay empty
        [Fact]
        public void InitializeReturnsNoChoicesAtTheFreeLevel()
        {
            int status;
            JObject init = JObject.Parse(m_run.Call("/initialize", "1.2.3", out status));
            Assert.Equal(200, status);
            Assert.Empty(init["AccessLevels"]);
            Assert.Empty(init["ValidityDurations"]);
            Assert.False((bool)init["PeriodSelection"]);
        }

        [Fact]
        public void ClipboardCreatesVisitorAndReturnsCodeImage()
        {
            int status;
            string answer = m_run.Call("/clipboard", "{\"StartDate\":\"" + m_today + "\",\"EndDate\":\"" + m_today + "\",\"AccessLevelId\":2}", out status);
            Assert.Equal(200, status);
            Assert.StartsWith("QR:", answer);
            byte[] png = Convert.FromBase64String(answer.Substring(3));
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
            DataRow visitor = m_run.NewestVisitor();
            Assert.Equal("1", visitor["AccessLevelID"].ToString()); // level 2 asked for, but only the basic level at the free level
            Assert.Equal("60", visitor["Fax"].ToString());
        }

        [Fact]
        public void EmailCreatesVisitorAndMailsTheQrCode()
        {
            int status;
            Assert.Equal("OK", m_run.Call("/email", "{\"StartDate\":\"" + m_today + "\",\"EndDate\":\"" + m_today + "\",\"RecipientEmail\":\"guest@example.org\"}", out status));
            string mail = m_run.Stand.Mails().Single(m => m.Contains("To: guest@example.org"));
            DataRow visitor = m_run.NewestVisitor();
            Assert.Equal("guest@example.org", visitor["Field9_50"].ToString());
            Assert.Contains("Subject: Your visitor code", mail);
            Assert.Contains("image/png", mail);
            DateTime created = DateTime.ParseExact(visitor["Surname"].ToString(), "[yyyy-MM-dd HH:mm]", CultureInfo.InvariantCulture);
            Assert.Contains("until " + created.AddMinutes(60).ToString("yyyy-MM-dd") + " ", mail); // one-day code: its 60 minutes from its creation
        }

        [Fact]
        public void PrintCreatesVisitorAndPrintsTicketOnCupsPdf()
        {
            string[] before = Directory.Exists(Stand.PdfFolder) ? Directory.GetFiles(Stand.PdfFolder, "*.pdf") : new string[0];
            int status;
            Assert.Equal("OK", m_run.Call("/print", "{\"StartDate\":\"" + m_today + "\",\"EndDate\":\"" + m_today + "\"}", out status));
            Assert.True(Stand.WaitFor(() => Directory.Exists(Stand.PdfFolder) && Directory.GetFiles(Stand.PdfFolder, "*.pdf").Length > before.Length), "no PDF from cups-pdf");
            foreach (string pdf in Directory.GetFiles(Stand.PdfFolder, "*.pdf").Except(before))
            {
                File.Delete(pdf);
            }
        }

        [Fact]
        public void BadBodiesAndRoutesGetTheirStatus()
        {
            int status;
            Assert.Equal("Invalid JSON data or attribute value(s) (code 500)", m_run.Call("/email", "{bad", out status));
            Assert.Equal(500, status);
            m_run.Call("/nowhere", "", out status);
            Assert.Equal(404, status);
            m_run.Stand.Call("GET", "/alive", "11111111222233334444555555555555", null, out status);
            Assert.Equal(404, status);
            string tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
            Assert.Equal("Email request for date too far in the future (code 403)", m_run.Call("/email", "{\"StartDate\":\"" + tomorrow + "\",\"EndDate\":\"" + tomorrow + "\",\"RecipientEmail\":\"a@example.org\"}", out status));
            Assert.Equal(403, status);
            Assert.Equal("Clipboard request for a period that is too long (code 403)", m_run.Call("/clipboard", "{\"StartDate\":\"" + m_today + "\",\"EndDate\":\"" + DateTime.Today.AddDays(8).ToString("yyyy-MM-dd") + "\"}", out status));
        }

        [Fact]
        public void CleanupRevokesAgedOutVisitorAndPurgesExpiredOne()
        {
            Assert.True(Stand.WaitFor(() => m_run.User(m_run.AgedOutId)["AccessLevelID"].ToString() == "0"), "aged-out visitor keeps access");
            Assert.True(Stand.Logged("Disable further access of user #" + m_run.AgedOutId));
            Assert.NotNull(m_run.User(m_run.ExpiredId));
            // the hourly cleanup timer fires
            typeof(AccessCodeService).GetMethod("OnFlushTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_run.Logic, new object[] { null });
            Assert.True(Stand.WaitFor(() => m_run.User(m_run.ExpiredId) == null), "expired visitor not purged");
            Assert.NotNull(m_run.User(m_run.AgedOutId));
        }

        // one-time access: the check runs every interval (2 s), so each visitor whose code is used after the start, while
        // earlier checks have run, loses the access level within two intervals; a visitor who hasn't used the code keeps it
        [Fact]
        public void OneTimeAccessIsTakenAtEachCheckAfterTheCodeIsUsed()
        {
            Assert.True(Stand.WaitFor(() => Stand.Logged("Disable further access of user #" + m_run.AgedOutId)), "the check never ran");
            int unused = m_run.AddVisitor();
            for (int round = 0; round < 2; round++)
            {
                int visitor = m_run.AddVisitor();
                Assert.True(m_run.Net2.AddEventRecord(20, 0, 1001, 1, visitor.ToString(), 0, "", 0, 0, 0, 0)); // access permitted at the front door
                Assert.True(Stand.WaitFor(() => m_run.User(visitor)["AccessLevelID"].ToString() == "0", 10), "visitor " + round + " keeps access after using the code");
                Assert.True(Stand.Logged("Disable further access of user #" + visitor + " because of one time access"));
            }
            Assert.Equal("1", m_run.User(unused)["AccessLevelID"].ToString());
        }

        // rules the jobs rest on

        [Fact]
        public void ValidityDurationAppliesToCodesForTodayOnly()
        {
            int status;
            m_run.Call("/clipboard", "{\"StartDate\":\"" + m_today + "\",\"EndDate\":\"" + m_today + "\"}", out status);
            Assert.Equal("60", m_run.NewestVisitor()["Fax"].ToString());
            string day = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd");
            m_run.Call("/clipboard", "{\"StartDate\":\"" + day + "\",\"EndDate\":\"" + day + "\"}", out status);
            Assert.Equal(200, status);
            Assert.Equal("-1", m_run.NewestVisitor()["Fax"].ToString());
        }

        [Fact]
        public void CardCodesAvoidNumbersInUse()
        {
            VisitorService visitors = new VisitorService(m_run.Net2);
            Assert.Equal(10000004, visitors.GenerateRandomInRange(10000002, 10000004)); // 10000002 and 10000003 are cards of users
            Exception e = Assert.ThrowsAny<Exception>(() => visitors.GenerateRandomInRange(10000002, 10000003));
            Assert.Equal("Failed to find free card nr within 500 attempts", e.Message);
        }

        [Fact]
        public void PinCodesHaveTheNet2PinLength()
        {
            Assert.Matches("^[0-9]{4}$", new VisitorService(m_run.Net2).GenerateUniqueCode());
        }

        [Fact]
        public void OnlyOneHttpsServerPerProcess()
        {
            Exception e = Assert.ThrowsAny<Exception>(() => new WebApiServer(TestRig.FreePort(), "x"));
            Assert.Equal("MyHttpServer should be instantiated only once!!", e.Message);
        }
    }
}
