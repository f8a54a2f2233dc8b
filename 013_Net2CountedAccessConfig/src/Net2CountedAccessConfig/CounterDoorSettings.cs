using System.Collections.Generic;

namespace CounterAccess
{
    // The service's settings (same store and keys) as the manager edits them; stored by WriteSettings
    public class CounterDoorSettings : CounterSettings
    {
        public List<int> SelectedControllerIDs { get; set; }
        public string SelectedUserField { get; set; }
        public bool CountOnExit { get; set; }
        public int SelectedFallBackAccesslevel { get; set; }
        public bool IsConfigured { get; set; }

        public CounterDoorSettings()
        {
            SelectedControllerIDs = GetCounterDoors();
            SelectedUserField = GetCounterFieldName();
            CountOnExit = GetCountOnExit();
            SelectedFallBackAccesslevel = GetZeroAccessLevelId();
            IsConfigured = R();
        }

        public void WriteSettings()
        {
            SetCounterDoors(SelectedControllerIDs);
            SetCounterFieldName(SelectedUserField);
            SetCountOnExit(CountOnExit);
            SetZeroAccessLevelId(SelectedFallBackAccesslevel);
            A(Configured, IsConfigured);
        }
    }
}
