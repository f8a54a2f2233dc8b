using System;
using System.Collections.Generic;
using System.Data;
using log4net;
using Net2Base;
using Net2Base.DAO;
using Ch = AcuClient.AcuManager;
using bo = AcuClient.RowValueReader;
using BH = App.Admin.CompletionCallback;
using Bi = CertificateTools.ConfigurationException;
using Net2Proxy = Net2Base.Net2Proxy;
using Bootstrap;
using Net2CountedAccess.DAOs;

namespace CounterAccess
{
    public class UserDirectory
    {
        private static readonly ILog log = LogManager.GetLogger(ae.ah.I());

        private Ch net2XS;

        public string GetLastError()
        {
            return net2XS.GetLastError;
        }

        public UserDirectory(Ch net2XS)
        {
            this.net2XS = net2XS;
        }

        public void SetCardHandler(BH handler)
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

        public Net2UserInfo LoadUserInfo(int cardId)
        {
            Net2UserInfo ui = null;

            string alias = ae.ah.f() + cardId.ToString();

            System.Data.DataSet ds = net2XS.QueryDb<QueryGetNet2UserInfo>(alias);

            if (ds == null || ds.Tables.Count < 1)
            {
                throw new Bi(ae.ah.G() + net2XS.GetLastError);
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];

                ui = new Net2UserInfo(cardId);
                ui.FirstName = bo.GetString(row, 1);
                ui.MiddleName = bo.GetString(row, 2);
                ui.Surname = bo.GetString(row, 3);
                ui.ExpiryDate = bo.GetDateTime(row, 4, Ch.GetFirstDate, false);
                ui.ActivationDate = bo.GetNullableDateTime(row, 5, false);
                ui.PinCode = bo.GetString(row, 6);
                ui.AccessLevelName = bo.GetString(row, 7);
                ui.DepartmentId = bo.GetInt(row, 8, 0);
                ui.DepartmentName = bo.GetString(row, 9);
                ui.Telephone = bo.GetString(row, 10);
                ui.Extension = bo.GetString(row, 11);
                ui.Fax = bo.GetString(row, 12);
                ui.Active = bo.GetBool(row, 13, false);
                ui.Field1_100 = bo.GetString(row, 14);
                ui.Field2_100 = bo.GetString(row, 15);
                ui.Field3_50 = bo.GetString(row, 16);
                ui.Field4_50 = bo.GetString(row, 17);
                ui.Field5_50 = bo.GetString(row, 18);
                ui.Field6_50 = bo.GetString(row, 19);
                ui.Field7_50 = bo.GetString(row, 20);
                ui.Field8_50 = bo.GetString(row, 21);
                ui.Field9_50 = bo.GetString(row, 22);
                ui.Field10_50 = bo.GetString(row, 23);
                ui.Field11_50 = bo.GetString(row, 24);
                ui.Field12_50 = bo.GetString(row, 25);
                ui.Field13_Memo = bo.GetString(row, 26);
                ui.Field14_50 = bo.GetString(row, 27);
                ui.AntiPassbackUser = bo.GetBool(row, 28, false);
                ui.AlarmUser = bo.GetBool(row, 29, false);
                ui.AccessLevelId = bo.GetInt(row, 30, 0);
            }

            return ui;
        }

        public void SaveUserInfo(Net2UserInfo userInfo)
        {
            string[] super = net2XS.GetCustomFieldValues(userInfo);

            if (!net2XS.UpdateUserRecord((int)userInfo.UserId,
                    (int)userInfo.AccessLevelId,
                    (int)userInfo.DepartmentId,
                    (bool)userInfo.AntiPassbackUser,
                    (bool)userInfo.AlarmUser,
                    userInfo.FirstName,
                    userInfo.MiddleName,
                    userInfo.Surname,
                    userInfo.Telephone,
                    userInfo.Extension,
                    userInfo.PinCode,
                    userInfo.ActivationDate ?? Ch.GetFirstDate,
                    (bool)userInfo.Active,
                    userInfo.Fax,
                    (DateTime)userInfo.ExpiryDate,
                    super
                ))
            {
                throw new Bi(string.Format(ae.ah.g(), userInfo.ToString(), net2XS.GetLastError));
            }
        }

        public string GetAccessLevelName(int accessLevelId)
        {
            string alias = ae.ah.H() + accessLevelId.ToString();

            System.Data.DataSet dataSet = net2XS.QueryDb<QueryGetAccessLevelNameById>(alias);

            if (dataSet == null || dataSet.Tables.Count < 1)
            {
                throw new Bi(ae.ah.h() + net2XS.GetLastError);
            }

            if (dataSet.Tables[0].Rows.Count > 0)
            {
                return bo.GetString(dataSet.Tables[0].Rows[0], 0);
            }

            return null;
        }
    }
}
