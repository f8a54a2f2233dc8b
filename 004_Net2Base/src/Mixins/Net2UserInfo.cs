/*
 * Holds one user's record: names, dates, PIN, access level, department, contact numbers, flags and
 * fourteen free-text custom fields. Values can be read and written by property name through
 * reflection, with type conversion on the write side and, for strings, truncation to a length
 * limit plus a logged warning. GetFieldLengthByName supplies per-name limits for such writes.
 * Custom fields also travel as arrays in two layouts: 14 entries 0-based, or 15 entries with an
 * unused slot 0 so that GetCustomFieldIndex results index it directly.
 */
using System;

using log4net;

namespace Net2Base.DAO
{
    /// <summary>
    ///     Data Access Object class for a Net² user.
    /// </summary>
    public class Net2UserInfo
    {
        #region Static properties

        /// <summary>
        /// Re-parsed from the fixed text on every access using the invariant culture, so the
        /// machine's locale has no effect; a failed parse would return DateTime.MinValue instead of
        /// throwing.
        /// </summary>
        public static DateTime NEVER_EXPIRES_DATE => DateTime.TryParseExact("1753-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss",
            System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None,
            out DateTime date) ? date : DateTime.MinValue;

        /// <summary>
        /// Built the same way as NEVER_EXPIRES_DATE, with the same DateTime.MinValue fallback.
        /// </summary>
        public static DateTime SMALLEST_START_DATE => DateTime.TryParseExact("1999-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss",
            System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None,
            out DateTime date) ? date : DateTime.MinValue;

        #endregion

        #region Public properties

        public int UserId { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string Surname { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public DateTime? ActivationDate { get; set; }

        public string PinCode { get; set; }

        public string AccessLevelName { get; set; }

        public int AccessLevelId { get; set; }

        public int DepartmentId { get; set; }

        public string DepartmentName { get; set; }

        public string Telephone { get; set; }

        public string Extension { get; set; }

        public string Fax { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// Field1_100 to Field14_50 are the custom fields; each suffix matches what
        /// GetFieldLengthByName returns for that name: 100, 50, or the larger memo limit.
        /// </summary>
        public string Field1_100 { get; set; }

        public string Field2_100 { get; set; }

        public string Field3_50 { get; set; }

        public string Field4_50 { get; set; }

        public string Field5_50 { get; set; }

        public string Field6_50 { get; set; }

        public string Field7_50 { get; set; }

        public string Field8_50 { get; set; }

        public string Field9_50 { get; set; }

        public string Field10_50 { get; set; }

        public string Field11_50 { get; set; }

        public string Field12_50 { get; set; }

        public string Field13_Memo { get; set; }

        public string Field14_50 { get; set; }

        public bool AntiPassbackUser { get; set; }

        public bool AlarmUser { get; set; }

        public bool LockDownUser { get; set; }

        public bool IsSynced { get; set; }

        public bool IsHandled { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        ///     Empty default constructor
        /// </summary>
        public Net2UserInfo()
        {
            // -1 marks a record without a real id; GetFullName renders it as "[new user]".
            UserId = -1;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="userId">unique user's id</param>
        public Net2UserInfo(int userId)
        {
            UserId = userId;
        }

        /// <summary>
        ///     Clone this instance
        /// </summary>
        /// <returns>clone of this instance</returns>
        public Net2UserInfo Clone()
        {
            // UserId goes through the id constructor and the rest are copied by assignment;
            // strings end up as shared references, and nullable dates and numbers are copied by
            // value.
            return new Net2UserInfo(UserId)
            {
                AccessLevelId = AccessLevelId,
                AccessLevelName = AccessLevelName,
                ActivationDate = ActivationDate,
                Active = Active,
                AlarmUser = AlarmUser,
                AntiPassbackUser = AntiPassbackUser,
                DepartmentId = DepartmentId,
                DepartmentName = DepartmentName,
                ExpiryDate = ExpiryDate,
                Extension = Extension,
                Fax = Fax,
                FirstName = FirstName,
                Field10_50 = Field10_50,
                Field11_50 = Field11_50,
                Field12_50 = Field12_50,
                Field13_Memo = Field13_Memo,
                Field14_50 = Field14_50,
                Field1_100 = Field1_100,
                Field2_100 = Field2_100,
                Field3_50 = Field3_50,
                Field4_50 = Field4_50,
                Field5_50 = Field5_50,
                Field6_50 = Field6_50,
                Field7_50 = Field7_50,
                Field8_50 = Field8_50,
                Field9_50 = Field9_50,
                IsHandled = IsHandled,
                IsSynced = IsSynced,
                LockDownUser = LockDownUser,
                MiddleName = MiddleName,
                PinCode = PinCode,
                Surname = Surname,
                Telephone = Telephone
            };
        }

        #endregion

        #region Static methods

        /// <summary>
        ///     returns the maximum length in bytes for a field by passing the fieldname.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static int GetFieldLengthByName(string fieldName)
        {
            // Matching is exact and case-sensitive; any unlisted name, including null, falls to
            // 50. Example: "Fax" gives 30, "Field7_50" gives 50.
            switch (fieldName)
            {
                case "Pincode":
                    return 8;
                case "Extension":
                    return 10;
                case "Telephone":
                case "Fax":
                    return 30;
                case "Field13_Memo":
                    return 1073741823;
                case "Field1_100":
                case "Field2_100": return 100;
                default:
                    return 50;
            }
        }

        /// <summary>
        /// Used only by SetValueByFieldName to report truncated values.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger("NUI");

        /// <summary>
        ///     Returns customfield indexnumber by name. Note that index numbering has to be changed to 0-indexed for customfield index
        /// </summary>
        /// <param name="customFieldName"></param>
        /// <returns></returns>
        public static int GetCustomFieldIndex(string customFieldName)
        {
            // Returns 1 to 14. Example: "Field10_50" gives 10, which is element 9 of
            // GetCustomFieldValues but element 10 of GetCustomFieldValuesNoZero. Any other name,
            // including null, throws.
            switch (customFieldName)
            {
                case "Field1_100":
                    return 1;
                case "Field2_100":
                    return 2;
                case "Field3_50":
                    return 3;
                case "Field4_50":
                    return 4;
                case "Field5_50":
                    return 5;
                case "Field6_50":
                    return 6;
                case "Field7_50":
                    return 7;
                case "Field8_50":
                    return 8;
                case "Field9_50":
                    return 9;
                case "Field10_50":
                    return 10;
                case "Field11_50":
                    return 11;
                case "Field12_50":
                    return 12;
                case "Field13_Memo":
                    return 13;
                case "Field14_50":
                    return 14;
                default:
                    throw new Exception(string.Format("'{0}' is not recognized as a Custom fieldname!", customFieldName));
            } // switch (customFieldName)
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     get fullname, with quotes
        /// </summary>
        /// <param name="longForm">If true, the Net2 userId is included</param>
        /// <returns>The fullname of this user </returns>
        public string GetFullName(bool longForm = true)
        {
            // Always quotes the name parts; a call with no arguments or a single bool resolves to
            // this overload.
            return GetFullName(true, longForm);
        }

        /// <summary>
        ///     Get the fullname as a descriptive string
        /// </summary>
        /// <returns>A string with the fullname of the usere</returns>
        public string GetFullName(bool withQuotes, bool longForm)
        {
            // Parts are collected, then joined with single spaces, so null or empty name parts
            // leave no gaps.
            var arr = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(FirstName))
            {
                if (withQuotes)
                    arr.Add("'" + FirstName + "'");
                else
                    arr.Add(FirstName);
            }

            if (!string.IsNullOrEmpty(MiddleName))
            {
                if (withQuotes)
                    arr.Add("'" + MiddleName + "'");
                else
                    arr.Add(MiddleName);
            }

            if (!string.IsNullOrEmpty(Surname))
            {
                if (withQuotes)
                    arr.Add("'" + Surname + "'");
                else
                    arr.Add(Surname);
            }

            // The id part starts with a comma but is still joined with a space: FirstName "Ann",
            // Surname "Lee", UserId 7 give "'Ann' 'Lee' , UserId: 7". With no names and longForm
            // false the result is an empty string.
            if (longForm)
            {
                if (UserId == -1)
                    arr.Add(", [new user]");
                else
                    arr.Add(string.Format(", UserId: {0}", UserId));
            }


            return string.Join(" ", arr.ToArray());
        }

        public string GetStrValueFromFieldName(string fieldName)
        {
            // Null when the property is unknown, unreadable or holds null; otherwise the value's
            // ToString, so dates follow the current culture and bools give "True" or "False".
            var ret = GetRawValueFromFieldName(fieldName);
            if (ret != null) return ret.ToString();

            return null;
        }

        public int GetIntValueFromFieldName(string fieldName, int defaultValue = -1)
        {
            var val = GetRawValueFromFieldName(fieldName);
            if (val != null)
            {
                // A non-null int? property boxes to a plain int, so it matches here too.
                if (val is int) return (int) val;

                if (val is string)
                {
                    // String values are parsed: "42" gives 42, while "abc", or a value of another
                    // type such as bool or DateTime, falls through to defaultValue.
                    if (int.TryParse(val as string, out var valueAsInt)) return valueAsInt;
                }
            }

            return defaultValue;
        }

        public object GetRawValueFromFieldName(string fieldName)
        {
            // The lookup uses the exact, case-sensitive name of a public property on the runtime
            // type.
            var pi = GetType().GetProperty(fieldName);
            if (pi != null && pi.CanRead) return pi.GetValue(this, null);

            return null;
        }

        public bool SetValueByFieldName(object value, string fieldName, int maxFieldLength = 50)
        {
            // Returns false and changes nothing when the name matches no writable public property.
            var pi = GetType().GetProperty(fieldName);
            if (pi != null && pi.CanWrite)
            {
                var newval = default(object);
                // A string bound for a bool property goes through AcuClient.BG.B. Any other
                // non-null value is converted with Convert.ChangeType to the property type, or to
                // its underlying type for a nullable property: "12" into DepartmentId becomes 12.
                // A value that cannot be converted throws instead of returning false.
                if (pi.PropertyType == typeof(bool) && value is string)
                    newval = AcuClient.BG.B(value);
                else
                    newval = value == null ? null : Convert.ChangeType(value, Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType);
                // trim to max length
                if (newval is string && ((string) newval).Length > maxFieldLength)
                {
                    // Truncation runs after conversion and keeps the first maxFieldLength
                    // characters; with the default limit, a 60-character string keeps 50. Any
                    // other limit, such as GetFieldLengthByName's result, must be passed in.
                    newval = ((string) newval).Substring(0, maxFieldLength);
                    m_logger.WarnFormat("UFProp: {0} is truncated from: '{1}' to: '{2}'", fieldName, value, newval);
                }

                pi.SetValue(this, newval, null);
                return true;
            }

            return false;
        }

        public static string[] GetEmptyCustomFieldValues()
        {
            // Fifteen nulls, the 15-entry shape SetCustomFieldValues accepts, with slot 0 ignored.
            return new string[15];
        }

        public string[] GetCustomFieldValues()
        {
            // Zero-based: element i holds custom field i+1, for 14 entries in all.
            return new[]
            {
                Field1_100,
                Field2_100,
                Field3_50,
                Field4_50,
                Field5_50,
                Field6_50,
                Field7_50,
                Field8_50,
                Field9_50,
                Field10_50,
                Field11_50,
                Field12_50,
                Field13_Memo,
                Field14_50
            };
        }

        public string[] GetCustomFieldValuesNoZero()
        {
            // Slot 0 is always null, so element n holds custom field n, matching
            // GetCustomFieldIndex.
            return new string[] {null,Field1_100, Field2_100, Field3_50, Field4_50, Field5_50, Field6_50,
                                Field7_50, Field8_50, Field9_50, Field10_50, Field11_50, Field12_50, Field13_Memo, Field14_50 };
        }

        public void SetCustomFieldValues(string[] values)
        {
            // Only lengths 14 and 15 are handled; null or any other length returns without
            // changing a field. No truncation is applied here.
            if (values != null)
                if (values.Length == 14)
                {
                    Field1_100 = values[0];
                    Field2_100 = values[1];
                    Field3_50 = values[2];
                    Field4_50 = values[3];
                    Field5_50 = values[4];
                    Field6_50 = values[5];
                    Field7_50 = values[6];
                    Field8_50 = values[7];
                    Field9_50 = values[8];
                    Field10_50 = values[9];
                    Field11_50 = values[10];
                    Field12_50 = values[11];
                    Field13_Memo = values[12];
                    Field14_50 = values[13];
                }
                else if(values.Length == 15)
                {
                    // values[0] is skipped, so arrays from GetCustomFieldValuesNoZero or
                    // GetEmptyCustomFieldValues round-trip.
                    Field1_100 = values[1];
                    Field2_100 = values[2];
                    Field3_50 = values[3];
                    Field4_50 = values[4];
                    Field5_50 = values[5];
                    Field6_50 = values[6];
                    Field7_50 = values[7];
                    Field8_50 = values[8];
                    Field9_50 = values[9];
                    Field10_50 = values[10];
                    Field11_50 = values[11];
                    Field12_50 = values[12];
                    Field13_Memo = values[13];
                    Field14_50 = values[14];
                }
        }

        public bool SetFieldValueByName(string field, string value)
        {
            // Only the fourteen custom field names are handled, with exact case; any other name
            // returns false and nothing changes. Unlike SetValueByFieldName, the value is stored
            // untrimmed.
            switch (field)
            {
                case "Field1_100":
                    Field1_100 = value;
                    return true;
                case "Field2_100":
                    Field2_100 = value;
                    return true;
                case "Field3_50":
                    Field3_50 = value;
                    return true;
                case "Field4_50":
                    Field4_50 = value;
                    return true;
                case "Field5_50":
                    Field5_50 = value;
                    return true;
                case "Field6_50":
                    Field6_50 = value;
                    return true;
                case "Field7_50":
                    Field7_50 = value;
                    return true;
                case "Field8_50":
                    Field8_50 = value;
                    return true;
                case "Field9_50":
                    Field9_50 = value;
                    return true;
                case "Field10_50":
                    Field10_50 = value;
                    return true;
                case "Field11_50":
                    Field11_50 = value;
                    return true;
                case "Field12_50":
                    Field12_50 = value;
                    return true;
                case "Field13_Memo":
                    Field13_Memo = value;
                    return true;
                case "Field14_50":
                    Field14_50 = value;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Same as the 15-entry branch of SetCustomFieldValues; a 14-entry array is ignored here.
        /// </summary>
        [Obsolete("SetCustomFieldValuesNoZero is deprecated, please use SetCustomFieldValues() instead.")]
        public void SetCustomFieldValuesNoZero(string[] values)
        {
            if (values != null)
                if (values.Length == 15)
                {
                    Field1_100 = values[1];
                    Field2_100 = values[2];
                    Field3_50 = values[3];
                    Field4_50 = values[4];
                    Field5_50 = values[5];
                    Field6_50 = values[6];
                    Field7_50 = values[7];
                    Field8_50 = values[8];
                    Field9_50 = values[9];
                    Field10_50 = values[10];
                    Field11_50 = values[11];
                    Field12_50 = values[12];
                    Field13_Memo = values[13];
                    Field14_50 = values[14];
                }
        }


        #endregion
    }
}
