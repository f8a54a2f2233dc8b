/*
 * Writes a sync record's fields over an existing user, found by n2ui.UserId, and returns the
 * connection's bool result unchanged. Full-table mode sends the record's access level set and its
 * own individual reader areas table, while the other mode sends the single access level id. In
 * both modes a null activation date becomes the smallest start date.
 */
using Net2Connection = AcuClient.AcuManager;
using Net2Base.DAO;
using Net2MultiSyncServer.DAO;
using System;
using System.Drawing;

namespace Net2Sync
{
    internal class UserUpdater
    {
        private Net2Connection
            mNet2;

        private bool mFullTable;

        public UserUpdater(Net2Connection net2, bool fullTable)
        {
            this.mNet2 = net2;
            this.mFullTable = fullTable;
        }

        public bool Update(Net2UserInfoMultiSync n2ui)
        {
            bool result = false;

            // The two branches default a null expiry date differently: the full-table call uses
            // NEVER_EXPIRES_DATE, and the other uses DateTime.MaxValue.
            if (this.mFullTable == true)
            {
                result = this.mNet2.UpdateUserRecord(
                        n2ui.UserId,
                        n2ui.AccessLevelSet.AccessLevel,
                        n2ui.IndividualReaderAreas.IndividualReaderAreasDataSource.IndividualReaderAreas,
                        n2ui.DepartmentId,
                        n2ui.AntiPassbackUser,
                        n2ui.AlarmUser,
                        n2ui.FirstName,
                        n2ui.MiddleName,
                        n2ui.Surname,
                        n2ui.Telephone,
                        n2ui.Extension,
                        n2ui.PinCode,
                        null,
                        n2ui.ActivationDate != null ? (DateTime)n2ui.ActivationDate : Net2UserInfo.SMALLEST_START_DATE,
                        n2ui.Active,
                        n2ui.Fax,
                        n2ui.ExpiryDate != null ? (DateTime)n2ui.ExpiryDate : Net2UserInfo.NEVER_EXPIRES_DATE,
                        this.mNet2.GetCustomFieldValues(n2ui),
                        n2ui.LockDownExempt
                        );
            }
            else
            {
                // This overload takes string.Empty in the slot after the PIN. It also takes two
                // trailing flags: true when n2ui.Image is null, and a fixed false.
                result = this.mNet2.UpdateUserRecord(n2ui.UserId,
                        n2ui.AccessLevelId,
                        n2ui.DepartmentId,
                        n2ui.AntiPassbackUser,
                        n2ui.AlarmUser,
                        n2ui.FirstName,
                        n2ui.MiddleName,
                        n2ui.Surname,
                        n2ui.Telephone,
                        n2ui.Extension,
                        n2ui.PinCode,
                        string.Empty,
                        n2ui.ActivationDate != null ? (DateTime)n2ui.ActivationDate : Net2UserInfo.SMALLEST_START_DATE,
                        n2ui.Active,
                        n2ui.Fax,
                        n2ui.ExpiryDate != null ? (DateTime)n2ui.ExpiryDate : DateTime.MaxValue,
                        this.mNet2.GetCustomFieldValues(n2ui),
                        null,
                        n2ui.Image == null,
                        false
                        );
            }

            // Failure is reported only by returning false, and UserSynchroniser raises the
            // exception.
            return result;
        }
    }
}
