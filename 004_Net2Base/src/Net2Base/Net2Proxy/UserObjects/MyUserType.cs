/*
 * Plain user view object. UsersType.UsersList fills most of its fields, one instance per user row.
 */
using System;

namespace Net2Base.Net2Proxy
{
    public class MyUserType : IUserView
    {
        #region Public Properties

        public string AccessLevel { get; set; }

        public int AccessLevelId { get; set; }

        public DateTime ActivationDate { get; set; }

        public bool Active { get; set; }

        public string Department { get; set; }

        public int DepartmentId { get; set; }

        /// <summary>
        /// UsersType sets this to surname, a comma and space, then first name.
        /// </summary>
        public string DisplayName { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string Surname { get; set; }
        public int UserId { get; set; }
        public int LastAreaId { get; set; }
        public string LastArea { get; set; }
        /// <summary>
        /// When read through UsersType, a missing value falls back to DateTime.MinValue.
        /// </summary>
        public DateTime LastAccessTime { get; set; }
        public bool AntiPassbackUser { get; set; }
        public bool AlarmUser { get; set; }
        public string Picture { get; set; }
        public string PIN { get; set; }
        public string Telephone { get; set; }
        public string Extension { get; set; }
        /// <summary>
        /// UsersType supplies ProxyConstants.NEVER_EXPIRES_DATE as the fallback for this field.
        /// </summary>
        public DateTime ExpiryDate { get; set; }
        public string Fax { get; set; }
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
        /// <summary>
        /// UsersType does not fill UserImage; it stays null unless set elsewhere.
        /// </summary>
        public System.Drawing.Image UserImage { get; set; }
        public Guid UserGuid { get; set; }
        public DateTime LastUpdated { get; set; }
        public bool Global { get; set; }
        public string UserName { get; set; }

        #endregion Public Properties
    }
}
