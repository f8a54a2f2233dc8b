using System;
using System.Globalization;
using AcuClient;
using Net2Base.DAO;
using Newtonsoft.Json.Linq;

namespace Net2AzureSyncServer.DAOs
{
    // Id and name of a department, a PIN owner or a generated access level
    public class DepartmentRef
    {
        private int m_id;
        private string m_name;

        public DepartmentRef() : this(0, "")
        {
        }

        public DepartmentRef(int id, string name)
        {
            m_id = id;
            m_name = name;
        }

        public int GetId() { return m_id; }
        public string GetName() { return m_name; }
        public void SetId(int id) { m_id = id; }
        public void Set(string name) { m_name = name; }
        public void SetName(string name) { m_name = name; }
        public void SetAccessLevelId(int id) { m_id = id; }
    }

    // Dates and field lengths of Net2 users; MARKER_STRING starts the names of generated (merged) access levels
    public static class DateDefaults
    {
        public const string MARKER_STRING = "DR_AL_";

        public static DateTime GetMinimumDateTime() { return Net2UserInfo.SMALLEST_START_DATE; }
        public static DateTime GetMaximumDateTime() { return Net2UserInfo.NEVER_EXPIRES_DATE; }
        public static DateTime GetServerMaxDate() { return Net2UserInfo.NEVER_EXPIRES_DATE; }
        public static int GetDestinationFldLength(string net2Field) { return Net2UserInfo.GetFieldLengthByName(net2Field); }
    }

    // Values of Graph properties (JSON tokens or text) as .NET values
    public static class ValueConverter
    {
        public static T ConvertTo<T>(object value)
        {
            if (value is JToken token)
            {
                return token.ToObject<T>();
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static T ReadAs<T>(object value)
        {
            try
            {
                return ConvertTo<T>(value);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static bool ParseBool(string value) { return BG.B(value); }
    }

    public static class StringHandling
    {
        // Text for a quoted SQL literal
        public static string ProperEscape(string text) { return text == null ? "" : text.Replace("'", "''"); }
    }

    public class Net2AzureSyncException : Exception
    {
        public Net2AzureSyncException(string message) : base(message) { }
    }

    public class Net2AzureSyncNonCriticalException : Exception
    {
        public Net2AzureSyncNonCriticalException(string message) : base(message) { }
    }

    // Rows of the repository's queries; the columns are read by position, so the order of the properties matters
    public class QueryGetUserNameIdByPIN
    {
        public int? UserID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string PIN { get; set; }
    }

    public class QueryGetUserId
    {
        public int? UserID { get; set; }
    }

    public class QueryGetUserCards
    {
        public string CardNumber { get; set; }
        public int? CardTypeID { get; set; }
        public int? UserID { get; set; }
    }

    public class QueryGetUserLicencePlates
    {
        public string VehicleIndex { get; set; }
        public int? CardTypeID { get; set; }
        public int? UserID { get; set; }
    }
}
