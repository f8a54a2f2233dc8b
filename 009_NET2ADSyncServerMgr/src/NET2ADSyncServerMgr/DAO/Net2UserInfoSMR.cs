/*
 * Extends a Net2UserInfo record with the results of matching it against other data. Each
 * AddMatchResult call adds a MergeResult value to a running sum and records the field index it
 * came from. NumMatchingResults counts those indexes, AvgResult divides the sum by that count, and
 * ADUserRelationGround turns the indexes into readable text unless a text has been set. Equals and
 * the copy constructor cover the user fields only, not this match state.
 */
using Net2ADSyncServerMgr.Resources;
using System.Collections.Generic;
using System.Text;

namespace Net2ADSyncServerMgr.DAO
{
    public class Net2UserInfoSMR : Net2Base.DAO.Net2UserInfo
    {
        /// <summary>
        /// Holds one entry per AddMatchResult call, in call order, with duplicates kept; its count
        /// is NumMatchingResults.
        /// </summary>
        public List<int> MatchingFieldIndexes { get; private set; } = new List<int>();
        /// <summary>
        /// Running total of the MergeResult values cast to int; only AvgResult reads it.
        /// </summary>
        private int m_sumResults = 0;
        /// <summary>
        /// When non-empty, ADUserRelationGround returns this instead of the generated text.
        /// </summary>
        private string m_relationGround = "";

        public string ADUserRelationGround
        {
            get
            {
                // An explicit text wins; setting null or "" brings back the generated text.
                if (!string.IsNullOrEmpty(m_relationGround))
                    return m_relationGround;

                else
                {
                    StringBuilder sb = new StringBuilder();

                    // Exactly one match picks the singular prefix; zero or several matches pick
                    // the plural one.
                    if (NumMatchingResults == 1)
                        sb.Append(ADGeneric_lang.basedOnAttribute);
                    else
                        sb.Append(ADGeneric_lang.basedOnAttributes);

                    // first turns true once an index has been written, so no separator goes before
                    // the first item. After that, the last item is preceded by the "and" resource
                    // and the others by ", ". For indexes 2, 5 and 7 the text after the prefix is
                    // "[2], [5]", then the "and" text, then "[7]". An empty list yields only the
                    // prefix.
                    bool first = false;
                    int matchingFieldIndex = 0;
                    for (int i = 0; i < MatchingFieldIndexes.Count; i++)
                    {
                        matchingFieldIndex = MatchingFieldIndexes[i];
                        if (first)
                        {
                            if (i == MatchingFieldIndexes.Count - 1)
                                sb.Append(ADGeneric_lang.and);
                            else
                                sb.Append(", ");
                        }
                        else
                            first = true;
                        sb.Append('[').Append(matchingFieldIndex).Append(']');
                    }
                    return sb.ToString();
                }
            }
            set { m_relationGround = value; }
        }


        public double AvgResult
        {
            get
            {
                // With no matches this returns 0 instead of dividing by zero.
                if (NumMatchingResults <= 0)
                    return 0;
                // The cast makes the division floating point: a sum of 5 over 2 matches gives 2.5,
                // not 2.
                return (double)m_sumResults / NumMatchingResults;
            }
        }
        public int NumMatchingResults
        {
            get { return MatchingFieldIndexes.Count; }
        }

        public Net2UserInfoSMR() { }

        public Net2UserInfoSMR(int userId) : base(userId) { }

        /// <summary>
        /// Overloads rather than overrides object.Equals and compares each listed user field with
        /// ==. Match indexes, the sum and the relation text are ignored, and a null argument
        /// throws.
        /// </summary>
        public bool Equals(Net2UserInfoSMR otherNui)
        {
            return
                UserId == otherNui.UserId &&
                FirstName == otherNui.FirstName &&
                MiddleName == otherNui.MiddleName &&
                Surname == otherNui.Surname &&
                ExpiryDate == otherNui.ExpiryDate &&
                ActivationDate == otherNui.ActivationDate &&
                PinCode == otherNui.PinCode &&
                AccessLevelName == otherNui.AccessLevelName &&
                AccessLevelId == otherNui.AccessLevelId &&
                DepartmentId == otherNui.DepartmentId &&
                DepartmentName == otherNui.DepartmentName &&
                Telephone == otherNui.Telephone &&
                Extension == otherNui.Extension &&
                Fax == otherNui.Fax &&
                Active == otherNui.Active &&
                Field1_100 == otherNui.Field1_100 &&
                Field2_100 == otherNui.Field2_100 &&
                Field3_50 == otherNui.Field3_50 &&
                Field4_50 == otherNui.Field4_50 &&
                Field5_50 == otherNui.Field5_50 &&
                Field6_50 == otherNui.Field6_50 &&
                Field7_50 == otherNui.Field7_50 &&
                Field8_50 == otherNui.Field8_50 &&
                Field9_50 == otherNui.Field9_50 &&
                Field10_50 == otherNui.Field10_50 &&
                Field11_50 == otherNui.Field11_50 &&
                Field12_50 == otherNui.Field12_50 &&
                Field13_Memo == otherNui.Field13_Memo &&
                Field14_50 == otherNui.Field14_50 &&
                AntiPassbackUser == otherNui.AntiPassbackUser &&
                AlarmUser == otherNui.AlarmUser &&
                LockDownUser == otherNui.LockDownUser &&
                IsSynced == otherNui.IsSynced &&
                IsHandled == otherNui.IsHandled;
        }

        /// <summary>
        /// Copies the same user fields that Equals compares. The new instance starts with no match
        /// indexes, a zero sum and no explicit relation text.
        /// </summary>
        public Net2UserInfoSMR(Net2UserInfoSMR otherNui)
        {
            this.UserId = otherNui.UserId;
            this.FirstName = otherNui.FirstName;
            this.MiddleName = otherNui.MiddleName;
            this.Surname = otherNui.Surname;
            this.ExpiryDate = otherNui.ExpiryDate;
            this.ActivationDate = otherNui.ActivationDate;
            this.PinCode = otherNui.PinCode;
            this.AccessLevelName = otherNui.AccessLevelName;
            this.AccessLevelId = otherNui.AccessLevelId;
            this.DepartmentId = otherNui.DepartmentId;
            this.DepartmentName = otherNui.DepartmentName;
            this.Telephone = otherNui.Telephone;
            this.Extension = otherNui.Extension;
            this.Fax = otherNui.Fax;
            this.Active = otherNui.Active;
            this.Field1_100 = otherNui.Field1_100;
            this.Field2_100 = otherNui.Field2_100;
            this.Field3_50 = otherNui.Field3_50;
            this.Field4_50 = otherNui.Field4_50;
            this.Field5_50 = otherNui.Field5_50;
            this.Field6_50 = otherNui.Field6_50;
            this.Field7_50 = otherNui.Field7_50;
            this.Field8_50 = otherNui.Field8_50;
            this.Field9_50 = otherNui.Field9_50;
            this.Field10_50 = otherNui.Field10_50;
            this.Field11_50 = otherNui.Field11_50;
            this.Field12_50 = otherNui.Field12_50;
            this.Field13_Memo = otherNui.Field13_Memo;
            this.Field14_50 = otherNui.Field14_50;
            this.AntiPassbackUser = otherNui.AntiPassbackUser;
            this.AlarmUser = otherNui.AlarmUser;
            this.LockDownUser = otherNui.LockDownUser;
            this.IsSynced = otherNui.IsSynced;
            this.IsHandled = otherNui.IsHandled;
        }

        /// <summary>
        /// The enum's underlying value is added to the sum, and each call also raises
        /// NumMatchingResults by one.
        /// </summary>
        public void AddMatchResult(Net2Base.MergeHandling.MergeResult mr, int matchingFieldIndex)
        {
            this.m_sumResults += (int)mr;
            MatchingFieldIndexes.Add(matchingFieldIndex);
        }
    }
}
