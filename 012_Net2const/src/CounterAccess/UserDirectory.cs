/*
 * Wraps the AcuManager connection for CounterLogic: it registers reconnect and ACU event
 * listeners, starts monitoring the counter doors, loads a user into a Net2UserInfo, writes it
 * back, and resolves access level names. Database reads go through QueryDb with a query built from
 * a string prefix plus the id. Failures surface as exceptions that carry the manager's last error
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using log4net;
using Net2Base;
using Net2Base.DAO;
using AcuClient;
using CertificateTools;
using Net2Proxy = Net2Base.Net2Proxy;
using Bootstrap;
using Net2CountedAccess.DAOs;

namespace CounterAccess
{
    public class UserDirectory
    {
        private static readonly ILog log = LogManager.GetLogger(ae.ah.I());

        /// <summary>
        /// The connection passed in by CounterLogic; every call in this class goes through it.
        /// </summary>
        private AcuManager net2XS;

        public string GetLastError()
        {
            return net2XS.GetLastError;
        }

        public UserDirectory(AcuManager net2XS)
        {
            this.net2XS = net2XS;
        }

        /// <summary>
        /// A null handler is ignored rather than registered.
        /// </summary>
        public void SetReconnectedHandler(App.Admin.CompletionCallback handler)
        {
            if (handler != null)
            {
                net2XS.RegisterReconnectedListener(handler);
            }
        }

        public void SubscribeAcuEvents(Net2Proxy.AcuEventHandler handler)
        {
            net2XS.AddAcuEventListener(handler);
        }

        /// <summary>
        /// Calls MonitorAcu for each id in order and throws on the first id that returns false or
        /// throws, giving that id and the error text. Ids handled before it are not undone here,
        /// and an empty list does nothing.
        /// </summary>
        public void ApplyDoorIds(List<int> doorIds)
        {
            foreach (int item in doorIds)
            {
                log.DebugFormat(ae.ah.E(), item);

                bool success = false;
                string msg = ae.ah.e();

                try
                {
                    success = net2XS.MonitorAcu(item);
                    if (!success)
                    {
                        msg = net2XS.GetLastError;
                    }
                }
                catch (Exception ex)
                {
                    msg = ex.Message;
                }

                if (!success)
                {
                    throw new Exception(string.Format(ae.ah.F(), item, msg));
                }
            }
        }

        /// <summary>
        /// Queries one user id and maps the first row of the first table into a Net2UserInfo. A
        /// null DataSet, or one without tables, means the query failed and throws
        /// ConfigurationException. No rows means no such user and returns null, which
        /// ProcessCardEvent logs and skips.
        /// </summary>
        public Net2UserInfo LoadUserInfo(int userId)
        {
            Net2UserInfo ui = null;

            string query = ae.ah.f() + userId.ToString();

            System.Data.DataSet ds = net2XS.QueryDb<QueryGetNet2UserInfo>(query);

            if (ds == null || ds.Tables.Count < 1)
            {
                throw new ConfigurationException(ae.ah.G() + net2XS.GetLastError);
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];

                // Column 0 is not read because the id comes from the argument. Indexes 1 to 30
                // follow the property order of QueryGetNet2UserInfo, from FirstName at 1 through
                // AccessLevelID at 30.
                ui = new Net2UserInfo(userId);
                ui.FirstName = RowValueReader.GetString(row, 1);
                ui.MiddleName = RowValueReader.GetString(row, 2);
                ui.Surname = RowValueReader.GetString(row, 3);
                ui.ExpiryDate = RowValueReader.GetDateTime(row, 4, AcuManager.GetFirstDate, false);
                ui.ActivationDate = RowValueReader.GetNullableDateTime(row, 5, false);
                ui.PinCode = RowValueReader.GetString(row, 6);
                ui.AccessLevelName = RowValueReader.GetString(row, 7);
                ui.DepartmentId = RowValueReader.GetInt(row, 8, 0);
                ui.DepartmentName = RowValueReader.GetString(row, 9);
                ui.Telephone = RowValueReader.GetString(row, 10);
                ui.Extension = RowValueReader.GetString(row, 11);
                ui.Fax = RowValueReader.GetString(row, 12);
                ui.Active = RowValueReader.GetBool(row, 13, false);
                ui.Field1_100 = RowValueReader.GetString(row, 14);
                ui.Field2_100 = RowValueReader.GetString(row, 15);
                ui.Field3_50 = RowValueReader.GetString(row, 16);
                ui.Field4_50 = RowValueReader.GetString(row, 17);
                ui.Field5_50 = RowValueReader.GetString(row, 18);
                ui.Field6_50 = RowValueReader.GetString(row, 19);
                ui.Field7_50 = RowValueReader.GetString(row, 20);
                ui.Field8_50 = RowValueReader.GetString(row, 21);
                ui.Field9_50 = RowValueReader.GetString(row, 22);
                ui.Field10_50 = RowValueReader.GetString(row, 23);
                ui.Field11_50 = RowValueReader.GetString(row, 24);
                ui.Field12_50 = RowValueReader.GetString(row, 25);
                ui.Field13_Memo = RowValueReader.GetString(row, 26);
                ui.Field14_50 = RowValueReader.GetString(row, 27);
                ui.AntiPassbackUser = RowValueReader.GetBool(row, 28, false);
                ui.AlarmUser = RowValueReader.GetBool(row, 29, false);
                ui.AccessLevelId = RowValueReader.GetInt(row, 30, 0);
            }

            return ui;
        }

        /// <summary>
        /// Writes the record back in one UpdateUserRecord call. Field1_100 to Field14_50 are not
        /// passed individually, so their values can reach the update only through
        /// customFieldValues, which GetCustomFieldValues builds from userInfo.
        /// </summary>
        public void SaveUserInfo(Net2UserInfo userInfo)
        {
            string[] customFieldValues = net2XS.GetCustomFieldValues(userInfo);

            if (!net2XS.UpdateUserRecord(userInfo.UserId,
                    userInfo.AccessLevelId,
                    userInfo.DepartmentId,
                    userInfo.AntiPassbackUser,
                    userInfo.AlarmUser,
                    userInfo.FirstName,
                    userInfo.MiddleName,
                    userInfo.Surname,
                    userInfo.Telephone,
                    userInfo.Extension,
                    userInfo.PinCode,
                    userInfo.ActivationDate ?? AcuManager.GetFirstDate,
                    userInfo.Active,
                    userInfo.Fax,
                    (DateTime)userInfo.ExpiryDate,
                    customFieldValues
                ))
            {
                // A false return throws with the record text and the last error, and
                // CounterLogic's worker counts this as a failed item.
                throw new ConfigurationException(string.Format(ae.ah.g(), userInfo.ToString(), net2XS.GetLastError));
            }
        }

        /// <summary>
        /// Returns column 0 of the first row for the given access level id, or null when no row
        /// matches; CounterLogic treats null as a fatal start error. A failed query throws
        /// ConfigurationException instead.
        /// </summary>
        public string GetAccessLevelName(int accessLevelId)
        {
            string query = ae.ah.H() + accessLevelId.ToString();

            System.Data.DataSet dataSet = net2XS.QueryDb<QueryGetAccessLevelNameById>(query);

            if (dataSet == null || dataSet.Tables.Count < 1)
            {
                throw new ConfigurationException(ae.ah.h() + net2XS.GetLastError);
            }

            if (dataSet.Tables[0].Rows.Count > 0)
            {
                return RowValueReader.GetString(dataSet.Tables[0].Rows[0], 0);
            }

            return null;
        }
    }
}
