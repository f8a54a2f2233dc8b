/*
 * Holds one shared descriptor object for each user record column, built once as static fields, and
 * groups those same objects into lists by kind for code that edits users. The name lookup and the
 * two setters all work on these instances, so a change made through SetPINLength or
 * SetUIFieldNames is seen through every list and by every caller afterwards. Only members of
 * AllEditableFields can be found by name or given a UI name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Admin;

namespace Net2Base.DAO
{
    
    public static class UserFields
    {
        public static IntUFP UserID = new IntUFP("UserID", false);
        public static StrUFP UserGUID = new StrUFP("UserGUID", 36, false);
        public static StrUFP FirstName = new StrUFP("FirstName", 50, true);
        public static StrUFP MiddleName = new StrUFP("MiddleName", 50, true);
        public static StrUFP Surname = new StrUFP("Surname", 50, true);

        public static StrUFP UserName = new StrUFP("UserName", 102, false);
        
        public static DateUFP ExpiryDate = new DateUFP("ExpiryDate", true);
        public static DateUFP ActivateDate = new DateUFP("ActivateDate", true);

        public static StrIntUFP PIN = new StrIntUFP("PIN", 4, true);

        public static StrUFP AccessLevelName = new StrUFP("AccessLevelName", 50, false);

        public static IntUFP DepartmentId = new IntUFP("DepartmentId", true);
        public static StrUFP DepartmentName = new StrUFP("DepartmentName", 50, false);

        public static BoolUFP Active = new BoolUFP("Active", true);

        public static StrUFP Telephone = new StrUFP("Telephone", 30, true);
        public static StrUFP Extension = new StrUFP("Extension", 10, true);
        public static StrUFP Fax = new StrUFP("Fax", 30, true);

        public static StrUFP Field1_100 = new StrUFP("Field1_100", 100, true);
        public static StrUFP Field2_100 = new StrUFP("Field2_100", 100, true);
        public static StrUFP Field3_50 = new StrUFP("Field3_50", 50, true);
        public static StrUFP Field4_50 = new StrUFP("Field4_50", 50, true);
        public static StrUFP Field5_50 = new StrUFP("Field5_50", 50, true);
        public static StrUFP Field6_50 = new StrUFP("Field6_50", 50, true);
        public static StrUFP Field7_50 = new StrUFP("Field7_50", 50, true);
        public static StrUFP Field8_50 = new StrUFP("Field8_50", 50, true);
        public static StrUFP Field9_50 = new StrUFP("Field9_50", 50, true);
        public static StrUFP Field10_50 = new StrUFP("Field10_50", 50, true);
        public static StrUFP Field11_50 = new StrUFP("Field11_50", 50, true);
        public static StrUFP Field12_50 = new StrUFP("Field12_50", 50, true);
        public static StrUFP Field13_Memo = new StrUFP("Field13_Memo", 1073741823, true);
        public static StrUFP Field14_50 = new StrUFP("Field14_50", 50, true);

        public static IntUFP StaffCategoryID = new IntUFP("StaffCategoryID", false);
        public static DateUFP LastUpdated = new DateUFP("LastUpdated", false);
        public static StrUFP LastKnownLocation = new StrUFP("LastKnownLocation", 100, false);
        public static DateUFP LastAccessTime = new DateUFP("LastAccessTime", false);

        public static BoolUFP AntiPassbackUser = new BoolUFP("AntiPassbackUser", true);
        public static BoolUFP AlarmUser = new BoolUFP("AlarmUser", true);

        /// <summary>
        /// Fields left out of this list, such as UserID, UserName, DepartmentId, LastUpdated and
        /// LastAccessTime, cannot be found by GetUserFieldPropertyByFieldName or relabelled by
        /// SetUIFieldNames.
        /// </summary>
        public static List<UFP> AllEditableFields = new List<UFP>
        {
            FirstName, MiddleName, Surname, 
            Telephone, 
            ExpiryDate, 
            Extension, 
            PIN, ActivateDate, 
            Active, Fax, AlarmUser, 
            AntiPassbackUser, Field1_100, Field2_100, Field3_50, Field4_50, Field5_50, Field6_50, 
            Field7_50, Field8_50, Field9_50, Field10_50, Field11_50, Field12_50, Field13_Memo, Field14_50
        };

        /// <summary>
        /// Holds the same instances as AllEditableFields, so a change made through one list shows
        /// up in the other.
        /// </summary>
        public static List<StrUFP> AllEditableStringFields = new List<StrUFP>
        {
            FirstName, MiddleName, Surname, Telephone, Extension, Fax, Field1_100, Field2_100, Field3_50, 
            Field4_50, Field5_50, Field6_50, Field7_50, Field8_50, Field9_50, Field10_50, Field11_50, Field12_50, 
            Field13_Memo, Field14_50
        };

        public static List<UFP> AllEditableBooleanFields = new List<UFP>
        {
            Active, AlarmUser, AntiPassbackUser
        };

        /// <summary>
        /// DepartmentId is listed here but not in AllEditableFields, so
        /// GetUserFieldPropertyByFieldName("DepartmentId") returns null and SetUIFieldNames never
        /// gives it a UI name.
        /// </summary>
        public static List<UFP> AllEditableIntFields = new List<UFP>
        {
            DepartmentId
        };

        public static List<UFP> AllEditableDateTimeFields = new List<UFP>
        {
            ActivateDate, ExpiryDate
        };

        /// <summary>
        /// The match ignores case, so "firstname" finds FirstName. The first match wins, and the
        /// result is null when no editable field has that name.
        /// </summary>
        public static UFP GetUserFieldPropertyByFieldName(string fieldName)
        {
            return AllEditableFields.FirstOrDefault(x => string.Equals(x.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        public static void SetPINLength(int pinLength)
        {
            // Changes the one shared PIN instance, so the new length is seen wherever PIN is used,
            // including through AllEditableFields.
            PIN.MaxLength = pinLength;
        }

        public static void SetUIFieldNames(List<TextItem> lstFI)
        {
            foreach (TextItem fi in lstFI)
            {
                // Unlike GetUserFieldPropertyByFieldName, this match is case-sensitive: a key of
                // "firstname" labels nothing.
                UFP uFieldProp = AllEditableFields.FirstOrDefault(x => x.FieldName.Equals(fi.Key));
                // Keys with no matching editable field are skipped. If a key appears twice, the
                // value from the later item is the one kept.
                if (uFieldProp != null)
                {
                    uFieldProp.UIFieldName = fi.Value;
                }
            }
        }
    }
}
