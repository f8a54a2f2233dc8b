using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AcuClient;
using App.Admin;
using CertificateTools;
using Net2Base.DAO;
using Net2MultiSyncServer.DAO;
using Net2MultiSyncServer.Logic;
using Net2Sync;
using Xunit;

namespace Net2MultiSyncServer.Tests
{
    public class CompareRuleTests
    {
        private static Net2UserInfoMultiSync User(bool syncAccessLevels, string accessLevel = "Working hours", string telephone = "555-0101")
        {
            return new Net2UserInfoMultiSync(7, false, syncAccessLevels)
            {
                FirstName = "Erin", Surname = "Evans", Telephone = telephone, AccessLevelName = accessLevel, DepartmentName = "Sales",
                ActivationDate = Net2UserInfo.SMALLEST_START_DATE, ExpiryDate = Net2UserInfo.NEVER_EXPIRES_DATE, Active = true
            };
        }

        [Fact]
        public void TextFieldsCompareWithoutCaseAndBlankEqualsEmpty()
        {
            Net2UserInfoMultiSync child = User(true);
            child.FirstName = "ERIN";
            child.Fax = "  ";
            Assert.True(User(true).Equals(child));
        }

        [Fact]
        public void AccessLevelCountsOnlyWhenAccessLevelsAreSynchronised()
        {
            Assert.False(User(true).Equals(User(true, "All hours, all doors")));
            Assert.True(User(false).Equals(User(false, "All hours, all doors")));
        }

        [Fact]
        public void DifferencesNameEachChangedField()
        {
            Translator.LoadTranslations(new List<TextItem> { new TextItem("Telephone", "Phone") });
            Assert.Equal(new[] { "'Phone' for user ''Erin' 'Evans' , UserId: 7' is changed from '555-0101' to '555-9999'." },
                User(true).GetDifferencesWithUpdatedUser(User(true, telephone: "555-9999")));
        }

        [Fact]
        public void TranslationsLoadedByTwoSyncsAtOnce()
        {
            List<TextItem> fields = Enumerable.Range(0, 2000).Select(i => new TextItem("Field" + i, "Name " + i)).ToList();
            Parallel.For(0, 100, i => Translator.LoadTranslations(fields));
            Assert.Equal("Name 1999", Translator.Translate("Field1999"));
        }
    }

    public class ScheduleRuleTests
    {
        [Fact]
        public void NextFixedTimeIsTheFirstStillToComeTodayElseTomorrowsFirst()
        {
            DateTime now = DateTime.Now;
            Time inAnHour = new Time(now.AddHours(1)), anHourAgo = new Time(now.AddHours(-1));
            if (inAnHour.Hour < anHourAgo.Hour)
            {
                return; // around midnight the two lie on different days
            }
            Assert.InRange(SyncTimeCalculator.GetSecondsToNextSynchronization(new List<Time> { anHourAgo, inAnHour }), 3595, 3600);
            Assert.InRange(SyncTimeCalculator.GetSecondsToNextSynchronization(new List<Time> { anHourAgo }), 23 * 3600 - 5, 23 * 3600);
        }

        [Fact]
        public void QueuedSyncEqualToAWaitingOneIsDropped()
        {
            BatchQueue<SyncEvent> queue = new BatchQueue<SyncEvent>(200, 0, false);
            queue.Enqueue(new SyncEvent("SynchronizeAllAsync", "full sync", () => Task.CompletedTask));
            queue.Enqueue(new SyncEvent("SynchronizeAllAsync", "full sync", () => Task.CompletedTask));
            queue.Enqueue(new SyncEvent("UpdateUserAsync Third", "4", () => Task.CompletedTask));
            Assert.Equal(2, queue.Count);
        }
    }

    // The service refuses to start its synchronisation unless it is connected to the master and configured
    public class GateTests : IDisposable
    {
        private readonly MultiSyncRig m_rig = new MultiSyncRig();

        [Fact]
        public void UnconfiguredServiceDoesNotSynchronise()
        {
            m_rig.Set(ConfigSourceBase.Configured, "False");
            m_rig.StartNet2(MultiSyncRig.Master);
            SyncService service = new SyncService();
            service.Start();
            Assert.False(service.Continue());
            Assert.True(MultiSyncRig.Logged("requirements not met"));
            Assert.False(MultiSyncRig.Logged("Get Master data"));
            service.Stop();
        }

        [Fact]
        public void ServiceWithoutItsMasterDoesNotSynchronise()
        {
            SyncService service = new SyncService();
            service.Start();
            Assert.False(service.Continue());
            Assert.True(MultiSyncRig.Logged("There is no connection to the Net2 server."));
            service.Stop();
        }

        public void Dispose()
        {
            m_rig.Dispose();
        }
    }
}
