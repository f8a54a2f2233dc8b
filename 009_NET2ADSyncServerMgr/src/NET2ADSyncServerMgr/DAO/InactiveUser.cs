/*
 * Adds a Selected flag, false by default, to a Net2UserInfo record and formats the record as its
 * user ID, first name and surname.
 */
using System;
namespace Net2ADSyncServerMgr.DAO
{
    public class InactiveUser : Net2Base.DAO.Net2UserInfo
    {
        public bool Selected { get; set; } = false;

        public InactiveUser(int UserId) : base(UserId) { }

        public override string ToString()
        {
            return String.Format("UserID: {0}, FirstName: {1}, LastName {2}", UserId, FirstName, Surname);
        }
    }
}
