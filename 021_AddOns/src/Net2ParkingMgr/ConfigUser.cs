using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using a;
using AcuClient;
using B;
using Net2Base.DAO;
using ParkingControls;

namespace Net2ParkingMgr.Controller
{
    // The manager's Net2 connection: door controllers, IO boards, departments, car park areas and the operators' view of the counter users
    public class ConfigUser : AcuManager
    {
        private const string HideSetting = "HideCounterUsers";

        public Dictionary<int, DeviceRecord> GetDevices()
        {
            return GetDeviceRecords();
        }

        public List<ComboItem> GetAllIOBoards()
        {
            return (GetIoBoardList() ?? new List<IoBoard>()).Select(b => new ComboItem(b.A(), b.B())).ToList();
        }

        public List<Department> GetAllDepartments()
        {
            return GetDepartments().Tables[0].Rows.Cast<DataRow>().Select(r => new Department(RowValueReader.GetInt(r, 0, 0), RowValueReader.GetString(r, 1))).ToList();
        }

        // Copies of the door controllers with a reader into or out of the car park area of the department (its counter user's area)
        public Dictionary<int, DeviceRecord> GetDevicesForDepartment(int departmentId, Dictionary<int, DeviceRecord> devices)
        {
            List<int> areas = GetCounterUsers().Rows.Cast<DataRow>().Where(r => RowValueReader.GetInt(r, 2, 0) == departmentId).Select(r => RowValueReader.GetInt(r, 3, -1)).ToList();
            return devices.Where(d => areas.Contains(d.Value.ToAreaId) || areas.Contains(d.Value.FromAreaId)).ToDictionary(d => d.Key, d => d.Value.GetClone<DeviceRecord>());
        }

        // Counter users: id, area name, department, Net2 area
        public DataTable GetCounterUsers()
        {
            return QueryDb<Dictionary<string, string>>(DeviceSyncClient.CounterUsersSql).Tables[0];
        }

        public Dictionary<int, AreaConfig> GetAreaConfigs()
        {
            return GetJsonSetting<Dictionary<int, AreaConfig>>(DeviceSyncClient.Application, DeviceSyncClient.AreasSetting) ?? new Dictionary<int, AreaConfig>();
        }

        public void SetAreaConfigs(Dictionary<int, AreaConfig> configs)
        {
            if (!SetJsonSetting(DeviceSyncClient.Application, DeviceSyncClient.AreasSetting, configs))
                throw new InvalidOperationException(GetLastError);
        }

        // Each operator and whether he sees the counter users
        public new List<CounterUser> GetOperators()
        {
            return base.GetOperators().Select(o => new CounterUser(o.Key, o.Value, !Hidden(GetApplicationSetting(DeviceSyncClient.Application, HideSetting, o.Value)))).ToList();
        }

        public void SetHideCounterUsers(bool hide)
        {
            foreach (string name in base.GetOperators().Values)
                SetApplicationSetting(DeviceSyncClient.Application, HideSetting, name, new byte[] { (byte)(hide ? 1 : 0) });
        }

        private static bool Hidden(byte[] value)
        {
            return value != null && value.Length > 0 && value[0] == 1;
        }
    }

    // An operator and whether the counter users are shown to him
    public class CounterUser
    {
        private readonly int id;
        private readonly string name;
        private readonly bool visible;

        public CounterUser(int id, string name, bool visible)
        {
            this.id = id;
            this.name = name;
            this.visible = visible;
        }

        public bool IsCounterUser() { return visible; }
    }
}
