/*
 * Creates a user on the connection from a sync record, in one of two modes fixed at construction.
 * With fullTable it uses the advanced-permissions call with the record's access level set and a
 * reader-areas table made in the constructor. Otherwise the plain add call uses the record's
 * single access level id. Missing activation or expiry dates are replaced by the shared
 * smallest-start and never-expires constants.
 */
using Net2Connection = AcuClient.AcuManager;
using Net2Base.DAO;
using Net2Base.Net2Proxy;
using Net2MultiSyncServer.DAO;
using System;

namespace Net2Sync
{
    internal class UserCreator
    {
        private Net2Connection
            mNet2;

        private bool mFullTable;

        private IndividualReaderAreasSet.IndividualReaderAreasDataTable
            mIndividualReaderAreasTable;

        public UserCreator(Net2Connection net2, bool fullTable)
        {
            this.mNet2 = net2;

            // The table is created only in full-table mode, and Create reads it only in that mode,
            // so it stays null otherwise without being used.
            if (fullTable == true)
                mIndividualReaderAreasTable = new IndividualReaderAreasSet().IndividualReaderAreas;

            this.mFullTable = fullTable;
        }

        /// <summary>
        /// Writes the id returned by the connection into n2ui.UserId and reports success when that
        /// id is zero or more. A negative id means failure, which UserSynchroniser turns into an
        /// exception.
        /// </summary>
        internal bool Create(Net2UserInfoMultiSync n2ui)
        {
            if (this.mFullTable == true)
            {
                n2ui.UserId = this.mNet2.AddAdvancedPermissionsUser(
                    n2ui.AccessLevelSet.AccessLevel,
                    this.mIndividualReaderAreasTable,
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
                    0,
                    0,
                    n2ui.Active,
                    n2ui.Fax,
                    n2ui.ExpiryDate != null ? (DateTime)n2ui.ExpiryDate : Net2UserInfo.NEVER_EXPIRES_DATE,
                    this.mNet2.GetCustomFieldValues(n2ui),
                    n2ui.LockDownExempt,
                    null
                );
            }
            else
            {
                n2ui.UserId = this.mNet2.AddNewUser(n2ui.AccessLevelId,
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
                    null,
                    n2ui.LockDownExempt
                );
            }
            return n2ui.UserId >= 0;
        }
    }
}
