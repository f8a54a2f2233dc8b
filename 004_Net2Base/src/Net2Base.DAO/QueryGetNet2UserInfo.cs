/*
 * Holds one user row as nullable values and is passed as the type argument to QueryDb when
 * UserDirectory.LoadUserInfo queries a user. LoadUserInfo reads that row by column position, and
 * its indexes match the order declared here: UserID at 0, FirstName at 1, and so on through
 * AccessLevelID at 30. ImageDataHash, at 31, is not read there.
 */
namespace Net2Base.DAO
{
    public class QueryGetNet2UserInfo
    {
        public int? UserID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public System.DateTime? ExpiryDate { get; set; }
        public System.DateTime? ActivateDate { get; set; }
        public string PIN { get; set; }
        public string AccessLevelName { get; set; }
        public int? DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public string Telephone { get; set; }
        public string Extension { get; set; }
        public string Fax { get; set; }
        public bool? Active { get; set; }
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
        /// <summary>
        /// Field14_50 is the value of the DefaultCounterField constant in CounterSettings.
        /// CounterLogic reads and writes whichever Net2UserInfo property the configured counter
        /// field name selects, using reflection.
        /// </summary>
        public string Field14_50 { get; set; }
        public bool? AntiPassbackUser { get; set; }
        public bool? AlarmUser { get; set; }
        public int? AccessLevelID { get; set; }
        public string ImageDataHash { get; set; }
    }
}
