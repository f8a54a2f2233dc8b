using System;
using System.Data;
using System.IO;
using System.Reflection;
using Net2Reporter.DAOs;
using Net2Reporter.Host;
using Net2Reporter.Logic;
using Net2Suite.Tests;
using Xunit;

namespace Net2Reporter.Tests
{
    public class ReporterRuleTests : IDisposable
    {
        private readonly Stand m_stand = new Stand();

        public void Dispose()
        {
            m_stand.Dispose();
        }

        private bool Due(QueryDefinition query, DateTime now)
        {
            Worker worker = new Worker(null, null, "", Path.Combine(m_stand.Folder, "state.json"), new ReportSettings());
            return (bool)typeof(Worker).GetMethod("ShouldRunNow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(worker, new object[] { query, now });
        }

        private static QueryDefinition Query(ScheduleType type, DayOfWeek? dayOfWeek = null, int? dayOfMonth = null)
        {
            return new QueryDefinition { Id = "q", Enabled = true, QueryText = "SELECT {BeginDate} AS b, {EndDate} AS e",
                Schedule = new Schedule { Type = type, Time = new TimeSpan(8, 0, 0), DayOfWeek = dayOfWeek, DayOfMonth = dayOfMonth } };
        }

        [Theory]
        [InlineData(ScheduleType.Daily, null, null, "2024-05-06 07:59", false)]
        [InlineData(ScheduleType.Daily, null, null, "2024-05-06 08:00", true)]
        [InlineData(ScheduleType.Weekly, DayOfWeek.Monday, null, "2024-05-06 09:00", true)]
        [InlineData(ScheduleType.Weekly, DayOfWeek.Tuesday, null, "2024-05-06 09:00", false)]
        [InlineData(ScheduleType.Weekly, null, null, "2024-05-06 09:00", false)]
        [InlineData(ScheduleType.Monthly, null, 6, "2024-05-06 09:00", true)]
        [InlineData(ScheduleType.Monthly, null, 7, "2024-05-06 09:00", false)]
        public void QueryIsDueOnItsScheduledDayFromItsTime(ScheduleType type, DayOfWeek? dayOfWeek, int? dayOfMonth, string now, bool due)
        {
            Assert.Equal(due, Due(Query(type, dayOfWeek, dayOfMonth), DateTime.Parse(now)));
        }

        [Fact]
        public void QueryRunsOncePerScheduledDay()
        {
            new QueryStateManager(Path.Combine(m_stand.Folder, "state.json")).SetLastRun("q", new DateTime(2024, 5, 6, 8, 0, 30));
            Assert.False(Due(Query(ScheduleType.Daily), new DateTime(2024, 5, 6, 23, 0, 0)));
            Assert.True(Due(Query(ScheduleType.Daily), new DateTime(2024, 5, 7, 8, 0, 0)));
        }

        [Fact]
        public void DisabledQueryIsNeverDue()
        {
            QueryDefinition query = Query(ScheduleType.Daily);
            query.Enabled = false;
            Assert.False(Due(query, new DateTime(2024, 5, 6, 9, 0, 0)));
        }

        private static string Fill(QueryDefinition query)
        {
            return (string)typeof(QueryExecutor).GetMethod("FillPlaceholders", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new QueryExecutor(null), new object[] { query });
        }

        private static string Sql(DateTime begin, DateTime end)
        {
            return string.Format("SELECT '{0:yyyy-MM-dd HH:mm:ss}' AS b, '{1:yyyy-MM-dd HH:mm:ss}' AS e", begin, end);
        }

        [Fact]
        public void PeriodsFillBeginAndEndDate()
        {
            DateTime today = DateTime.Today;
            DateTime monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            DateTime month = new DateTime(today.Year, today.Month, 1);
            QueryDefinition query = Query(ScheduleType.Daily);

            query.Period = Period.Yesterday;
            Assert.Equal(Sql(today.AddDays(-1), today.AddSeconds(-1)), Fill(query));
            query.Period = Period.LastWeek;
            Assert.Equal(Sql(monday.AddDays(-7), monday.AddSeconds(-1)), Fill(query));
            query.Period = Period.LastMonth;
            Assert.Equal(Sql(month.AddMonths(-1), month.AddSeconds(-1)), Fill(query));
        }

        [Fact]
        public void MatchingSchedulePeriodCoversTheLastScheduleInterval()
        {
            QueryDefinition query = Query(ScheduleType.Weekly, DayOfWeek.Monday);
            query.Period = Period.MatchingSchedule;
            string[] parts = Fill(query).Split('\'');
            Assert.Equal(TimeSpan.FromDays(7), DateTime.Parse(parts[3]) - DateTime.Parse(parts[1]));
        }

        [Fact]
        public void PlaceholdersStayWithoutPeriod()
        {
            Assert.Equal("SELECT {BeginDate} AS b, {EndDate} AS e", Fill(Query(ScheduleType.Daily)));
        }

        [Fact]
        public void CsvQuotesSeparatorsQuotesAndLineBreaks()
        {
            DataTable table = new DataTable();
            table.Columns.Add("a,b");
            table.Columns.Add("plain");
            table.Columns.Add("multi");
            table.Rows.Add("say \"hi\"", null, "line1\nline2");
            DataSet data = new DataSet();
            data.Tables.Add(table);
            string path = Path.Combine(m_stand.Folder, "t.csv");
            Directory.CreateDirectory(m_stand.Folder);

            CsvExporter.WriteCsv(data, path);

            Assert.Equal("\"a,b\",plain,multi" + Environment.NewLine + "\"say \"\"hi\"\"\",,\"line1\nline2\"" + Environment.NewLine, File.ReadAllText(path));
        }

        [Theory]
        [InlineData("DELETE FROM UsersEx")]
        [InlineData("/* SELECT */ UPDATE UsersEx SET Active = 0")]
        [InlineData("-- SELECT\r\nDROP TABLE Users")]
        public void OnlySelectQueriesAreExecuted(string sql)
        {
            Exception ex = Assert.Throws<Exception>(() => new QueryExecutor(null).Execute(new QueryDefinition { Id = "x", QueryText = sql }));
            Assert.Equal("Query must start with SELECT", ex.Message);
        }

        [Fact]
        public void ServiceRefusesToStartWhenNotConfigured()
        {
            m_stand.Set("Configured", "false");
            ReportLogic logic = new ReportLogic();
            Exception ex = Assert.Throws<Exception>(() => logic.Start());
            logic.Stop();
            Assert.Equal("Application is not yet configured!", ex.Message);
        }

        [Fact]
        public void ServiceRefusesToStartWithoutNet2()
        {
            m_stand.Set("Net2Port", TestRig.FreePort().ToString());
            ReportLogic logic = new ReportLogic();
            Exception ex = Assert.Throws<Exception>(() => logic.Start());
            logic.Stop();
            Assert.Equal("Could not connect to the Net2 server!", ex.Message);
        }
    }
}
