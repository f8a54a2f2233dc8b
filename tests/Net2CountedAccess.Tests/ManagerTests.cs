using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Admin;
using CounterAccess;
using Net2CountedAccessMgr.Controller;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Xunit;
using static Net2CountedAccess.Tests.CountedAccessRig;

namespace Net2CountedAccess.Tests
{
    // The manager as its Main opens it, shown under Xvfb, signed in to the stand-in and moved on to the counter doors page
    internal sealed class ManagerUnderTest : MainCAConfigFormCtrl, IDisposable
    {
        public readonly MainForm Form;

        public ManagerUnderTest()
        {
            Form = (MainForm)CreateForm();
            Form.Show();
            Click(Field<Button>("btnConnect"));
            for (int i = 0; i < m_controllers.Count && !(CurrentPage is CounterDoorSelectionCtrl); i++)
                Click(Form.NextButton);
            Assert.IsType<CounterDoorSelectionCtrl>(CurrentPage);
        }

        public T Field<T>(string name) where T : Control
        {
            return Form.Controls.Find(name, true).OfType<T>().Single(c => c.Visible);
        }

        public CheckedListBox Controllers { get { return Field<CheckedListBox>("chklistboxControllers"); } }

        public int ControllerIndex(string name)
        {
            return Controllers.Items.Cast<DoorControllerItem>().ToList().FindIndex(c => c.PeripheralName == name);
        }

        public List<RadioButton> FallbackLevels { get { return Field<Panel>("panel2").Controls.OfType<RadioButton>().ToList(); } }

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
        public void PicksCountedControllersFieldExitCountingAndFallback_SavesWhatTheServiceReads()
        {
            using (CountedAccessRig rig = new CountedAccessRig())
            using (ManagerUnderTest mgr = new ManagerUnderTest())
            {
                Assert.Equal(FrontDoor, mgr.Controllers.Items.Cast<DoorControllerItem>().Single(c => c.PeripheralName == "Front door").SerialNumber);
                Assert.Contains("Working hours", mgr.FallbackLevels.Select(r => r.Text));
                mgr.Controllers.SetItemChecked(mgr.ControllerIndex("Front door"), true);
                ComboBox fields = mgr.Field<ComboBox>("cbUserField");
                fields.SelectedItem = fields.Items.Cast<TextItem>().Single(f => f.Key == "Field12_50");
                mgr.Field<CheckBox>("cbCountonExit").Checked = true;
                mgr.FallbackLevels.Single(r => r.Text == "Working hours").Checked = true;
                ManagerUnderTest.Click(mgr.Form.SaveButton);

                CounterSettings saved = new CounterSettings();
                Assert.True(saved.R());
                Assert.Equal(new List<int> { FrontDoor }, saved.GetCounterDoors());
                Assert.Equal("Field12_50", saved.GetCounterFieldName());
                Assert.True(saved.GetCountOnExit());
                Assert.Equal(WorkingHours, saved.GetZeroAccessLevelId());
            }
        }

        [Fact]
        public void SavedSettingsShowChecked_UncheckingTheLastControllerMakesThePageInvalidAndTheServiceUnconfigured()
        {
            using (CountedAccessRig rig = new CountedAccessRig())
            {
                rig.Configure(false, AllHours, "Field12_50", Warehouse);
                using (ManagerUnderTest mgr = new ManagerUnderTest())
                {
                    Assert.Equal(new[] { "Warehouse door" }, mgr.Controllers.CheckedItems.Cast<DoorControllerItem>().Select(c => c.PeripheralName));
                    Assert.True(mgr.FallbackLevels.Single(r => r.Text == "All hours, all doors").Checked);
                    Assert.True(mgr.CurrentPage.IsValid());

                    mgr.Controllers.SetItemChecked(mgr.ControllerIndex("Warehouse door"), false);
                    Assert.False(mgr.CurrentPage.IsValid());
                    Assert.True(mgr.CurrentPage.IsChanged());
                    ManagerUnderTest.Click(mgr.Form.SaveButton);
                }
                CounterSettings saved = new CounterSettings();
                Assert.False(saved.R());
                Assert.Empty(saved.GetCounterDoors());
            }
        }
    }
}
