using System;

namespace Net2ADSyncServer.DAO
{
	// A Net2 user as UserRepository.ReadUser reads it (column order = property order), with its access level id last
	public class QueryGetNet2UserInfo
	{
		public int? UserID { get; set; }
		public String FirstName { get; set; }
		public String MiddleName { get; set; }
		public String Surname { get; set; }
		public DateTime? ExpiryDate { get; set; }
		public DateTime? ActivateDate { get; set; }
		public String PIN { get; set; }
		public String AccessLevelName { get; set; }
		public int? DepartmentID { get; set; }
		public String DepartmentName { get; set; }
		public String Telephone { get; set; }
		public String Extension { get; set; }
		public String Fax { get; set; }
		public bool? Active { get; set; }
		public String Field1_100 { get; set; }
		public String Field2_100 { get; set; }
		public String Field3_50 { get; set; }
		public String Field4_50 { get; set; }
		public String Field5_50 { get; set; }
		public String Field6_50 { get; set; }
		public String Field7_50 { get; set; }
		public String Field8_50 { get; set; }
		public String Field9_50 { get; set; }
		public String Field10_50 { get; set; }
		public String Field11_50 { get; set; }
		public String Field12_50 { get; set; }
		public String Field13_Memo { get; set; }
		public String Field14_50 { get; set; }
		public bool? AntiPassbackUser { get; set; }
		public bool? AlarmUser { get; set; }
		public int? AccessLevelID { get; set; }
	}

	// The owner of a card or licence plate
	public class QueryGetOwner : QueryGetNet2UserInfo
	{
	}

	public class QueryGetNet2ADTimeZones
	{
		public int? TimezoneID { get; set; }
		public String Name { get; set; }
		public DateTime? StartTime { get; set; }
		public DateTime? EndTime { get; set; }
		public int? Day { get; set; }
	}
}
