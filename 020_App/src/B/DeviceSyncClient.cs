using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using a;
using AcuClient;
using App.Callbacks;
using App.Grid;
using Net2Base.DAO;
using Net2Base.Net2Proxy;
using Net2EventTypes = Net2Base.Net2Proxy.EventViewEnums.Net2EventTypes;

namespace B
{
    // The parking service's side of Net2 (over AcuManager): events, door controllers, IO boards, car park areas and their counts.
    // A car park area is a Net2 area with a counter user (FirstName "Car park", Surname the area name) in the department of the users
    // who park there; capacity, reporting and intercom per counter user are in the application setting Net2Parking/Areas, the counts in Net2Parking/Counts.
    public class DeviceSyncClient
    {
        public const string Application = "Net2Parking", AreasSetting = "Areas", CountsSetting = "Counts", CounterUserFirstName = "Car park";
        public const string CounterUsersSql = "SELECT u.UserID, u.Surname, u.DepartmentID, a.AreaID FROM UsersEx u JOIN Areas a ON a.AreaName = u.Surname WHERE u.FirstName = '" + CounterUserFirstName + "'";
        private const int DoorOpenTime = 5000;
        private readonly AcuManager m_net2;
        private readonly List<int> m_monitored = new List<int>();
        private readonly object m_countLock = new object();
        private Dictionary<int, int> m_readers = new Dictionary<int, int>();

        public DeviceSyncClient(AcuManager net2, AcuEventHandler onEvent, EventHandler onReconnect)
        {
            m_net2 = net2;
            m_net2.AddAcuEventListener(onEvent);
            m_net2.RegisterReconnectedListener(() => onReconnect(this, EventArgs.Empty));
        }

        // Receives the events of these door controllers only
        public void A(List<int> controllers)
        {
            foreach (int id in m_monitored.Except(controllers).ToList())
            {
                m_net2.StopMonitoringAcu(id);
                m_monitored.Remove(id);
            }
            foreach (int id in controllers.Except(m_monitored).ToList())
            {
                if (!m_net2.MonitorAcu(id))
                    throw new SyncException(string.Format("Door controller {0} can't be monitored: {1}", id, m_net2.GetLastError));
                m_monitored.Add(id);
            }
        }

        public bool a() { return m_net2.IsConnected; }

        public AcuManager A() { return m_net2; }

        // The IO boards with the names of their inputs
        public List<ControllerRecord> F()
        {
            List<ControllerRecord> boards = new List<ControllerRecord>();
            foreach (IoBoard io in m_net2.GetIoBoardList() ?? new List<IoBoard>())
            {
                ControllerRecord board = new ControllerRecord(io.A(), io.B());
                foreach (DataRow row in m_net2.GetIoBoardInputs(io.A()).Tables[0].Rows)
                {
                    int input = RowValueReader.GetInt(row, 0, 0) - 1;
                    if (input >= 0 && input < board.b()) board.B(input, RowValueReader.GetString(row, 1));
                }
                boards.Add(board);
            }
            return boards;
        }

        // Reads the states of the IO boards' inputs
        public void A(List<DoorSlotSet> boards)
        {
            foreach (DoorSlotSet board in boards) A(board);
        }

        public void A(ControllerRecord board)
        {
            foreach (DataRow row in m_net2.GetIoBoardInputs(board.A()).Tables[0].Rows)
            {
                int input = RowValueReader.GetInt(row, 0, 0) - 1;
                if (input >= 0 && input < board.b()) board.A(input, RowValueReader.GetBool(row, 2, false));
            }
        }

        // The door controllers with a reader in use; reader ids are kept for c(int)
        public Dictionary<int, DeviceRecord> B()
        {
            Dictionary<int, DeviceRecord> devices = m_net2.GetDeviceRecords().Where(d => d.Value.ToDirectionIsUsed || d.Value.FromDirectionIsUsed).ToDictionary(d => d.Key, d => d.Value);
            Dictionary<int, int> readers = new Dictionary<int, int>();
            foreach (DeviceRecord device in devices.Values)
            {
                readers[device.ToReaderId] = device.SerialNumber;
                readers[device.FromReaderId] = device.SerialNumber;
            }
            m_readers = readers;
            return devices;
        }

        // The car park areas of the door controllers; a door controller counts for the area its inside reader leads into
        public void A(AccessSnapshot snapshot, Dictionary<int, DeviceRecord> devices)
        {
            Dictionary<int, AreaConfig> configs = Configs();
            Dictionary<int, AreaState> areas = new Dictionary<int, AreaState>();
            foreach (DataRow row in Rows(CounterUsersSql))
            {
                int user = RowValueReader.GetInt(row, 0, -1), area = RowValueReader.GetInt(row, 3, -1);
                AreaConfig config;
                if (configs.TryGetValue(user, out config) && !areas.ContainsKey(area))
                    areas.Add(area, new AreaState(user, RowValueReader.GetInt(row, 2, 0), area, RowValueReader.GetString(row, 1), config));
            }
            foreach (DeviceRecord device in devices.Values)
            {
                AreaState state;
                if (!areas.TryGetValue(device.ToDirectionIsUsed && !device.ToOutsideWorld ? device.ToAreaId : device.FromAreaId, out state))
                    continue;
                bool toExit = device.GetAccessToOutsideWorldBasedOnSubAddress(1), fromExit = device.GetAccessToOutsideWorldBasedOnSubAddress(2);
                state.AddDevice(device.SerialNumber, toExit, fromExit);
                if ((toExit || !device.ToDirectionIsUsed) && (fromExit || !device.FromDirectionIsUsed))
                    state.g().Add(device.SerialNumber);
                ControllerDevice controller = ControllerDevice.FromRecord(device);
                controller.ReaderSlot = device.ToReaderId;
                controller.AreaSlot = device.FromReaderId;
                snapshot.Register(controller, state);
            }
        }

        // Count and capacity per counter user
        public Dictionary<int, Tuple<int, int>> C()
        {
            Dictionary<int, int> counts = Counts();
            return Configs().ToDictionary(c => c.Key, c => Tuple.Create(counts.ContainsKey(c.Key) ? counts[c.Key] : 0, c.Value.Capacity));
        }

        // The areas holding more cars than they have room for
        public List<string> c()
        {
            Dictionary<int, Tuple<int, int>> counts = C();
            return Rows(CounterUsersSql).Cast<DataRow>().Where(r => counts.ContainsKey(RowValueReader.GetInt(r, 0, -1)))
                .Where(r => counts[RowValueReader.GetInt(r, 0, -1)].Item1 > counts[RowValueReader.GetInt(r, 0, -1)].Item2).Select(r => RowValueReader.GetString(r, 1)).ToList();
        }

        // Writes the area's count to Net2
        public void a(AreaState area)
        {
            lock (m_countLock)
            {
                Dictionary<int, int> counts = Counts();
                counts[area.A()] = area.E();
                if (!m_net2.SetJsonSetting(Application, CountsSetting, counts))
                    throw new SyncException(string.Format("The count of {0} can't be written: {1}", area.b(), m_net2.GetLastError));
            }
        }

        // Reads when each card was last let through at the area's door controllers (last day)
        public void A(AreaState area)
        {
            Dictionary<int, DateTime> uses = new Dictionary<int, DateTime>();
            if (area.H().Count > 0)
            {
                foreach (DataRow row in Rows("SELECT CardNumber, MAX(EventTime) FROM EventsEx WHERE EventTypeID IN (20, 26) AND SerialNumber IN ({0}) AND EventTime >= '{1}' AND CardNumber IS NOT NULL GROUP BY CardNumber",
                    string.Join(",", area.H()), DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)))
                    uses[RowValueReader.GetInt(row, 0, 0)] = Time(row, 1);
            }
            area.a(uses);
        }

        // The car park area of the user's department
        public ReaderInfo A(int user)
        {
            DataRowCollection rows = Rows("SELECT a.AreaID FROM UsersEx u JOIN UsersEx c ON c.DepartmentID = u.DepartmentID AND c.FirstName = '" + CounterUserFirstName + "' JOIN Areas a ON a.AreaName = c.Surname WHERE u.UserID = {0}", user);
            return new ReaderInfo(rows.Count > 0 ? RowValueReader.GetInt(rows[0], 0, -1) : -1);
        }

        // An active Net2 user
        public bool a(int user) { return Flag("SELECT Active FROM UsersEx WHERE UserID = {0}", user); }

        // A card reported lost
        public bool b(int card) { return Flag("SELECT LostCard FROM Cards WHERE CardNumber = {0}", card); }

        // The controller of the reader is reachable
        public bool c(int reader)
        {
            int device;
            return m_readers.TryGetValue(reader, out device) && m_net2.IsAcuAccessible(device);
        }

        // null when the user's access level or department is the access group; else the door controllers where he may leave (none: any)
        public List<int> A(string group, int user)
        {
            DataRowCollection rows = Rows("SELECT AccessLevelName, DepartmentName FROM UsersEx WHERE UserID = {0}", user);
            bool member = rows.Count > 0 && (string.Equals(RowValueReader.GetString(rows[0], 0), group, StringComparison.OrdinalIgnoreCase)
                || string.Equals(RowValueReader.GetString(rows[0], 1), group, StringComparison.OrdinalIgnoreCase));
            return member ? null : new List<int>();
        }

        // The user's last event of these types at these door controllers
        public EntryBase A(int user, List<int> devices, List<int> eventTypes)
        {
            DataRowCollection rows = Rows("SELECT TOP 1 EventTime, SerialNumber, SubAddress FROM EventsEx WHERE UserID = {0} AND SerialNumber IN ({1}) AND EventTypeID IN ({2}) ORDER BY EventID DESC",
                user, string.Join(",", devices.DefaultIfEmpty(-1)), string.Join(",", eventTypes));
            if (rows.Count == 0) return null;
            return new IdleEntry(null, user, 0, RowValueReader.GetInt(rows[0], 1, 0), (short)RowValueReader.GetInt(rows[0], 2, 0), 0, Time(rows[0], 0), null);
        }

        public string B(int user)
        {
            DataRowCollection rows = Rows("SELECT UserName FROM UsersEx WHERE UserID = {0}", user);
            return rows.Count > 0 ? RowValueReader.GetString(rows[0], 0) : user.ToString();
        }

        // The card number (caller) of a Net2 event
        public int D(int eventId)
        {
            DataRowCollection rows = Rows("SELECT CardNumber FROM EventsEx WHERE EventID = {0}", eventId);
            return rows.Count > 0 ? RowValueReader.GetInt(rows[0], 0, -1) : -1;
        }

        public void A(Net2EventTypes type, int device, int subAddress, int user, int card, string details)
        {
            m_net2.AddEventRecord(type, (EventViewEnums.Net2EventSubTypes)0, device, (short)subAddress, user > 0 ? user.ToString() : null, card, details, 0, 0, 0, 0);
        }

        // Opens the barrier (relay 1)
        public void C(int device)
        {
            m_net2.ControlDoor(device, 0, 1, DoorOpenTime);
        }

        // Opens relay 2 for a while
        public void A(int device, int milliseconds)
        {
            m_net2.ControlDoor(device, 1, 1, milliseconds);
        }

        private Dictionary<int, AreaConfig> Configs()
        {
            return m_net2.GetJsonSetting<Dictionary<int, AreaConfig>>(Application, AreasSetting) ?? new Dictionary<int, AreaConfig>();
        }

        private Dictionary<int, int> Counts()
        {
            return m_net2.GetJsonSetting<Dictionary<int, int>>(Application, CountsSetting) ?? new Dictionary<int, int>();
        }

        private DataRowCollection Rows(string sql, params object[] args)
        {
            DataSet ds = m_net2.QueryDb<Dictionary<string, string>>(args.Length > 0 ? string.Format(sql, args) : sql);
            if (ds == null)
                throw new SyncException(m_net2.GetLastError);
            return ds.Tables[0].Rows;
        }

        private bool Flag(string sql, int id)
        {
            DataRowCollection rows = Rows(sql, id);
            string value = rows.Count > 0 ? RowValueReader.GetString(rows[0], 0) : null;
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        private static DateTime Time(DataRow row, int column)
        {
            return DateTime.Parse(RowValueReader.GetString(row, column), CultureInfo.InvariantCulture);
        }
    }

    // Runs a garbage collection of the given generation (at start and every five minutes)
    public class SessionKeeper
    {
        private readonly int generation;

        public SessionKeeper(int generation) { this.generation = generation; }

        public void A() { GC.Collect(generation, GCCollectionMode.Optimized); }
    }
}
