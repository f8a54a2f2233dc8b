using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using AcuClient;
using CertificateTools;
using Net2Suite.Tests;
using Xunit;

namespace Net2Base.Tests
{
    public class AcuManagerTests : IClassFixture<Net2ServerStub>, IDisposable
    {
        private readonly Net2ServerStub m_server;
        private readonly AcuManager m_net2 = new AcuManager();

        public AcuManagerTests(Net2ServerStub server)
        {
            m_server = server;
            m_net2.Configure("System engineer", "net2", "127.0.0.1", server.Port, false);
        }

        public void Dispose()
        {
            m_net2.Dispose();
        }

        private DataTable Query(string sql)
        {
            return m_net2.QueryDb<Dictionary<string, string>>(sql).Tables[0];
        }

        [Fact]
        public void SignsInAndReadsServerVersion()
        {
            Assert.True(m_net2.IsConnected);
            Assert.Equal("7.1.17000.0", m_net2.GetName());
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            AcuManager net2 = new AcuManager();
            Assert.Throws<ConfigurationException>(() => net2.Configure("System engineer", "wrong", "127.0.0.1", m_server.Port, false));
        }

        [Fact]
        public void AddsUserWithCardAndPurgesIt()
        {
            int userId = m_net2.AddNewUser(2, 1, false, false, "Dora", null, "Dean", "", "", "", DateTime.Today, true, "", new DateTime(2031, 1, 1));
            Assert.True(userId > 0);
            Assert.True(m_net2.AddCard("23456789", 1, userId));
            DataTable user = Query("select UserName, DepartmentName, AccessLevelName from UsersEx where UserID=" + userId);
            Assert.Equal("Dora Dean", user.Rows[0]["UserName"]);
            Assert.Equal("Office", user.Rows[0]["DepartmentName"]);
            Assert.Equal("Working hours", user.Rows[0]["AccessLevelName"]);
            Assert.Equal(userId.ToString(), Query("select UserID from Cards where CardNumber=23456789").Rows[0]["UserID"]);
            Assert.False(m_net2.AddCard("23456789", 1, 2));
            Assert.True(m_net2.PurgeUser(userId));
            Assert.Equal(0, Query("select UserID from UsersEx where UserID=" + userId).Rows.Count);
            Assert.Equal(0, Query("select UserID from Cards where CardNumber=23456789").Rows.Count);
        }

        [Fact]
        public void AddsRenamesAndDeletesDepartment()
        {
            Assert.True(m_net2.AddDepartment("Research"));
            string id = (string)Query("select DepartmentID from Departments where DepartmentName='Research'").Rows[0][0];
            Assert.True(m_net2.UpdateDepartment(int.Parse(id), "Research and development"));
            Assert.Equal("Research and development", Query("select DepartmentName from Departments where DepartmentID=" + id).Rows[0][0]);
            Assert.True(m_net2.DeleteDepartment(int.Parse(id)));
            Assert.False(m_net2.DeleteDepartment(int.Parse(id)));
        }

        [Fact]
        public void OpensDoorAndRefusesUnknownDoor()
        {
            Assert.True(m_net2.ControlDoor(1001, 0, 1, 7000));
            Assert.Equal(1, Query("select EventID from EventsEx where EventTypeID=580 and SerialNumber=1001").Rows.Count);
            Assert.False(m_net2.ControlDoor(4242, 0, 1, 7000));
        }

        [Fact]
        public void MonitoredAcuEventReachesListener()
        {
            List<short> seen = new List<short>();
            m_net2.AddAcuEventListener((time, userId, type, subType, card, connection, p1, p2) => { lock (seen) seen.Add(type); });
            Assert.True(m_net2.MonitorAcu(1002));
            Thread.Sleep(1500);
            Assert.True(m_net2.AddEventRecord(20, 0, 1002, 1, "3", 10000003, "", 0, 0, 0, 0));
            Assert.True(m_net2.AddEventRecord(20, 0, 1001, 1, "2", 10000002, "", 0, 0, 0, 0));
            Thread.Sleep(2500);
            lock (seen)
                Assert.Equal(new short[] { 20 }, seen.ToArray());
        }

        [Fact]
        public void StoresAndDeletesApplicationSetting()
        {
            Assert.True(m_net2.SetApplicationSetting("Net2Tests", "Blob", "System", new byte[] { 4, 5, 6 }));
            Assert.Equal(new byte[] { 4, 5, 6 }, m_net2.GetApplicationSetting("Net2Tests", "Blob", "System"));
            Assert.True(m_net2.DeleteApplicationSetting("Net2Tests", "Blob", "System"));
            Assert.Null(m_net2.GetApplicationSetting("Net2Tests", "Blob", "System"));
        }

        [Fact]
        public void ReadsBinarySettingOnlyOfSettingTypes()
        {
            Assert.True(m_net2.SetBinarySetting("Net2Tests", "Counts", new Dictionary<string, int> { { "Car park", 3 } }));
            Assert.Equal(new Dictionary<string, int> { { "Car park", 3 } }, (Dictionary<string, int>)m_net2.GetBinarySetting("Net2Tests", "Counts"));
            Assert.True(m_net2.SetBinarySetting("Net2Tests", "Folder", new System.IO.DirectoryInfo("/tmp")));
            Assert.Null(m_net2.GetBinarySetting("Net2Tests", "Folder"));
        }

        [Fact]
        public void GrantsAndRevokesTemporaryAccess()
        {
            Assert.True(m_net2.SetUserTemporaryAccessFor(3, 1, TimeSpan.FromHours(1)));
            Assert.True(m_net2.UserHasTemporaryAccess(3));
            Assert.True(m_net2.RevokeUserTemporaryAccess(3));
            Assert.False(m_net2.UserHasTemporaryAccess(3));
        }
    }
}
