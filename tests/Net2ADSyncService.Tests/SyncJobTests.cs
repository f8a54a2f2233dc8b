using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AdSync;
using Xunit;

namespace Net2ADSyncService.Tests
{
    // Each job of the AD sync service through AdSyncService started as its Main starts it (one sync run per start),
    // against a seeded slapd (stubs/ldap) and the Net2 server stand-in, at the licence level without a licence file.
    public class SyncJobTests : IDisposable
    {
        private readonly AdSyncRig rig = new AdSyncRig();

        [Fact]
        public void SyncRun_CreatesTheUsersOfMappedGroups_WithAccessLevelDepartmentCardsPinPlateAndValidity()
        {
            rig.SyncRun();
            Dictionary<string, string> alice = rig.User("Smith"), carol = rig.User("White");
            Assert.Equal("Working hours", alice["AccessLevelName"]);
            Assert.Equal("Sales", alice["DepartmentName"]);
            Assert.Equal("asmith", alice["Field12_50"]);
            Assert.Equal("AD_SYNCED", alice["Field14_50"]);
            Assert.StartsWith("2024-01-02", alice["ActivateDate"]);
            Assert.Equal(new[] { "10000101", "XY12 ABC" }, rig.Tokens("Smith"));
            Assert.Equal("All hours, all doors", carol["AccessLevelName"]);
            Assert.Equal("All hours, all doors", carol["DepartmentName"]);
            Assert.Equal("5678", carol["PIN"]);
            Assert.StartsWith("2030-12-31", carol["ExpiryDate"]);
            Assert.Equal(new[] { "10000103" }, rig.Tokens("White"));
            Assert.Null(rig.User("Black"));   // only in a group without a Net2 access level
        }

        [Fact]
        public void PinUsedByAnotherNet2User_IsNotSet()
        {
            List<string> log = rig.SyncRun();
            Assert.Contains(log, l => l.Contains("The PIN of new user 'Alice' 'Smith'") && l.Contains("used by another Net2 user"));
            Assert.True(string.IsNullOrEmpty(rig.User("Smith")["PIN"]));
        }

        [Fact]
        public void ChangedAdUser_IsUpdated()
        {
            rig.SyncRun();
            rig.Ldap.Ldap("ldapmodify", "dn: CN=Alice Smith,OU=People,DC=example,DC=local\nchangetype: modify\nreplace: sn\nsn: Smith-Jones\n-\nreplace: extensionAttribute1\nextensionAttribute1: 10000201\n-\nreplace: department\ndepartment: Support\n");
            List<string> log = rig.SyncRun();
            Dictionary<string, string> alice = rig.User("Smith-Jones");
            Assert.NotNull(alice);
            Assert.Equal("Support", alice["DepartmentName"]);
            Assert.Equal(new[] { "10000201", "XY12 ABC" }, rig.Tokens("Smith-Jones"));
            Assert.Null(rig.User("Smith"));
            Assert.Contains(log, l => l.StartsWith("Sync run:") && l.Contains("1 user updated"));
        }

        [Fact]
        public void UnchangedAdUsers_LeaveNet2AsItIs()
        {
            rig.SyncRun();
            List<string> log = rig.SyncRun();
            Assert.Contains("Sync run: no changes", log);
        }

        [Fact]
        public void DisabledAdUser_IsNotAdded_AndRemovedOnceSynced_ByDefault()
        {
            rig.SyncRun();
            Assert.Null(rig.User("Jones"));
            Enable("Bob Jones", true);
            rig.SyncRun();
            Assert.Equal("Working hours", rig.User("Jones")["AccessLevelName"]);
            Enable("Bob Jones", false);
            List<string> log = rig.SyncRun();
            Assert.Null(rig.User("Jones"));
            Assert.Contains(log, l => l.Contains("Disabled AD user 'Bob' 'Jones'") && l.Contains("removed"));
        }

        [Fact]
        public void DisabledAdUser_IsBarred_WhenSetSo()
        {
            new AdSyncSettings().WriteDisabledUserHandling(MergeStatus.Primary);
            rig.SyncRun();
            Dictionary<string, string> bob = rig.User("Jones");
            Assert.Equal("0", bob["AccessLevelID"]);
            Assert.Equal("Barred_AD_Users", bob["DepartmentName"]);
        }

        [Fact]
        public void DisabledAdUser_StaysActive_WhenIgnored()
        {
            new AdSyncSettings().WriteDisabledUserHandling(MergeStatus.Secondary);
            rig.SyncRun();
            Assert.Equal("Working hours", rig.User("Jones")["AccessLevelName"]);
        }

        [Fact]
        public void UserGoneFromAd_IsRemoved_ByDefault()
        {
            rig.SyncRun();
            rig.Ldap.Ldap("ldapdelete", "CN=Carol White,OU=People,DC=example,DC=local\n");
            List<string> log = rig.SyncRun();
            Assert.Null(rig.User("White"));
            Assert.Contains(log, l => l.Contains("'Carol' 'White'") && l.Contains("no longer in AD: removed"));
        }

        [Fact]
        public void UserGoneFromAd_IsBarred_WhenSetSo()
        {
            new AdSyncSettings().WriteNotPresentUserHandling(Visibility.Shown);
            rig.SyncRun();
            rig.Ldap.Ldap("ldapdelete", "CN=Carol White,OU=People,DC=example,DC=local\n");
            rig.SyncRun();
            Dictionary<string, string> carol = rig.User("White");
            Assert.Equal("0", carol["AccessLevelID"]);
            Assert.Equal("Barred_AD_Users", carol["DepartmentName"]);
        }

        [Fact]
        public void CardStringThatDoesNotParse_IsReported_NotSynced()
        {
            List<string> log = rig.SyncRun();
            Assert.Contains(log, l => l.Contains("The access means of Dan Green cannot be parsed (card '12AB'") && l.Contains("Card nr is invalid."));
            Assert.NotNull(rig.User("Green"));
            Assert.Empty(rig.Tokens("Green"));
        }

        [Fact]
        public void CardsWrittenBackToAd_WhenCardsAreSyncedToAd()
        {
            rig.SyncRun();
            int aliceId = int.Parse(rig.User("Smith")["UserID"]);
            Assert.True(rig.Net2.AddCard("10000999", 1, aliceId));
            rig.Set("syncCardsToAD", "True");
            rig.SyncRun();
            Assert.Equal("10000101;10000999", rig.Ldap.Attribute("asmith", "extensionAttribute1"));
        }

        [Fact]
        public void AccessLevelSyncedOnlyOnce_KeepsTheNet2AccessLevel()
        {
            rig.SyncRun();
            int aliceId = int.Parse(rig.User("Smith")["UserID"]);
            rig.Rows("UPDATE Users SET AccessLevelID = 1 WHERE UserID = " + aliceId);
            rig.SyncRun();
            Assert.Equal("Working hours", rig.User("Smith")["AccessLevelName"]);   // AD wins
            rig.Rows("UPDATE Users SET AccessLevelID = 1 WHERE UserID = " + aliceId);
            rig.Set("sync_al_once", "True");
            rig.SyncRun();
            Assert.Equal("All hours, all doors", rig.User("Smith")["AccessLevelName"]);
        }

        // Free level (no licence file): at most 100 AD users, 25 departments, one group per user
        [Fact]
        public void MoreThan100AdUsers_AreRefused_WithoutALicence()
        {
            rig.Ldap.Ldap("ldapmodify", string.Concat(Enumerable.Range(1, 100).Select(i =>
                "dn: CN=Temp " + i + ",OU=People,DC=example,DC=local\nobjectClass: user\ncn: Temp " + i + "\nsn: Temp" + i + "\nsAMAccountName: temp" + i + "\nuserAccountControl: 512\n\n"
                + "dn: CN=Working hours,OU=Groups,DC=example,DC=local\nchangetype: modify\nadd: member\nmember: CN=Temp " + i + ",OU=People,DC=example,DC=local\n\n")), "-a");
            List<string> log = rig.SyncRun();
            Assert.Contains(log, l => l.Contains("104 AD users found"));
            Assert.Contains("Licence limit reached (1 times)", log);
            Assert.Null(rig.User("Smith"));
        }

        [Fact]
        public void UserInTwoGroups_IsRefused_WithoutALicence()
        {
            rig.Ldap.Ldap("ldapmodify", "dn: CN=Visitors,OU=Groups,DC=example,DC=local\nchangetype: modify\nadd: member\nmember: CN=Alice Smith,OU=People,DC=example,DC=local\n\ndn: CN=All hours\\, all doors,OU=Groups,DC=example,DC=local\nchangetype: modify\nadd: member\nmember: CN=Alice Smith,OU=People,DC=example,DC=local\n");
            List<string> log = rig.SyncRun();
            Assert.Contains("Licence limit reached (1 times)", log);
            Assert.Null(rig.User("Smith"));
        }

        [Fact]
        public void MoreThan25Departments_StopTheStart_WithoutALicence()
        {
            for (int i = 0; i < 24; i++) Assert.True(rig.Net2.AddDepartment("Department " + i));
            Assert.ThrowsAny<Exception>(() => rig.SyncRun());
            Assert.Contains(AdSyncRig.Lines(), l => l.Contains("The number of Net2 departments (26) exceeds 25"));
        }

        private void Enable(string cn, bool enabled)
        {
            rig.Ldap.Ldap("ldapmodify", "dn: CN=" + cn + ",OU=People,DC=example,DC=local\nchangetype: modify\nreplace: userAccountControl\nuserAccountControl: " + (enabled ? 512 : 514) + "\n");
        }

        public void Dispose()
        {
            rig.Dispose();
        }
    }
}
