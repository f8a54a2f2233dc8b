/*
 * Reads access levels and door controllers from the database through the AcuManager base. Only the
 * first result table is used, and its rows are turned into item lists for the configuration page.
 * Null columns are replaced by defaults passed to the row reader.
 */
using System.Collections.Generic;
using System.Data;
using DataRowReader = AcuClient.RowValueReader;
using Net2CountedAccessMgr.DAOs;
using Resources;

namespace CounterAccess
{
    public class Net2DataLoader : AcuClient.AcuManager
    {
        public List<AccessLevelItem> GetAccessLevels()
        {
            List<AccessLevelItem> result = new List<AccessLevelItem>();
            string query = StringTable.GetString28();

            // Column 0 holds the name and column 1 the id; a null id becomes 0.
            foreach (DataRow row in base.QueryDb<QueryGetAllAccessLevels>(query).Tables[0].Rows)
            {
                AccessLevelItem accessLevel = new AccessLevelItem();
                accessLevel.AccessLevelName = DataRowReader.GetString(row, 0, StringTable.GetString29());
                accessLevel.AccessLevelId = DataRowReader.GetInt(row, 1, 0);
                result.Add(accessLevel);
            }
            return result;
        }

        public List<DoorControllerItem> GetDoorControllers()
        {
            List<DoorControllerItem> result = new List<DoorControllerItem>();
            string query = StringTable.GetString30();
            DataSet data = base.QueryDb<QueryGetDoorControllers>(query);

            // The name carries across rows. A sub-address 0 row sets it for every later row. A
            // sub-address 1 row always adds a controller. A sub-address 2 row adds one only if its
            // serial differs from the last sub-address 1 serial. Rows (100, A, 0), (100, -, 1),
            // (100, -, 2), (200, -, 2) give 100 and 200, both named A. Other sub-addresses are
            // skipped.
            int lastSerialNumber = -2;
            string peripheralName = StringTable.GetString5();

            foreach (DataRow row in data.Tables[0].Rows)
            {
                int subAddress = DataRowReader.GetInt(row, 2, 0);
                if (subAddress == 0)
                {
                    peripheralName = DataRowReader.GetString(row, 1, StringTable.GetString29());
                }
                else if (subAddress == 1)
                {
                    lastSerialNumber = DataRowReader.GetInt(row, 0, 0);
                    DoorControllerItem controller = new DoorControllerItem();
                    controller.SerialNumber = lastSerialNumber;
                    controller.PeripheralName = peripheralName;
                    result.Add(controller);
                }
                else if (subAddress == 2)
                {
                    int serialNumber = DataRowReader.GetInt(row, 0, -1);
                    if (serialNumber != lastSerialNumber)
                    {
                        DoorControllerItem controller = new DoorControllerItem();
                        controller.SerialNumber = serialNumber;
                        controller.PeripheralName = peripheralName;
                        result.Add(controller);
                    }
                }
            }

            // Sorted by name with a culture-aware comparison; List.Sort does not keep the original
            // order of equal names.
            result.Sort((first, second) => string.Compare(first.PeripheralName, second.PeripheralName));
            return result;
        }
    }
}
