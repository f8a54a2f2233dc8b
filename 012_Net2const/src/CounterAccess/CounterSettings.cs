/*
 * Stores the counted-access options in the service settings: the user property that holds the
 * counter, the access level id applied at zero, whether exits count, and the list of counter
 * doors. Each scalar getter falls back to a default when reading or parsing fails. The door list
 * is read key by key along indexed keys until a terminator value is met.
 */
using System;
using System.Collections.Generic;
using Bootstrap;
using Net2SrvBase;

namespace CounterAccess
{
    public class CounterSettings : Net2SettingsBase
    {
        public const string DisplayName = "Net2 Counted Access";
        public const string InternalName = "Net2CountedAccess";

        private const string CounterDoorKeyFormat = "CounterDoorController_{0}";
        private const string CountOnExitKey = "CountOnExit";
        private const string ZeroAccessLevelKey = "ZeroCounterAccessLevelId";
        private const string CounterFieldKey = "CounterFieldName";
        private const string DefaultCounterField = "Field14_50";

        public override string a()
        {
            return ae.ah.a();
        }

        public override string A()
        {
            return ae.ah.B();
        }

        public string GetCounterFieldName()
        {
            try
            {
                return this.j(ae.ah.aB());
            }
            catch
            {
                return ae.ah.ab();
            }
        }

        public void SetCounterFieldName(string fieldName)
        {
            this.A(ae.ah.aB(), fieldName);
        }

        /// <summary>
        /// A missing or non-numeric value gives 0, and CounterLogic then looks up access level 0
        /// like any other id.
        /// </summary>
        public int GetZeroAccessLevelId()
        {
            try
            {
                return int.Parse(this.j(ae.ah.aC()));
            }
            catch
            {
                return 0;
            }
        }

        public void SetZeroAccessLevelId(int accessLevelId)
        {
            this.A(ae.ah.aC(), accessLevelId.ToString());
        }

        /// <summary>
        /// bool.Parse accepts only "true" or "false" in any letter case; anything else, or a failed
        /// read, means false.
        /// </summary>
        public bool GetCountOnExit()
        {
            try
            {
                return bool.Parse(this.j(ae.ah.ac()));
            }
            catch
            {
                return false;
            }
        }

        public void SetCountOnExit(bool countOnExit)
        {
            this.A(ae.ah.ac(), countOnExit.ToString());
        }

        public List<int> GetCounterDoors()
        {
            return ReadDoorList(ae.ah.aD());
        }

        public void SetCounterDoors(List<int> doorIds)
        {
            this.WriteDoorList(ae.ah.aD(), doorIds);
        }

        /// <summary>
        /// Writes doorIds under keys made by putting indexes 0 to Count - 1 into the prefix, then
        /// writes the terminator value at index Count. Example: [5, 9] fills indexes 0 and 1 and
        /// puts the terminator at 2, so entries left past 2 from a longer earlier list are no
        /// longer reached by ReadDoorList. The prefix needs a {0} slot so that each index gets its
        /// own key.
        /// </summary>
        private void WriteDoorList(string prefix, List<int> doorIds)
        {
            for (int i = 0; i < doorIds.Count; i++)
            {
                string key = string.Format(prefix, i);
                this.A(key, doorIds[i]);
            }
            string key2 = string.Format(prefix, doorIds.Count);
            this.A(key2, ae.ah.ad());
        }

        /// <summary>
        /// Reads indexes 0, 1, 2, and so on until ReadSetting returns null or the terminator; if
        /// index 0 already stops, the list is empty. A stored value that is not an integer makes
        /// int.Parse throw out of GetCounterDoors.
        /// </summary>
        private List<int> ReadDoorList(string prefix)
        {
            List<int> doorIds = new List<int>();

            int i = 0;
            while (true)
            {
                string key = string.Format(prefix, i);
                string doorId_s = ReadSetting(key);

                if (doorId_s == null || ae.ah.ad().Equals(doorId_s)) { break; }

                int doorId = int.Parse(doorId_s);
                doorIds.Add(doorId);

                i++;
            }

            return doorIds;
        }

        /// <summary>
        /// Turns any exception from the lookup into null, which ReadDoorList treats as the end of
        /// the list.
        /// </summary>
        private string ReadSetting(string key)
        {
            try
            {
                return this.j(key);
            }
            catch
            {
                return null;
            }
        }
    }
}
