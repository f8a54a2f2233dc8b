using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AcuClient;
using AdSync;
using CertificateTools;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Net2Suite.Tests;

namespace Net2ADSyncService.Tests
{
    // The Active Directory stand-in (stubs/ldap: Debian's slapd, seeded) on a free local port, with its own database folder
    internal sealed class LdapStub : IDisposable
    {
        public readonly int Port = TestRig.FreePort();
        private readonly string m_work = Path.Combine(Path.GetTempPath(), "adsync-ldap-" + Guid.NewGuid().ToString("N"));

        public LdapStub(params string[] extraLdif)
        {
            Run(Script("start.sh"), Port + " " + string.Join(" ", extraLdif.Select(f => "\"" + f + "\"")));
        }

        private static string Script(string name)
        {
            return Path.Combine(TestRig.RepoRoot(), "stubs", "ldap", name);
        }

        private void Run(string file, string args, string input = null)
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["LDAP_WORK"] = m_work;
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(input ?? "");
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(file + " failed: " + output);
            }
        }

        // ldapmodify / ldapadd / ldapdelete with the given LDIF (or DNs) as the admin
        public void Ldap(string tool, string input, string args = "")
        {
            Run("/usr/bin/" + tool, args + " -x -H ldap://127.0.0.1:" + Port + " -D cn=admin,dc=example,dc=local -w secret", input);
        }

        public string Attribute(string sam, string attribute)
        {
            ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/ldapsearch", "-x -LLL -o ldif-wrap=no -H ldap://127.0.0.1:" + Port + " -b dc=example,dc=local (sAMAccountName=" + sam + ") " + attribute) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                string line = p.StandardOutput.ReadToEnd().Split('\n').FirstOrDefault(l => l.StartsWith(attribute + ": "));
                p.WaitForExit();
                return line == null ? null : line.Substring(attribute.Length + 2);
            }
        }

        public void Dispose()
        {
            try { Run(Script("stop.sh"), ""); } catch (InvalidOperationException) { }
            try { Directory.Delete(m_work, true); } catch (IOException) { }
        }
    }

    // The AD sync service as its Main runs it, against the LDAP and Net2 stand-ins, one sync run per Start
    internal sealed class AdSyncRig : IDisposable
    {
        private static readonly MemoryAppender Log = new MemoryAppender();
        public readonly LdapStub Ldap;
        public readonly int Net2Port = TestRig.FreePort();
        public readonly AcuManager Net2 = new AcuManager();
        private readonly Process m_net2;

        static AdSyncRig()
        {
            BasicConfigurator.Configure(Log);
        }

        public AdSyncRig(params string[] extraLdif)
        {
            Ldap = new LdapStub(extraLdif);
            m_net2 = TestRig.StartNet2Server(Net2Port);
            ConfigSourceBase.DataFolder = Path.Combine(Path.GetTempPath(), "Net2ADSyncService.Tests." + Guid.NewGuid().ToString("N"));
            ConfigSourceBase.Product = AdSyncSettings.ServerProductName;
            Net2.Configure("System engineer", "net2", "127.0.0.1", Net2Port, false);
            Set(ConfigSourceBase.Configured, "True");
            Set(ConfigSourceBase.Net2Host, "127.0.0.1");
            Set(ConfigSourceBase.Net2Port, Net2Port.ToString());
            Set(ConfigSourceBase.Net2Operator, "System engineer");
            Set(ConfigSourceBase.Net2Password, "net2");
            Set("ad_server", "127.0.0.1:" + Ldap.Port);
            Set("ad_user_name", "cn=admin,dc=example,dc=local");
            Set("ad_password", TextCodec.Encode("secret", true));
            Set("ad_users_root_OU", "OU=People,DC=example,DC=local");
            Set("ad_cardno_attr", "extensionAttribute1");
            Set("ad_pin_attr", "extensionAttribute2");
            Set("ad_license_plate_attr", "carLicense");
            Set("card_expect_mifare", "False");
            Set("card_expect_hex", "False");
            Set("groups_to_departments", "False");
            Set("AD_department_attribute", "department");
            Set("AD_param_0", "givenName");
            Set("net2_userfield_0", "FirstName");
            Set("AD_param_1", "sn");
            Set("net2_userfield_1", "Surname");
        }

        public void Set(string key, string value)
        {
            new AdSyncSettings().A(key, value);
        }

        // Starts the service logic, waits for its first sync run to end, stops it; returns the log lines of the run
        public List<string> SyncRun()
        {
            Log.Clear();
            AdSyncService logic = new AdSyncService();
            try
            {
                logic.Start();
                for (int i = 0; i < 300 && !Lines().Any(l => l.Contains("Sync run ended")); i++)
                {
                    Thread.Sleep(100);
                }
                Assert(Lines().Any(l => l.Contains("Sync run ended")), "no sync run ended");
                return Lines();
            }
            finally
            {
                logic.Stop();
            }
        }

        public static List<string> Lines()
        {
            return Log.GetEvents().Select(e => e.RenderedMessage).ToList();
        }

        private static void Assert(bool condition, string message)
        {
            if (!condition) throw new TimeoutException(message + ":\n" + string.Join("\n", Lines()));
        }

        // Net2 users as a list of column → value
        public List<Dictionary<string, string>> Rows(string sql)
        {
            DataSet ds = Net2.QueryDb<Dictionary<string, string>>(sql);
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => ds.Tables[0].Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c] == DBNull.Value ? null : r[c].ToString())).ToList();
        }

        public Dictionary<string, string> User(string surname)
        {
            return Rows("SELECT UserID, FirstName, Surname, PIN, AccessLevelID, AccessLevelName, DepartmentName, Active, ActivateDate, ExpiryDate, Field12_50, Field14_50 FROM UsersEx WHERE Surname = '" + surname + "'").SingleOrDefault();
        }

        public List<string> Tokens(string surname)
        {
            return Rows("SELECT t.TokenValue FROM Tokens t JOIN UsersEx u ON u.UserID = t.UserID WHERE u.Surname = '" + surname + "' ORDER BY t.TokenValue").Select(r => r["TokenValue"]).ToList();
        }

        public void Dispose()
        {
            Net2.Dispose();
            TestRig.Stop(m_net2);
            Ldap.Dispose();
            try { Directory.Delete(ConfigSourceBase.DataFolder, true); } catch (IOException) { }
        }
    }
}
