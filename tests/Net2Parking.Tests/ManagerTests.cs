using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using a;
using App.Grid;
using CertificateTools;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2ParkingMgr.Controller;
using ParkingControls;
using Xunit;
using static Net2Parking.Tests.ParkingRig;

namespace Net2Parking.Tests
{
    // The manager as its Main opens it, shown under Xvfb and signed in to the stand-in
    internal sealed class ManagerUnderTest : MainParkingConfigFormCtrl, IDisposable
    {
        public readonly MainForm Form;

        public ManagerUnderTest()
        {
            Form = (MainForm)CreateForm();
            Form.Show();
            Click(Field<Button>("btnConnect"));
        }

        public T Field<T>(string name) where T : Control
        {
            return Form.Controls.Find(name, true).OfType<T>().Single(c => c.Visible);
        }

        public T Panel<T>() where T : Control
        {
            return Form.Controls.OfType<T>().Single();
        }

        public void Next()
        {
            Click(Form.NextButton);
        }

        public static void Click(Button button)
        {
            button.PerformClick();
            Application.DoEvents();
        }

        public void Dispose()
        {
            Form.Dispose();
            Application.DoEvents();
        }
    }

    public class ManagerTests
    {
        [Fact]
        public void SetsOptionsExitsLoopsReaderInputsNet2EntryAndCapacity_SavesWhatTheServiceReads()
        {
            using (ParkingRig rig = new ParkingRig(ConfigSourceBase.Net2Operator, "Parking admin", ConfigSourceBase.Net2Password, "park", ServiceContext.ExitReadersKey, ""))
            {
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.Next();
                    Assert.IsType<ParkingSettingsCtrl>(mgr.CurrentPage);
                    mgr.Field<NumericUpDown>("nudHoldoffTime").Value = 5;
                    mgr.Field<CheckBox>("chkEnableAntipassback").Checked = true;
                    mgr.Field<CheckBox>("chkHideCounterUsers").Checked = true;
                    mgr.Next();
                    CheckedListBox exits = mgr.Field<CheckedListBox>("chkExitReaders");
                    Assert.Equal(new[] { "Car park barrier: Barrier in", "Car park barrier: Barrier out" }, exits.Items.Cast<ComboItem>().Select(i => i.ToString()));
                    exits.SetItemChecked(1, true);
                    mgr.Next();
                    Assert.IsType<IOBoardLoopRelationCtrl>(mgr.CurrentPage);
                    mgr.Panel<DoorPanel>().SetSelectedReader("Car park barrier", "Barrier in", "1", 2);
                    mgr.Next();
                    Assert.IsType<IOBoardControllerRelationCtrl>(mgr.CurrentPage);
                    mgr.Panel<ControllerPanel>().SetSelectedReader(1, "Barrier in", "1", 0);
                    mgr.Next();
                    Assert.IsType<Net2EntrySettingsCtrl>(mgr.CurrentPage);
                    mgr.Panel<EntryMappingPanel>().SetUseEntry(true);
                    mgr.Panel<EntryMappingPanel>().SetControllerNumber(99);
                    DataGridViewRow mapping = mgr.Field<DataGridView>("dgvMapping").CurrentRow;
                    mapping.Cells[0].Value = "5";
                    mapping.Cells[1].Value = "Barrier in";
                    mgr.Next();
                    Assert.IsType<EvaluationCtrl>(mgr.CurrentPage);
                    Assert.Equal("The configuration is complete.", mgr.Field<TextBox>("txtEvaluation").Text);
                    mgr.Field<DataGridView>("dgvAreas").Rows[0].Cells["Capacity"].Value = "0";
                    Assert.Equal("Car park Car park A has no capacity.", mgr.Field<TextBox>("txtEvaluation").Text);
                    mgr.Field<DataGridView>("dgvAreas").Rows[0].Cells["Capacity"].Value = "5";
                    mgr.Save();
                }
                ServiceContext saved = new ServiceContext();
                Assert.Equal(5, saved.z());
                Assert.True(saved.X());
                Assert.Equal(new[] { 11 }, saved.w());
                Assert.Equal("l_1_to_2_10=2001", string.Join(";", saved.v().Select(p => p.Key + "=" + p.Value)));
                Assert.Equal("r_1_to_0=2001", string.Join(";", saved.W().Select(p => p.Key + "=" + p.Value)));
                Assert.True(saved.ac());
                Assert.Equal("5:2001:True", string.Join(";", saved.GetNet2EntryMappings().Select(m => m.Net2Entry + ":" + m.Controller + ":" + m.IsEntry)));
                Assert.Equal(5, rig.Net2.GetJsonSetting<Dictionary<int, AreaConfig>>("Net2Parking", "Areas")[ParkingRig.CounterUser].Capacity);
                Assert.Equal(new byte[] { 1 }, rig.Net2.GetApplicationSetting("Net2Parking", "HideCounterUsers", "Parking admin"));
            }
        }

        [Fact]
        public void BothBarrierReadersWithOneName_ReaderInputPagesStillBuild()
        {
            using (ParkingRig rig = new ParkingRig(ConfigSourceBase.Net2Operator, "Parking admin", ConfigSourceBase.Net2Password, "park", ServiceContext.ExitReadersKey, ""))
            {
                rig.Sql("UPDATE PeripheralNames SET PeripheralName = 'Barrier' WHERE SerialNumber = 2001 AND SubAddress > 0");
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    mgr.Next();
                    Assert.IsType<ParkingSettingsCtrl>(mgr.CurrentPage);
                    mgr.Next();
                    mgr.Field<CheckedListBox>("chkExitReaders").SetItemChecked(1, true);
                    mgr.Next();
                    Assert.IsType<IOBoardLoopRelationCtrl>(mgr.CurrentPage);
                    mgr.Next();
                    Assert.IsType<IOBoardControllerRelationCtrl>(mgr.CurrentPage);
                }
            }
        }

        [Fact]
        public void OnlyOperatorsOfLevelZeroMayConfigure()
        {
            using (new ParkingRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                Assert.False(mgr.CurrentPage.IsValid());
                Assert.False(mgr.Form.NextButton.Enabled);
                Assert.Equal(Net2MgrBase.Resources.Generic_lang.insufficientOperatorRights, mgr.Field<Label>("lblStatus").Text);
            }
        }
    }
}
