/*
 * Extends the base Net2 user record with sync data (image, cards, access-level set, reader areas
 * and a sync stage) and compares two versions of a user. Two flags fixed in the constructor
 * control how access levels take part in the comparisons. Access levels count only when
 * access-level syncing is on: as an unordered list of names when advanced permissions are on,
 * otherwise as the single AccessLevelName. Equals gives a yes-or-no answer over the fields that
 * GetDifferencesWithUpdatedUser turns into readable messages, and text fields in both go through
 * AreEqual.
 */
using Net2Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using Net2Base.Net2Proxy;

namespace Net2MultiSyncServer.DAO
{
    public class Net2UserInfoMultiSync : Net2Base.DAO.Net2UserInfo
    {
        /// <summary>
        /// Both flags are set once by the constructor and read by Equals and AccessLevelDifference;
        /// no member changes them afterwards.
        /// </summary>
        private bool m_isAdvancedPermissionsEnabled;
        private bool m_isSyncingAccessLevels;
        private string[] m_differences;
        public ImageRecord Image { get; set; }
        /// <summary>
        /// Used in access-level comparisons only when both flags are on;
        /// AreAdvancedAccessLevelsEqual treats a null array differently from an empty one.
        /// </summary>
        public string[] AdvancedAccessLevels { get; set; }
        public AccessLevelsSet AccessLevelSet { get; internal set; }

        public IIndividualReaderAreas IndividualReaderAreas { get; set; }

        public Stage SyncAction { get; set; } = Stage.Fourth;

        /// <summary>
        /// Starts as an empty array rather than null, so callers can enumerate the cards of a new
        /// user without a null check.
        /// </summary>
        public PaxtonCardMultiSync[] Cards { get; set; } = new PaxtonCardMultiSync[] { };
        public Net2UserInfoMultiSync(int userId, bool isAdvancedPermissionsEnabled, bool isSyncingAccessLevels) : base(userId)
        {
            this.m_isAdvancedPermissionsEnabled = isAdvancedPermissionsEnabled;
            this.m_isSyncingAccessLevels = isSyncingAccessLevels;
        }

        public bool LockDownExempt { get; set; }

        public override string ToString()
        {
            return GetFullName(true);
        }

        /// <summary>
        /// Returns the array last passed to SetDifferences, or null if SetDifferences has never
        /// been called; the stored array is returned as is, not copied.
        /// </summary>
        public string[] GetDifferences()
        {
            return this.m_differences;
        }

        public void SetDifferences(string[] differences)
        {
            this.m_differences = differences;
        }

        /// <summary>
        /// Treats this instance as the old version and other as the new one. It adds one message
        /// per changed field in a fixed order and returns an empty array when nothing differs.
        /// Labels come from Translator, except the final 'Access level'. Example: Telephone null
        /// here and "123" on other gives "'&lt;label&gt;' for user '&lt;this user's full name&gt;'
        /// is changed from '[no value]' to '123'.", while FirstName "Ann" against "ANN" adds
        /// nothing because AreEqual ignores case.
        /// </summary>
        public string[] GetDifferencesWithUpdatedUser(Net2UserInfoMultiSync other)
        {
            var differences = new List<string>();
            if (!AreEqual(this.FirstName, other.FirstName))
            {
                differences.Add(GetChangedMessage(Translator.Translate("FirstName"), GetStringForNullableField(this.FirstName), GetStringForNullableField(other.FirstName)));
            }
            if (!AreEqual(this.MiddleName, other.MiddleName))
            {
                differences.Add(GetChangedMessage(Translator.Translate("MiddleName"), GetStringForNullableField(this.MiddleName), GetStringForNullableField(other.MiddleName)));
            }
            if (!AreEqual(this.Surname, other.Surname))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Surname"), GetStringForNullableField(this.Surname), GetStringForNullableField(other.Surname)));
            }
            if (!AreEqual(this.Telephone, other.Telephone))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Telephone"), GetStringForNullableField(this.Telephone), GetStringForNullableField(other.Telephone)));
            }
            if (!AreEqual(this.Extension, other.Extension))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Extension"), GetStringForNullableField(this.Extension), GetStringForNullableField(other.Extension)));
            }
            if (!AreEqual(this.Fax, other.Fax))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Fax"), GetStringForNullableField(this.Fax), GetStringForNullableField(other.Fax)));
            }
            // Nullable dates are compared by value, so a null on one side and a date on the other
            // counts as a change; both are shown as yyyy-MM-dd, and a null is shown as [no value].
            if (this.ActivationDate != other.ActivationDate)
            {
                differences.Add(GetChangedMessage(
                    Translator.Translate("ActivateDate"),
                    GetStringForNullableField(this.ActivationDate?.ToString("yyyy-MM-dd")),
                    GetStringForNullableField(other.ActivationDate?.ToString("yyyy-MM-dd"))
                ));
            }
            // A side equal to NEVER_EXPIRES_DATE is shown as the text 'never expires' instead of a
            // formatted date.
            if (this.ExpiryDate != other.ExpiryDate)
            {
                differences.Add(GetChangedMessage(
                    Translator.Translate("ExpiryDate"),
                    this.ExpiryDate == Net2Base.DAO.Net2UserInfo.NEVER_EXPIRES_DATE ? "never expires" : GetStringForNullableField(this.ExpiryDate?.ToString("yyyy-MM-dd")),
                    other.ExpiryDate == Net2Base.DAO.Net2UserInfo.NEVER_EXPIRES_DATE ? "never expires" : GetStringForNullableField(other.ExpiryDate?.ToString("yyyy-MM-dd"))
                ));
            }
            if (!AreEqual(this.PinCode, other.PinCode))
            {
                differences.Add(GetChangedMessage(Translator.Translate("PIN"), GetStringForNullableField(this.PinCode), GetStringForNullableField(other.PinCode)));
            }
            if (!AreEqual(this.DepartmentName, other.DepartmentName))
            {
                differences.Add(GetChangedMessage(Translator.Translate("DepartmentName"), GetStringForNullableField(this.DepartmentName), GetStringForNullableField(other.DepartmentName)));
            }
            // Booleans are compared directly and shown through ToString, so the message reads True
            // or False; GetStringForNullableField never replaces these strings.
            if (this.Active != other.Active)
            {
                differences.Add(GetChangedMessage(Translator.Translate("Active"), GetStringForNullableField(this.Active.ToString()), GetStringForNullableField(other.Active.ToString())));
            }
            if (!AreEqual(this.Field1_100, other.Field1_100))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field1_100"), GetStringForNullableField(this.Field1_100), GetStringForNullableField(other.Field1_100)));
            }
            if (!AreEqual(this.Field2_100, other.Field2_100))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field2_100"), GetStringForNullableField(this.Field2_100), GetStringForNullableField(other.Field2_100)));
            }
            if (!AreEqual(this.Field3_50, other.Field3_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field3_50"), GetStringForNullableField(this.Field3_50), GetStringForNullableField(other.Field3_50)));
            }
            if (!AreEqual(this.Field4_50, other.Field4_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field4_50"), GetStringForNullableField(this.Field4_50), GetStringForNullableField(other.Field4_50)));
            }
            if (!AreEqual(this.Field5_50, other.Field5_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field5_50"), GetStringForNullableField(this.Field5_50), GetStringForNullableField(other.Field5_50)));
            }
            if (!AreEqual(this.Field6_50, other.Field6_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field6_50"), GetStringForNullableField(this.Field6_50), GetStringForNullableField(other.Field6_50)));
            }
            if (!AreEqual(this.Field7_50, other.Field7_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field7_50"), GetStringForNullableField(this.Field7_50), GetStringForNullableField(other.Field7_50)));
            }
            if (!AreEqual(this.Field8_50, other.Field8_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field8_50"), GetStringForNullableField(this.Field8_50), GetStringForNullableField(other.Field8_50)));
            }
            if (!AreEqual(this.Field9_50, other.Field9_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field9_50"), GetStringForNullableField(this.Field9_50), GetStringForNullableField(other.Field9_50)));
            }
            if (!AreEqual(this.Field10_50, other.Field10_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field10_50"), GetStringForNullableField(this.Field10_50), GetStringForNullableField(other.Field10_50)));
            }
            if (!AreEqual(this.Field11_50, other.Field11_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field11_50"), GetStringForNullableField(this.Field11_50), GetStringForNullableField(other.Field11_50)));
            }
            if (!AreEqual(this.Field12_50, other.Field12_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field12_50"), GetStringForNullableField(this.Field12_50), GetStringForNullableField(other.Field12_50)));
            }
            if (!AreEqual(this.Field13_Memo, other.Field13_Memo))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field13_Memo"), GetStringForNullableField(this.Field13_Memo), GetStringForNullableField(other.Field13_Memo)));
            }
            if (!AreEqual(this.Field14_50, other.Field14_50))
            {
                differences.Add(GetChangedMessage(Translator.Translate("Field14_50"), GetStringForNullableField(this.Field14_50), GetStringForNullableField(other.Field14_50)));
            }
            if (this.AntiPassbackUser != other.AntiPassbackUser)
            {
                differences.Add(GetChangedMessage(Translator.Translate("AntiPassbackUser"), GetStringForNullableField(this.AntiPassbackUser.ToString()), GetStringForNullableField(other.AntiPassbackUser.ToString())));
            }
            if (this.AlarmUser != other.AlarmUser)
            {
                differences.Add(GetChangedMessage(Translator.Translate("AlarmUser"), GetStringForNullableField(this.AlarmUser.ToString()), GetStringForNullableField(other.AlarmUser.ToString())));
            }
            if (this.LockDownExempt != other.LockDownExempt)
            {
                differences.Add(GetChangedMessage(Translator.Translate("LockDownExempt"), GetStringForNullableField(this.LockDownExempt.ToString()), GetStringForNullableField(other.LockDownExempt.ToString())));
            }

            // Added only when AccessLevelDifference returns a pair, which requires access-level
            // syncing to be on.
            var accessLevelChanges = this.AccessLevelDifference(other);
            if (accessLevelChanges != null)
            {
                differences.Add(GetChangedMessage("Access level", accessLevelChanges.Item1, accessLevelChanges.Item2));
            }

            return differences.ToArray();
        }

        /// <summary>
        /// Two values that are each null, empty or whitespace count as equal; otherwise the
        /// comparison ignores case under the current culture but does not trim. Example: null and "
        /// " are equal, "Smith" and "SMITH" are equal, but " Smith" and "Smith" are not.
        /// </summary>
        private bool AreEqual(string value1, string value2)
        {
            return (string.IsNullOrWhiteSpace(value1) && string.IsNullOrWhiteSpace(value2)) || string.Equals(value1, value2, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Returns null when the levels match or syncing is off; otherwise it returns the old and
        /// new levels as display text. In advanced mode the name arrays are compared through
        /// AreAdvancedAccessLevelsEqual and shown in brackets: ["Staff","Lab"] gives "[Staff |
        /// Lab]", and a null or empty array gives "[No access]". In simple mode the single names
        /// are compared with ==, which is ordinal and case-sensitive.
        /// </summary>
        private Tuple<string, string> AccessLevelDifference(Net2UserInfoMultiSync other)
        {
            bool equal = true;
            if (this.m_isSyncingAccessLevels)
            {
                if (this.m_isAdvancedPermissionsEnabled)
                {
                    equal = this.AreAdvancedAccessLevelsEqual(other.AdvancedAccessLevels);
                }
                else
                {
                    equal = this.AccessLevelName == other.AccessLevelName;
                }
            }
            if (!equal)
            {
                string accessLevelsText = null, otherAccessLevelsText = null;
                if (this.m_isAdvancedPermissionsEnabled)
                {
                    accessLevelsText = this.AdvancedAccessLevels != null && this.AdvancedAccessLevels.Any() ? "[" + string.Join(" | ", this.AdvancedAccessLevels) + "]" : "[No access]";
                    otherAccessLevelsText = other.AdvancedAccessLevels != null && other.AdvancedAccessLevels.Any() ? "[" + string.Join(" | ", other.AdvancedAccessLevels) + "]" : "[No access]";
                }
                else
                {
                    accessLevelsText = this.AccessLevelName;
                    otherAccessLevelsText = other.AccessLevelName;
                }
                
                return new Tuple<string, string>(accessLevelsText, otherAccessLevelsText);
            }
            return null;
        }

        /// <summary>
        /// Shows a null, empty or whitespace-only value as [no value], so a message never contains
        /// blank quotes.
        /// </summary>
        private string GetStringForNullableField(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? "[no value]" : value;
        }

        /// <summary>
        /// The user name in the message always comes from this instance, so a changed name is
        /// reported under the old name.
        /// </summary>
        private string GetChangedMessage(string net2Field, string oldValue, string newValue)
        {
            return $"'{net2Field}' for user '{GetFullName(true)}' is changed from '{oldValue}' to '{newValue}'.";
        }

        /// <summary>
        /// Requires the exact runtime type, so an instance of a subclass never compares equal.
        /// Dates, flags and text fields are compared as GetDifferencesWithUpdatedUser compares
        /// them, and access levels count only when syncing them. In simple mode the single names go
        /// through AreEqual, so case is ignored and two blank names match. Image, Cards,
        /// SyncAction, AccessLevelSet and IndividualReaderAreas take no part.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null || obj.GetType() != typeof(Net2UserInfoMultiSync))
            {
                return false;
            }
            var other = (Net2UserInfoMultiSync)obj;
            bool areAccessLevelsEqual = true;
            if (this.m_isSyncingAccessLevels)
            {
                if (this.m_isAdvancedPermissionsEnabled)
                {
                    areAccessLevelsEqual = this.AreAdvancedAccessLevelsEqual(other.AdvancedAccessLevels);
                }
                else
                {
                    areAccessLevelsEqual = this.AreEqual(this.AccessLevelName, other.AccessLevelName);
                }
            }
            // The conditions are chained with &&, so evaluation stops at the first mismatch; the
            // access-level result was computed beforehand and is checked last.
            return (this.ExpiryDate == other.ExpiryDate
                    && this.ActivationDate == other.ActivationDate
                    && this.Active == other.Active
                    && this.AntiPassbackUser == other.AntiPassbackUser
                    && this.AlarmUser == other.AlarmUser
                    && this.AreEqual(this.FirstName, other.FirstName)
                    && this.AreEqual(this.MiddleName, other.MiddleName)
                    && this.AreEqual(this.Surname, other.Surname)
                    && this.AreEqual(this.PinCode, other.PinCode)
                    && this.AreEqual(this.DepartmentName, other.DepartmentName)
                    && this.AreEqual(this.Telephone, other.Telephone)
                    && this.AreEqual(this.Extension, other.Extension)
                    && this.AreEqual(this.Fax, other.Fax)
                    && this.AreEqual(this.Field1_100, other.Field1_100)
                    && this.AreEqual(this.Field2_100, other.Field2_100)
                    && this.AreEqual(this.Field3_50, other.Field3_50)
                    && this.AreEqual(this.Field4_50, other.Field4_50)
                    && this.AreEqual(this.Field5_50, other.Field5_50)
                    && this.AreEqual(this.Field6_50, other.Field6_50)
                    && this.AreEqual(this.Field7_50, other.Field7_50)
                    && this.AreEqual(this.Field8_50, other.Field8_50)
                    && this.AreEqual(this.Field9_50, other.Field9_50)
                    && this.AreEqual(this.Field10_50, other.Field10_50)
                    && this.AreEqual(this.Field11_50, other.Field11_50)
                    && this.AreEqual(this.Field12_50, other.Field12_50)
                    && this.AreEqual(this.Field13_Memo, other.Field13_Memo)
                    && this.AreEqual(this.Field14_50, other.Field14_50)
                    && this.LockDownExempt == other.LockDownExempt)
                    && areAccessLevelsEqual;
        }

        /// <summary>
        /// Returns "Surname, FirstName", for example "Smith, Ann", only when both names are
        /// non-empty, and an empty string otherwise. Whitespace-only names pass the IsNullOrEmpty
        /// check.
        /// </summary>
        public string GetUsername()
        {
            if (!string.IsNullOrEmpty(this.FirstName) && !string.IsNullOrEmpty(this.Surname))
            {
                return this.Surname + ", " + this.FirstName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Two nulls are equal and a single null is unequal, so a null array against an empty array
        /// is unequal. When both arrays are present, the lengths must match and each entry of this
        /// array needs a match in the other under AreEqual, so order and case are ignored:
        /// ["Staff", "Lab"] equals ["lab", "STAFF"].
        /// </summary>
        private bool AreAdvancedAccessLevelsEqual(string[] otherAdvancedAccessLevels)
        {
            var areAccessLevelsEqual = true;
            if (this.AdvancedAccessLevels != null && otherAdvancedAccessLevels != null)
            {
                // Different lengths settle the answer at once, without comparing names.
                if (this.AdvancedAccessLevels.Length != otherAdvancedAccessLevels.Length)
                {
                    areAccessLevelsEqual = false;
                }
                else
                {
                    foreach (var accessLevel in this.AdvancedAccessLevels)
                    {
                        // Each entry of this array is found by a linear search of the other, so
                        // the check costs up to length-squared comparisons.
                        if (!otherAdvancedAccessLevels.Any(o => this.AreEqual(o, accessLevel)))
                        {
                            areAccessLevelsEqual = false;
                            break;
                        }
                    }
                }
            }
            else if ((this.AdvancedAccessLevels == null && otherAdvancedAccessLevels != null) ||
                     (this.AdvancedAccessLevels != null && otherAdvancedAccessLevels == null))
            {
                areAccessLevelsEqual = false;
            }
            return areAccessLevelsEqual;
        }
    }
}
