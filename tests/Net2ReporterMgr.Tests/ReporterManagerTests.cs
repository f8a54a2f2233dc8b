using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CertificateTools;
using Net2MgrBase.Controller;
using Net2MgrBase.Resources;
using Net2Reporter.DAOs;
using Net2Reporter.Host;
using Net2ReporterMgr.Controller;
using Net2ReporterMgr.Dialogs;
using Net2Suite.Tests;
using Newtonsoft.Json;
using Xunit;

namespace Net2ReporterMgr.Tests
{
    // The jobs of Net2ReporterMgr through its main controller, against the Net2 server stand-in, under Xvfb.
    public class ReporterManagerTests : IClassFixture<ReporterManagerTests.Stub>
    {
        public sealed class Stub : IDisposable
        {
            internal readonly Net2ServerStub Server = new Net2ServerStub();
            public void Dispose() { Server.Dispose(); }
        }

        private readonly int port;

        public ReporterManagerTests(Stub stub)
        {
            port = stub.Server.Port;
        }

        private static List<QueryDefinition> ReadQueries(string path)
        {
            return JsonConvert.DeserializeObject<List<QueryDefinition>>(File.ReadAllText(path));
        }

        private static void FillEditor(Form editor, string id, string sql, ScheduleType type, int dayIndex)
        {
            ManagerRig.Find<TextBox>(editor, "txtId").Text = id;
            ManagerRig.Find<TextBox>(editor, "txtQuery").Text = sql;
            ManagerRig.Find<ComboBox>(editor, "cmbPeriod").SelectedIndex = 1 + (int)Period.LastWeek;
            ManagerRig.Find<ComboBox>(editor, "cmbType").SelectedIndex = (int)type;
            ManagerRig.Find<DateTimePicker>(editor, "dtpTime").Value = DateTime.Today.AddHours(6).AddMinutes(30);
            ManagerRig.Find<ComboBox>(editor, type == ScheduleType.Weekly ? "cmbDayOfWeek" : "cmbDayOfMonth").SelectedIndex = dayIndex;
        }

        private static void ClickCell(ManagerRig rig, string column)
        {
            QueryPanel panel = rig.Form.Controls.OfType<QueryPanel>().Single();
            DataGridView grid = rig.Field<DataGridView>("dgvQueries");
            typeof(QueryPanel).GetMethod("EditValueClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(panel, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, 0) });
        }

        [Fact]
        public void ConnectsToNet2_ThenNextIsOpen()
        {
            using (ManagerRig rig = new ManagerRig(port))
            {
                Assert.IsType<Net2ConnectionCtrl<ConfigSourceBase>>(rig.Ctrl.CurrentPage);
                Assert.False(rig.Form.NextButton.Enabled);
                rig.Connect();
                Assert.Equal(Generic_lang.net2SignupSuccessful, rig.Field<Label>("lblStatus").Text);
                Assert.True(rig.Form.NextButton.Enabled);
            }
        }

        [Fact]
        public void WrongPassword_ShowsTheFailureAndKeepsThePage()
        {
            using (ManagerRig rig = new ManagerRig(port, "wrong"))
            {
                rig.Connect();
                Assert.StartsWith(Generic_lang.netConnectionFailedWithMess.Replace("{0}", ""), rig.Field<Label>("lblStatus").Text);
                Assert.False(rig.Form.NextButton.Enabled);
            }
        }

        [Fact]
        public void OperatorRefusedByTheManager_CannotGoOn()
        {
            using (ManagerRig rig = new ManagerRig(port, refuseOperators: true))
            {
                rig.Connect();
                Assert.Equal(Generic_lang.insufficientOperatorRights, rig.Field<Label>("lblStatus").Text);
                Assert.False(rig.Form.NextButton.Enabled);
            }
        }

        [Fact]
        public void MailPage_SendsATestMail()
        {
            using (SmtpSink smtp = new SmtpSink())
            using (ManagerRig rig = new ManagerRig(port))
            {
                rig.Connect();
                rig.Click(rig.Form.NextButton);
                rig.Field<TextBox>("txtServer").Text = "127.0.0.1";
                rig.Field<TextBox>("txtPort").Text = "25";
                rig.Field<TextBox>("txtSender").Text = "reporter@example.org";
                rig.Field<TextBox>("txtRecipients").Text = "ops@example.org";
                rig.Click(rig.Field<Button>("btnTestMail"));
                Assert.Equal(Generic_lang.testMailSent, rig.Field<Label>("lblStatus").Text);
                Assert.True(TestRig.WaitFor(() => smtp.Mails().Any(m => m.Contains("ops@example.org") && m.Contains("Net2Reporter test mail"))));
            }
        }

        [Fact]
        public void AddsEditsAndDeletesAQuery_InTheQueryFile()
        {
            using (ManagerRig rig = new ManagerRig(port))
            {
                rig.Connect();
                rig.Click(rig.Form.NextButton);
                rig.Field<CheckBox>("chkMailEnabled").Checked = true;
                rig.GoTo<ReporterSettingsController>();

                ManagerRig.WithDialog(() => rig.Click(rig.Field<Button>("btnAddQuery")), editor =>
                {
                    FillEditor(editor, "weekly-users", "SELECT UserID, Surname FROM UsersEx WHERE LastUpdated BETWEEN {BeginDate} AND {EndDate}", ScheduleType.Weekly, 1 + (int)DayOfWeek.Monday);
                    ManagerRig.Find<TextBox>(editor, "txtOutput").Text = Path.Combine(rig.Folder, "out");
                    ManagerRig.Find<CheckBox>(editor, "chkMail").Checked = true;
                    ManagerRig.Find<TextBox>(editor, "txtContacts").Text = "ops@example.org";
                    ManagerRig.Find<Button>(editor, "btnSave").PerformClick();
                });
                DataGridView grid = rig.Field<DataGridView>("dgvQueries");
                Assert.Equal("weekly-users", grid.Rows[0].Cells["colId"].Value);
                Assert.Equal("Weekly on Monday at 06:30", grid.Rows[0].Cells["colSchedule"].Value);
                QueryDefinition saved = ReadQueries(rig.QueryFile).Single();
                Assert.Equal(DayOfWeek.Monday, saved.Schedule.DayOfWeek);
                Assert.Equal(new TimeSpan(6, 30, 0), saved.Schedule.Time);
                Assert.Equal(Period.LastWeek, saved.Period);
                Assert.True(saved.MailResult);
                Assert.Equal("ops@example.org", saved.Contacts);

                ManagerRig.WithDialog(() => ClickCell(rig, "colEdit"), editor =>
                {
                    ManagerRig.Find<ComboBox>(editor, "cmbType").SelectedIndex = (int)ScheduleType.Monthly;
                    ManagerRig.Find<ComboBox>(editor, "cmbDayOfMonth").SelectedIndex = 1;
                    ManagerRig.Find<Button>(editor, "btnSave").PerformClick();
                });
                Assert.Equal("Monthly on day 1 at 06:30", grid.Rows[0].Cells["colSchedule"].Value);
                saved = ReadQueries(rig.QueryFile).Single();
                Assert.Equal(ScheduleType.Monthly, saved.Schedule.Type);
                Assert.Equal(1, saved.Schedule.DayOfMonth);
                Assert.Null(saved.Schedule.DayOfWeek);

                ManagerRig.WithDialog(() => ClickCell(rig, "colDelete"), box => ManagerRig.Answer(box, "Yes"));
                Assert.Equal(0, grid.Rows.Count);
                Assert.Empty(ReadQueries(rig.QueryFile));
            }
        }

        [Fact]
        public void EditorRefusesAnIdAnotherQueryHas()
        {
            string queries = JsonConvert.SerializeObject(new[] { new QueryDefinition { Id = "daily", Schedule = new Schedule(), Output = new OutputDefinition() } });
            using (ManagerRig rig = new ManagerRig(port, queries: queries))
            {
                rig.Connect();
                rig.GoTo<ReporterSettingsController>();
                ManagerRig.WithDialog(() => rig.Click(rig.Field<Button>("btnAddQuery")), editor =>
                {
                    ManagerRig.Find<TextBox>(editor, "txtId").Text = "daily";
                    Assert.False(ManagerRig.Find<Button>(editor, "btnSave").Enabled);
                    ManagerRig.Find<TextBox>(editor, "txtId").Text = "daily-2";
                    Assert.True(ManagerRig.Find<Button>(editor, "btnSave").Enabled);
                    editor.Close();
                });
                Assert.Single(ReadQueries(rig.QueryFile));
            }
        }

        [Fact]
        public void ValidatesAQueryAgainstNet2_ABadOneShowsItsError()
        {
            using (ManagerRig rig = new ManagerRig(port))
            {
                rig.Connect();
                rig.GoTo<ReporterSettingsController>();
                var results = new List<string>();
                ManagerRig.WithDialog(() => rig.Click(rig.Field<Button>("btnAddQuery")), editor =>
                {
                    foreach (string sql in new[] { "SELECT UserID, Surname FROM UsersEx WHERE LastUpdated BETWEEN {BeginDate} AND {EndDate}", "SELECT * FROM NoSuchTable", "DELETE FROM Users", "SELECT UserID FROM UsersEx; DELETE FROM Users" })
                    {
                        ManagerRig.Find<TextBox>(editor, "txtQuery").Text = sql;
                        ManagerRig.Find<Button>(editor, "btnValidate").PerformClick();
                        results.Add(ManagerRig.Find<Label>(editor, "lblResult").Text);
                    }
                    editor.Close();
                });
                Assert.Equal("OK", results[0]);
                Assert.Contains("NoSuchTable", results[1]);
                Assert.Equal("Query must start with SELECT", results[2]);
                Assert.Equal("Query must be a plain SELECT query", results[3]);
            }
        }

        [Fact]
        public void SavesTheSettingsThatNet2ReporterReads()
        {
            using (ManagerRig rig = new ManagerRig(port))
            {
                rig.Connect();
                rig.Click(rig.Form.NextButton);
                rig.Field<CheckBox>("chkMailEnabled").Checked = true;
                rig.Field<TextBox>("txtServer").Text = "127.0.0.1";
                rig.Field<TextBox>("txtPort").Text = "2525";
                rig.Field<TextBox>("txtSender").Text = "reporter@example.org";
                rig.Field<TextBox>("txtRecipients").Text = "ops@example.org";
                Assert.Contains(rig.Ctrl.Pages, p => p.IsChanged());
                rig.Click(rig.Form.SaveButton);
                Assert.DoesNotContain(rig.Ctrl.Pages, p => p.IsChanged());

                ReportSettings service = new ReportSettings();
                Assert.True(service.R());
                Assert.Equal("127.0.0.1", service.M());
                Assert.Equal(port, service.N());
                Assert.Equal("System engineer", service.O());
                Assert.Equal("net2", service.o());
                Assert.True(service.G());
                Assert.Equal("127.0.0.1", service.i());
                Assert.Equal(2525, service.L());
                Assert.Equal("reporter@example.org", service.J());
                Assert.Equal("ops@example.org", service.j());
                Assert.Equal(rig.QueryFile, service.GetQueryConfigPath());
            }
        }

        [Fact]
        public void SavedWithoutAValidConnection_TheServiceStaysUnconfigured()
        {
            using (ManagerRig rig = new ManagerRig(port, "wrong"))
            {
                rig.Connect();
                rig.Click(rig.Form.SaveButton);
                ReportSettings service = new ReportSettings();
                Assert.False(service.R());
                Assert.Equal("wrong", service.o());
            }
        }

        [Fact]
        public void UnsavedChanges_AreAskedAboutOnClose()
        {
            using (ManagerRig rig = new ManagerRig(port))
            {
                rig.Connect();
                rig.Click(rig.Form.NextButton);
                rig.Field<TextBox>("txtServer").Text = "mail.example.org";
                ManagerRig.WithDialog(() => rig.Form.Close(), box => ManagerRig.Answer(box, "Cancel"));
                Assert.True(rig.Form.Visible);
                ManagerRig.WithDialog(() => rig.Form.Close(), box => ManagerRig.Answer(box, "Yes"));
                Assert.Equal("mail.example.org", new ReportSettings().i());
            }
        }

        [Fact]
        public void NextSkipsAConcealedPage_AndBackReturns()
        {
            using (ManagerRig rig = new ManagerRig(port))
            {
                rig.Connect();
                rig.Ctrl.Pages[1].MustBeConcealed = true;
                rig.Click(rig.Form.NextButton);
                Assert.IsType<ReporterSettingsController>(rig.Ctrl.CurrentPage);
                rig.Click(rig.Form.BackButton);
                Assert.IsType<Net2ConnectionCtrl<ConfigSourceBase>>(rig.Ctrl.CurrentPage);
                Assert.False(rig.Form.BackButton.Enabled);
            }
        }

        [Fact]
        public void LicencePage_HasNoValidLicenceWithoutAGenuineFile()
        {
            using (ManagerRig rig = new ManagerRig(port))
            {
                rig.Connect();
                rig.GoTo<LicenceHandlerCtrl<ReportSettings>>();
                LicenceHandlerCtrl<ReportSettings> page = (LicenceHandlerCtrl<ReportSettings>)rig.Ctrl.CurrentPage;
                Assert.StartsWith(Generic_lang.licenceInvalid, page.LicenceState);
                string forged = Path.Combine(rig.Folder, "forged.lic");
                File.WriteAllBytes(forged, new byte[] { 4, 0, 0, 0, 1, 2, 3, 4, 4, 0, 0, 0, 5, 6, 7, 8 });
                page.LoadLicenceFile(forged);
                Assert.True(File.Exists(ConfigSourceBase.W()));
                Assert.StartsWith(Generic_lang.licenceInvalid, page.LicenceState);
            }
        }

        [Fact]
        public void ServiceAndLogPages_SayThereIsNoServiceControlAndShowTheServiceLog()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Net2Reporter.log");
            File.WriteAllText(log, "INFO Net2Reporter - started" + Environment.NewLine);
            try
            {
                using (ManagerRig rig = new ManagerRig(port))
                {
                    rig.Connect();
                    rig.GoTo<ServiceHandlingCtrl<ReportSettings>>();
                    Assert.Equal(Generic_lang.noServiceControl, rig.Field<Label>("lblState").Text);
                    Assert.False(rig.Field<Button>("btnStart").Enabled);
                    rig.GoTo<LogViewerCtrl<ReportSettings>>();
                    Assert.Contains("Net2Reporter - started", rig.Field<TextBox>("txtLog").Text);
                }
            }
            finally
            {
                File.Delete(log);
            }
        }
    }
}
