using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Net2Reporter.DAOs;
using Net2Reporter.Host;
using Net2Reporter.Logic;
using Newtonsoft.Json;
using Xunit;

namespace Net2Reporter.Tests
{
    // Net2Reporter started as its Main starts it (ReportLogic on the service base) against the Net2 server stand-in,
    // left running until the Worker's first 30 s tick has run the due queries
    public sealed class ReporterRun : IDisposable
    {
        public readonly Stand Stand = new Stand();
        public readonly string Output, StatePath;
        public readonly DateTime DoneRun = DateTime.Today.AddMinutes(1);
        private readonly ReportLogic m_logic;

        public ReporterRun()
        {
            Stand.StartNet2();
            Stand.StartSmtp();
            Output = Path.Combine(Stand.Folder, "out");
            StatePath = Path.Combine(Stand.Folder, "state.json");
            string queries = Path.Combine(Stand.Folder, "queries.json");
            Schedule daily = new Schedule { Type = ScheduleType.Daily, Time = TimeSpan.Zero };
            File.WriteAllText(queries, JsonConvert.SerializeObject(new List<QueryDefinition>
            {
                new QueryDefinition { Id = "bad", Enabled = true, QueryText = "DELETE FROM UsersEx", Schedule = daily, Output = new OutputDefinition { Path = Output } },
                new QueryDefinition { Id = "further", Enabled = true, QueryText = "SELECT UserID FROM UsersEx; DELETE FROM UsersEx", Schedule = daily, Output = new OutputDefinition { Path = Output } },
                new QueryDefinition { Id = "done", Enabled = true, QueryText = "SELECT UserID FROM UsersEx", Schedule = daily, Output = new OutputDefinition { Path = Output } },
                new QueryDefinition { Id = "daily", Enabled = true, Period = Period.Yesterday, Schedule = daily, Output = new OutputDefinition { Path = Output },
                    QueryText = "SELECT UserID, FirstName, Surname, {BeginDate} AS PeriodBegin FROM UsersEx -- users\r\nWHERE UserID > 1 AND LastUpdated < {EndDate} ORDER BY UserID",
                    MailResult = true, Contacts = "boss@example.org" },
            }));
            // "done" already ran today in an earlier run of the service
            new QueryStateManager(StatePath).SetLastRun("done", DoneRun);
            Stand.Set("query_config_path", queries);
            Stand.Set("query_runtime_state_path", StatePath);

            m_logic = new ReportLogic();
            m_logic.Start();
            for (int i = 0; i < 90 && !(Stand.Logged("Query export created") && Directory.Exists(Path.Combine(Stand.Mailbox, "new")) && Directory.GetFiles(Path.Combine(Stand.Mailbox, "new")).Any()); i++)
            {
                Thread.Sleep(500);
            }
        }

        public void Dispose()
        {
            m_logic.Stop();
            Stand.Dispose();
        }
    }

    public class ReporterJobTests : IClassFixture<ReporterRun>
    {
        private readonly ReporterRun m_run;

        public ReporterJobTests(ReporterRun run)
        {
            m_run = run;
        }

        [Fact]
        public void StartUpTestQueryRunsOnNet2()
        {
            Assert.True(Stand.Logged("Test query succeeded"));
        }

        [Fact]
        public void DueQueryIsWrittenToCsvWithItsPeriodFilledIn()
        {
            string csv = Directory.GetFiles(m_run.Output, "daily_*.csv").Single();
            string begin = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
            Assert.Equal(new[] { "UserID,FirstName,Surname,PeriodBegin", "2,Alice,Archer," + begin, "3,Bob,Baker," + begin }, File.ReadAllLines(csv));
        }

        [Fact]
        public void DueQueryIsMailedWithTheCsv()
        {
            string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(m_run.Stand.Mailbox, "new")).Single());
            Assert.Contains("Subject: Net2Reporter - Report: daily", mail);
            Assert.Contains("boss@example.org", mail);
            Assert.Contains(Path.GetFileName(Directory.GetFiles(m_run.Output, "daily_*.csv").Single()), mail);
        }

        [Fact]
        public void LastRunIsKeptAcrossRestarts()
        {
            Dictionary<string, DateTime?> state = JsonConvert.DeserializeObject<Dictionary<string, DateTime?>>(File.ReadAllText(m_run.StatePath));
            Assert.Equal(DateTime.Today, state["daily"].Value.Date);
            Assert.Equal(m_run.DoneRun, state["done"]);
            Assert.Empty(Directory.GetFiles(m_run.Output, "done_*.csv"));
        }

        [Fact]
        public void NonSelectQueryIsRefused()
        {
            Assert.True(Stand.Logged("Query bad failed - Query must start with SELECT"));
            Assert.Empty(Directory.GetFiles(m_run.Output, "bad_*.csv"));
            Assert.True(Stand.Logged("Query further failed - Query must be a plain SELECT query"));
            Assert.Empty(Directory.GetFiles(m_run.Output, "further_*.csv"));
            // the users are still there for the query that ran after it
            Assert.Equal(3, File.ReadAllLines(Directory.GetFiles(m_run.Output, "daily_*.csv").Single()).Length);
        }

        [Fact]
        public void TestQueryWritingToATableIsRefused()
        {
            m_run.Stand.Set("testQuery", "SELECT * INTO Copy FROM UsersEx");
            ReportLogic logic = new ReportLogic();
            try
            {
                logic.Start();
                Assert.True(Stand.Logged("The test query must be a plain SELECT query"));
            }
            finally
            {
                logic.Stop();
                m_run.Stand.Set("testQuery", "SELECT top(1) * FROM UsersEx;");
            }
        }
    }
}
