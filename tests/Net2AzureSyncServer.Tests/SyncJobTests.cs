using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Net2AzureSyncServer.Tests
{
    // Two sync runs over the seed directory (disabled users barred, users no longer in a group deleted); between
    // them Dave's card and department change, Erin is enabled, Carol leaves her group and Dave gets a photo.
    public sealed class TwoRuns : IDisposable
    {
        public readonly AzureRig Rig = new AzureRig("DisabledUserMode", "1");
        public readonly Dictionary<string, Dictionary<string, string>> First, Second;
        public readonly List<string> CarolTokens, DaveTokens;
        public readonly bool CarolImage, DaveImage;

        public TwoRuns()
        {
            Rig.Run();
            First = Rig.SyncedUsers();
            CarolTokens = Rig.Tokens(First["u-carol"]["UserID"]);
            CarolImage = Rig.HasImage(First["u-carol"]["UserID"]);
            Rig.Graph.Change(dir =>
            {
                JObject dave = GraphStub.User(dir, "u-dave");
                dave["employeeId"] = "20000009";
                dave["department"] = "Support2";
                dave["photo"] = GraphStub.User(dir, "u-carol")["photo"];
                GraphStub.User(dir, "u-erin")["accountEnabled"] = true;
                GraphStub.Members(dir, "g-working-hours").Remove(GraphStub.Members(dir, "g-working-hours")[0]);
            });
            Rig.Run();
            Second = Rig.SyncedUsers();
            DaveTokens = Rig.Tokens(Second["u-dave"]["UserID"]);
            DaveImage = Rig.HasImage(Second["u-dave"]["UserID"]);
        }

        public void Dispose()
        {
            Rig.Dispose();
        }
    }

    public class SyncJobTests : IClassFixture<TwoRuns>
    {
        private readonly TwoRuns m_runs;

        public SyncJobTests(TwoRuns runs)
        {
            m_runs = runs;
        }

        [Fact]
        public void MembersOfGroupsNamedLikeAccessLevelsBecomeNet2Users()
        {
            Assert.Equal(new[] { "u-carol", "u-dave", "u-erin" }, new SortedSet<string>(m_runs.First.Keys));
            Assert.Equal("1", m_runs.First["u-dave"]["AccessLevelID"]);
            Assert.Equal("2", m_runs.First["u-carol"]["AccessLevelID"]);
        }

        [Fact]
        public void NewUserGetsCardPlatePinDepartmentValidityAndMappedFields()
        {
            Dictionary<string, string> carol = m_runs.First["u-carol"];
            Assert.Equal(new[] { "20000001", "CD34EFG" }, m_runs.CarolTokens);
            Assert.Equal("4321", carol["PIN"]);
            Assert.Equal("Sales", carol["DepartmentName"]);
            Assert.StartsWith("2024-03-01", carol["ActivateDate"]);
            Assert.Equal("Carol", carol["FirstName"]);
            Assert.Equal("carol@contoso.example", carol["Field9_50"]);
        }

        [Fact]
        public void DisabledAzureUserIsAddedBarred()
        {
            Assert.Equal("0", m_runs.First["u-erin"]["AccessLevelID"]);
            Assert.Equal("Disabled users", m_runs.First["u-erin"]["DepartmentName"]);
        }

        [Fact]
        public void PhotoIsCopiedAndItsHashKeptWithTheMarker()
        {
            Assert.True(m_runs.CarolImage);
            Assert.StartsWith("AzureSync;", m_runs.First["u-carol"]["Field12_50"]);
            Assert.Equal("AzureSync", m_runs.First["u-erin"]["Field12_50"]);
            Assert.True(m_runs.DaveImage);
        }

        [Fact]
        public void ChangedUserIsUpdated()
        {
            Assert.Equal(new[] { "20000009" }, m_runs.DaveTokens);
            Assert.Equal("Support2", m_runs.Second["u-dave"]["DepartmentName"]);
            Assert.Equal(m_runs.First["u-dave"]["UserID"], m_runs.Second["u-dave"]["UserID"]);
        }

        [Fact]
        public void EnabledAgainUserGetsItsAccessLevelAndDepartmentBack()
        {
            Assert.Equal("2", m_runs.Second["u-erin"]["AccessLevelID"]);
            Assert.Equal("Sales", m_runs.Second["u-erin"]["DepartmentName"]);
        }

        [Fact]
        public void UserNoLongerInASyncedGroupIsDeleted()
        {
            Assert.False(m_runs.Second.ContainsKey("u-carol"));
            Assert.Empty(m_runs.Rig.Tokens(m_runs.First["u-carol"]["UserID"]));
        }
    }

    public class SyncOptionTests
    {
        [Fact]
        public void NestedGroupsDisabledUsersDeletedAndRemovedUsersBarred()
        {
            using (AzureRig rig = new AzureRig("NestedGroups", "true", "DisabledUserMode", "0", "RemovedUserMode", "1", "RemovedUserRemoveCards", "true"))
            {
                rig.Run();
                Dictionary<string, Dictionary<string, string>> first = rig.SyncedUsers();
                rig.Graph.Change(dir => GraphStub.Members(dir, "g-working-hours").Remove(GraphStub.Members(dir, "g-working-hours")[0]));
                rig.Run();
                Dictionary<string, string> carol = rig.SyncedUsers()["u-carol"];

                Assert.Equal("2", first["u-gina"]["AccessLevelID"]);
                Assert.False(first.ContainsKey("u-erin"));
                Assert.Equal("0", carol["AccessLevelID"]);
                Assert.Equal("Removed users", carol["DepartmentName"]);
                Assert.Equal(new[] { "CD34EFG" }, rig.Tokens(carol["UserID"]));   // the cards go, the plate stays
            }
        }

        [Fact]
        public void UserInTwoSyncedGroupsNeedsTheLicenceForMergedAccessLevels()
        {
            using (AzureRig rig = new AzureRig())
            {
                rig.Graph.Change(dir => GraphStub.Members(dir, "g-working-hours").Add("u-dave"));
                rig.Run();

                Assert.True(AzureRig.Count("'u-dave' is in several synced groups: this needs the licence for merged access levels") > 0);
                Assert.Empty(rig.SyncedUsers());
            }
        }
    }
}
