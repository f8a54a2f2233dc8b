using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using AcuClient;
using CertificateTools;
using MySql.Data.MySqlClient;
using Net2Suite.Tests;
using Xunit;

namespace Net2Base.Tests
{
    public class LicenceTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "n2lic-" + Guid.NewGuid().ToString("N"));

        public LicenceTests()
        {
            ConfigSourceBase.DataFolder = m_dir;
            ConfigSourceBase.Product = "Net2Reporter";
        }

        public void Dispose()
        {
            ConfigSourceBase.Product = null;
            if (Directory.Exists(m_dir)) Directory.Delete(m_dir, true);
        }

        [Fact]
        public void MissingLicenceFileIsRefused()
        {
            ConfigLoader<ConfigSourceBase> loader = new ConfigLoader<ConfigSourceBase>(new ConfigSourceBase());
            Assert.False(loader.IsValid());
            Assert.Equal(ChannelStatus.Waiting, loader.Status());
        }

        [Fact]
        public void ForgedLicenceFileIsRefused()
        {
            // signature length, signature, envelope length, envelope: the layout LicenseManager reads, signed by nobody
            byte[] envelope = Encoding.UTF8.GetBytes("{\"ek\":\"AA==\",\"iv\":\"AA==\",\"ct\":\"AA==\",\"hmac\":\"AA==\"}");
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigSourceBase.W()));
            using (BinaryWriter w = new BinaryWriter(File.Create(ConfigSourceBase.W())))
            {
                w.Write(64); w.Write(new byte[64]); w.Write(envelope.Length); w.Write(envelope);
            }
            ConfigLoader<ConfigSourceBase> loader = new ConfigLoader<ConfigSourceBase>(new ConfigSourceBase());
            Assert.False(loader.IsValid());
            Assert.Equal(ChannelStatus.Waiting, loader.Status());
        }

        [Fact]
        public void ProductWithoutNameIsRefused()
        {
            ConfigSourceBase.Product = null;
            Assert.False(new ConfigLoader<ConfigSourceBase>(new ConfigSourceBase()).IsValid());
        }

        [Fact]
        public void SettingsDamagedAtFirstReadAreNotLostByTheNextSave()
        {
            new ConfigSourceBase().A(ConfigSourceBase.Net2Host, "127.0.0.2");     // the manager saves
            string file = Path.Combine(m_dir, "Net2Reporter", "settings.xml");
            string saved = File.ReadAllText(file);
            File.WriteAllText(file, saved.Substring(0, saved.Length / 2));       // the service reads it half written
            ConfigSourceBase service = new ConfigSourceBase();
            Assert.ThrowsAny<Exception>(() => service.M());
            File.WriteAllText(file, saved);
            service.A(ConfigSourceBase.MailEnabled, true);                         // the service's next save
            Assert.Equal("127.0.0.2", new ConfigSourceBase().M());
        }
    }

    public class BatchQueueTests
    {
        [Fact]
        public void QueueKeepsOrderDropsDuplicatesAndRefusesWhenFull()
        {
            BatchQueue<int> queue = new BatchQueue<int>(0, 2, false);
            Assert.True(queue.Enqueue(7));
            Assert.True(queue.Enqueue(7));
            Assert.Equal(1, queue.Count);
            Assert.True(queue.Enqueue(8));
            Assert.False(queue.Enqueue(9));
            Assert.Equal(7, queue.Dequeue());
            Assert.Equal(8, queue.Dequeue());
        }

        [Fact]
        public void QueueWithDuplicatesAllowedKeepsThem()
        {
            BatchQueue<string> queue = new BatchQueue<string>();
            queue.Enqueue("a");
            queue.Enqueue("a");
            Assert.Equal(2, queue.Count);
        }

        [Fact]
        public void EmptyQueueClosesAfterItsTimeout()
        {
            BatchQueue<int> queue = new BatchQueue<int>(100);
            Assert.Throws<QueueClosedException>(() => queue.Dequeue());
        }

        [Fact]
        public void WaitingDequeueGetsALaterItem()
        {
            BatchQueue<int> queue = new BatchQueue<int>();
            new Thread(() => { Thread.Sleep(100); queue.Enqueue(5); }).Start();
            Assert.Equal(5, queue.Dequeue());
        }
    }

    public class RowValueReaderTests
    {
        private static DataRow Row(params object[] values)
        {
            DataTable table = new DataTable();
            foreach (object v in values) table.Columns.Add("c" + table.Columns.Count, typeof(object));
            return table.Rows.Add(values);
        }

        [Fact]
        public void IntsAreReadFromNumbersAndText()
        {
            DataRow row = Row(42L, "17", "abc", DBNull.Value);
            Assert.Equal(42, RowValueReader.GetInt(row, 0, -1));
            Assert.Equal(17, RowValueReader.GetInt(row, 1, -1));
            Assert.Equal(-1, RowValueReader.GetInt(row, 2, -1));
            Assert.Equal(-1, RowValueReader.GetInt(row, 3, -1));
            Assert.Null(RowValueReader.GetNullableInt(row, 3));
        }

        [Fact]
        public void DatesAreReadOnlyFromDateValues()
        {
            DateTime when = new DateTime(2024, 5, 1, 9, 30, 0);
            DataRow row = Row(when, "2024-05-01");
            Assert.Equal(when, RowValueReader.GetNullableDateTime(row, 0));
            Assert.Null(RowValueReader.GetNullableDateTime(row, 1));
        }

        [Fact]
        public void BoolsStringsAndEmptySets()
        {
            DataRow row = Row(true, "no-bool", 3.5, DBNull.Value);
            Assert.True(RowValueReader.GetBool(row, 0, false));
            Assert.True(RowValueReader.GetBool(row, 1, true));
            Assert.Equal("3.5", RowValueReader.GetString(row, 2, "x").Replace(',', '.'));
            Assert.Equal("x", RowValueReader.GetString(row, 3, "x"));
            DataSet empty = new DataSet();
            empty.Tables.Add(new DataTable());
            Assert.False(RowValueReader.HasRows(empty, false));
            Assert.True(RowValueReader.HasRows(empty, true));
            Assert.False(RowValueReader.HasRows(null, true));
        }
    }

    public class NameResolverTests
    {
        [Theory]
        [InlineData(".pdf", "application/pdf")]
        [InlineData("PNG", "image/png")]
        [InlineData(".jpg", "image/jpeg")]
        [InlineData("jpeg", "image/jpeg")]
        [InlineData(".htm", "text/html")]
        [InlineData(".nosuchext", "application/octet-stream")]
        public void ExtensionsMapToMimeTypes(string extension, string mime)
        {
            Assert.Equal(mime, NameResolver.ResolveName(extension));
        }
    }

    // A private MariaDB server (Debian's mariadb-server) in a temporary folder on a free local port.
    public sealed class MariaDbFixture : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "n2mdb-" + Guid.NewGuid().ToString("N"));
        private readonly Process m_server;
        public readonly string Server;
        public const string Database = "n2test";

        public MariaDbFixture()
        {
            Directory.CreateDirectory(m_dir);
            Run("/usr/bin/mariadb-install-db", "--no-defaults --datadir=" + m_dir + "/data --auth-root-authentication-method=normal --skip-test-db --user=root");
            int port = TestRig.FreePort();
            m_server = Process.Start(new ProcessStartInfo("/usr/sbin/mariadbd", "--no-defaults --datadir=" + m_dir + "/data --port=" + port
                + " --bind-address=127.0.0.1 --socket=" + m_dir + "/mysqld.sock --pid-file=" + m_dir + "/mysqld.pid --user=root")
                { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            m_server.BeginErrorReadLine();
            m_server.BeginOutputReadLine();
            // MySqlDatabase takes a host name only; the port rides along in it.
            Server = "127.0.0.1;port=" + port;
            string admin = "server=127.0.0.1;port=" + port + ";uid=root";
            try
            {
                for (int i = 0; ; i++)
                {
                    try
                    {
                        using (MySqlConnection c = new MySqlConnection(admin))
                        {
                            c.Open();
                            new MySqlCommand("CREATE DATABASE " + Database, c).ExecuteNonQuery();
                            break;
                        }
                    }
                    catch (MySqlException) when (i < 60 && !m_server.HasExited) { Thread.Sleep(500); }
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private static void Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(file + " failed: " + output);
            }
        }

        public void Dispose()
        {
            try { m_server.Kill(); m_server.WaitForExit(10000); } catch (InvalidOperationException) { }
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }
    }

    [Table("visitors")]
    public class VisitorRecord : RecordBase
    {
        protected override object[] CreateRow() { return new object[] { int.MinValue, null, int.MinValue }; }

        [Column("id", IsKeyColumn = true, IsAutoIncColumn = true)]
        public int Id { get { return (int)GetCurrentRow()[0]; } set { GetCurrentRow()[0] = value; } }

        [Column("name", NotNull = true)]
        public string Name { get { return (string)GetCurrentRow()[1]; } set { GetCurrentRow()[1] = value; } }

        [Column("visits")]
        public int Visits { get { return (int)GetCurrentRow()[2]; } set { GetCurrentRow()[2] = value; } }
    }

    public class MySqlDatabaseTests : IClassFixture<MariaDbFixture>
    {
        private readonly MySqlDatabase m_db;

        public MySqlDatabaseTests(MariaDbFixture fixture)
        {
            m_db = new MySqlDatabase(fixture.Server, null, MariaDbFixture.Database, "root");
            m_db.ExecuteScripts(new System.Collections.Generic.List<string> {
                "DROP TABLE IF EXISTS visitors",
                "CREATE TABLE visitors (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(50) NOT NULL, visits INT NULL)" });
        }

        [Fact]
        public void EntityIsInsertedLoadedUpdatedAndDeleted()
        {
            Assert.True(m_db.TestConnection());
            VisitorRecord ann = new VisitorRecord { Name = "Ann", Visits = 1 };
            m_db.Insert(ann);
            Assert.True(ann.Id > 0);
            m_db.Insert(new VisitorRecord { Name = "Bob" });

            VisitorRecord loaded = new VisitorRecord { Id = ann.Id };
            m_db.LoadEntity(loaded);
            Assert.Equal(1, loaded.GetRowCount());
            Assert.Equal("Ann", loaded.Name);
            Assert.Equal(1, loaded.Visits);

            loaded.Visits = 5;
            m_db.Update(loaded);
            VisitorRecord byFilter = new VisitorRecord { Visits = 5 };
            m_db.LoadEntityByQuery(byFilter);
            Assert.Equal(1, byFilter.GetRowCount());
            Assert.Equal(ann.Id, byFilter.Id);

            VisitorRecord all = new VisitorRecord();
            m_db.LoadAllEntities(all);
            Assert.Equal(2, all.GetRowCount());

            m_db.ExecuteStatement(new VisitorRecord { Id = ann.Id });
            VisitorRecord gone = new VisitorRecord { Id = ann.Id };
            m_db.LoadEntity(gone);
            Assert.Equal(0, gone.GetRowCount());
        }

        [Fact]
        public void MissingNotNullValueIsRefusedBeforeTheDatabase()
        {
            Assert.Throws<MailingException>(() => m_db.Insert(new VisitorRecord { Visits = 3 }));
        }

        [Fact]
        public void DuplicateKeyIsReportedAsDatabaseException()
        {
            VisitorRecord first = new VisitorRecord { Name = "Cy" };
            m_db.Insert(first);
            m_db.ExecuteScripts(new System.Collections.Generic.List<string> { "CREATE UNIQUE INDEX ux_name ON visitors (name)" });
            Assert.Throws<DatabaseException>(() => m_db.Insert(new VisitorRecord { Name = "Cy" }));
            Assert.False(string.IsNullOrEmpty(m_db.GetLastError()));
        }
    }
}
