using System.Collections.Generic;
using System.Data;
using b;
using C;
using Net2CountedAccessMgr.DAOs;
using Resources;

namespace CounterAccess
{
    public class Net2DataLoader : DataAccessBase
    {
        public List<AccessLevelItem> GetAccessLevels()
        {
            List<AccessLevelItem> result = new List<AccessLevelItem>();
            string query = StringTable.GetString28();

            foreach (DataRow row in base.ExecuteQuery<QueryGetAllAccessLevels>(query).Tables[0].Rows)
            {
                AccessLevelItem accessLevel = new AccessLevelItem();
                accessLevel.AccessLevelName = DataRowReader.GetValue(row, 0, StringTable.GetString29());
                accessLevel.AccessLevelId = DataRowReader.GetValue(row, 1, 0);
                result.Add(accessLevel);
            }
            return result;
        }

        public List<DoorControllerItem> GetDoorControllers()
        {
            List<DoorControllerItem> result = new List<DoorControllerItem>();
            string query = StringTable.GetString30();
            DataSet data = base.ExecuteQuery<QueryGetDoorControllers>(query);

            int lastSerialNumber = -2;
            string peripheralName = StringTable.GetString5();

            foreach (DataRow row in data.Tables[0].Rows)
            {
                int subAddress = DataRowReader.GetValue(row, 2, 0);
                if (subAddress == 0)
                {
                    peripheralName = DataRowReader.GetValue(row, 1, StringTable.GetString29());
                }
                else if (subAddress == 1)
                {
                    lastSerialNumber = DataRowReader.GetValue(row, 0, 0);
                    DoorControllerItem controller = new DoorControllerItem();
                    controller.SerialNumber = lastSerialNumber;
                    controller.PeripheralName = peripheralName;
                    result.Add(controller);
                }
                else if (subAddress == 2)
                {
                    int serialNumber = DataRowReader.GetValue(row, 0, -1);
                    if (serialNumber != lastSerialNumber)
                    {
                        DoorControllerItem controller = new DoorControllerItem();
                        controller.SerialNumber = serialNumber;
                        controller.PeripheralName = peripheralName;
                        result.Add(controller);
                    }
                }
            }

            result.Sort((first, second) => string.Compare(first.PeripheralName, second.PeripheralName));
            return result;
        }
    }
}
