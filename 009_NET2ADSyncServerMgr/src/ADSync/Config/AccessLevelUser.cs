/*
 * Extends Net2UserInfo with a list of access-level ids and a running sum of match scores. Each
 * AddAccessLevel call appends one id and adds one Phase score, so the count and the sum move
 * together and GetAverageScore divides one by the other. GetDescription returns a stored
 * description, or builds a readable list of the ids from resource strings. IsSameUser and the copy
 * constructor cover the same set of inherited user fields and leave out the access-level list, the
 * score sum and the description.
 */
using System;
using System.Collections.Generic;

using Net2Base.DAO;

namespace ADSync.Config
{
    public class AccessLevelUser : Net2UserInfo
    {
        private string m_description = StringTables.StringPool.GetString5();
        /// <summary>
        /// Returns the live list rather than a copy, so adding to it directly raises the count
        /// without adding a score.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public List<int> GetAccessLevelIds()
        {
            return m_accessLevelIds;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetDescription(string value)
        {
            m_description = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetDescription()
        {
            // A non-empty stored description always wins over the generated text.
            if (!string.IsNullOrEmpty(m_description))
                return m_description;

            System.Text.StringBuilder rsn = new System.Text.StringBuilder();
            // The prefix uses the singular resource for exactly one id and the plural one
            // otherwise, including zero ids.
            if (this.GetAccessLevelCount() == 1)
                rsn.Append(Net2ADSyncServerMgr.Resources.ADGeneric_lang.basedOnAttribute);
            else
                rsn.Append(Net2ADSyncServerMgr.Resources.ADGeneric_lang.basedOnAttributes);

            // first turns true after the first id, so no separator precedes it. Later ids get the
            // pooled separator, and the last one gets the "and" resource instead. For example, ids
            // 3, 7 and 9 give prefix, [3], separator, [7], and, [9].
            bool first = false;
            int attribute = 0;
            for (int idx = 0; idx < this.GetAccessLevelIds().Count; idx++)
            {
                attribute = this.GetAccessLevelIds()[idx];

                if (first)
                {
                    if (idx == (this.GetAccessLevelIds().Count - 1))
                        rsn.Append(Net2ADSyncServerMgr.Resources.ADGeneric_lang.@and);
                    else
                        rsn.Append(StringTables.StringPool.GetString615());
                }
                else
                    first = true;

                rsn.Append('[').Append(attribute).Append(']');
            }
            return rsn.ToString();
        }

        private int m_scoreSum = 0;
        private List<int> m_accessLevelIds = new List<int>();

        [System.Runtime.CompilerServices.SpecialName]
        public double GetAverageScore()
        {
            if (this.GetAccessLevelCount() <= 0)
                return 0.0;

            return ((double)m_scoreSum) / ((double)this.GetAccessLevelCount());
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetAccessLevelCount()
        {
            return (this.GetAccessLevelIds().Count);
        }

        public AccessLevelUser() : base()
        {
        }

        public AccessLevelUser(int userId) : base(userId)
        {
        }

        public bool IsSameUser(AccessLevelUser other)
        {
            // Every listed field must match; string fields compare by content, and a single
            // difference returns false.
            if ((this.UserId == other.UserId) &&
                (this.FirstName == other.FirstName) &&
                (this.MiddleName == other.MiddleName) &&
                (this.Surname == other.Surname) &&
                (this.ExpiryDate == other.ExpiryDate) &&
                (this.ActivationDate == other.ActivationDate) &&
                (this.PinCode == other.PinCode) &&
                (this.AccessLevelName == other.AccessLevelName) &&
                (this.AccessLevelId == other.AccessLevelId) &&
                (this.DepartmentId == other.DepartmentId) &&
                (this.DepartmentName == other.DepartmentName) &&
                (this.Telephone == other.Telephone) &&
                (this.Extension == other.Extension) &&
                (this.Fax == other.Fax) &&
                (this.Active == other.Active) &&
                (this.Field1_100 == other.Field1_100) &&
                (this.Field2_100 == other.Field2_100) &&
                (this.Field3_50 == other.Field3_50) &&
                (this.Field4_50 == other.Field4_50) &&
                (this.Field5_50 == other.Field5_50) &&
                (this.Field6_50 == other.Field6_50) &&
                (this.Field7_50 == other.Field7_50) &&
                (this.Field8_50 == other.Field8_50) &&
                (this.Field9_50 == other.Field9_50) &&
                (this.Field10_50 == other.Field10_50) &&
                (this.Field11_50 == other.Field11_50) &&
                (this.Field12_50 == other.Field12_50) &&
                (this.Field13_Memo == other.Field13_Memo) &&
                (this.Field14_50 == other.Field14_50) &&
                (this.AntiPassbackUser == other.AntiPassbackUser) &&
                (this.AlarmUser == other.AlarmUser) &&
                (this.LockDownUser == other.LockDownUser) &&
                (this.IsSynced == other.IsSynced) &&
                (this.IsHandled == other.IsHandled))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the parameterless base constructor, so the copy starts with an empty access-level
        /// list, a zero score sum and the default description.
        /// </summary>
        public AccessLevelUser(AccessLevelUser other)
        {
            this.UserId = other.UserId;
            this.FirstName = other.FirstName;
            this.MiddleName = other.MiddleName;
            this.Surname = other.Surname;
            this.ExpiryDate = other.ExpiryDate;
            this.ActivationDate = other.ActivationDate;
            this.PinCode = other.PinCode;
            this.AccessLevelName = other.AccessLevelName;
            this.AccessLevelId = other.AccessLevelId;
            this.DepartmentId = other.DepartmentId;
            this.DepartmentName = other.DepartmentName;
            this.Telephone = other.Telephone;
            this.Extension = other.Extension;
            this.Fax = other.Fax;
            this.Active = other.Active;
            this.Field1_100 = other.Field1_100;
            this.Field2_100 = other.Field2_100;
            this.Field3_50 = other.Field3_50;
            this.Field4_50 = other.Field4_50;
            this.Field5_50 = other.Field5_50;
            this.Field6_50 = other.Field6_50;
            this.Field7_50 = other.Field7_50;
            this.Field8_50 = other.Field8_50;
            this.Field9_50 = other.Field9_50;
            this.Field10_50 = other.Field10_50;
            this.Field11_50 = other.Field11_50;
            this.Field12_50 = other.Field12_50;
            this.Field13_Memo = other.Field13_Memo;
            this.Field14_50 = other.Field14_50;
            this.AntiPassbackUser = other.AntiPassbackUser;
            this.AlarmUser = other.AlarmUser;
            this.LockDownUser = other.LockDownUser;
            this.IsSynced = other.IsSynced;
            this.IsHandled = other.IsHandled;
        }

        public void AddAccessLevel(Phase score, int accessLevelId)
        {
            // The Phase value is added as its integer. Duplicate ids are kept, and each one adds
            // to both the count and the sum.
            m_scoreSum += (int)score;
            this.GetAccessLevelIds().Add(accessLevelId);
        }
    }
}
