using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using App.ServerHost;
using B;
using Newtonsoft.Json;
using Keys = App.ServerHost.WebServerSettings;

namespace b
{
    // The manager's view of the Net2JsonRestServer settings: it writes the keys the service reads (WebServerSettings)
    public class ConfigSettings : Keys
    {
        // Every API call of the service, as BlockedCalls names them
        public static readonly string[] jp = ("activateIOBoardRelay,addAccessLevel,addCard,addDepartment,addEventRecord,addNewUser,addTimezone,"
            + "controlDoorEx,deleteAccessLevel,deleteApplicationSetting,deleteCard,deleteDepartment,deleteUser,getAdvancedPermissions,"
            + "getApplicationSetting,getDoorNames,getUserCards,getUserPicture,getUserRecord,getUsers,getVersion,isLoggedIn,lastError,purgeUser,"
            + "queryDb,revokeTemporaryAccess,sendEmail,setApplicationSetting,setUserTemporaryAccess,updateAccessLevel,updateCard,"
            + "updateDepartment,updateTimezone,updateUserRecord,userExists,validateOperator").Split(',');

        public BindMode z() { return (BindMode)GetInt(Keys.InterfaceKey, (int)BindMode.Local); }
        public int aA() { return Port; }
        public string aa() { return WebUser2; }
        public string aB() { return WebPassword2; }
        public bool ab() { return base.UseSSL; }
        public SslProtocols aC() { return SslProtocols; }
        public string ac() { return CertFile; }
        public string aD() { return CertPassword; }
        public string Z() { return Get(Keys.ProtocolKey, ""); }
        public List<AllowedUser> aI() { return JsonConvert.DeserializeObject<List<AllowedUser>>(Get(Keys.UsersKey, "[]")); }
        public List<string> ah() { return BlockedCalls; }
        public string ad() { return StaticFilesZip; }
        public ExternalProcess.ScriptEngineType ae() { return ScriptEngineType; }
        public string aF() { return ScriptEngineArguments; }
        public string af() { return ScriptFile; }
        public string aG() { return ScriptArguments; }
        public string ag() { return ScriptWorkingDir; }
        public string aH() { return ScriptEngineCustom; }

        public void A(BindMode value) { A(Keys.InterfaceKey, (int)value); }
        public void e(int value) { A(Keys.PortKey, value); }
        public void p(string value) { A(Keys.UserKey, value); }
        public void Q(string value) { A(Keys.PasswordKey, value); }
        public void E(bool value) { A(Keys.UseSslKey, value); }
        public void A(SslProtocols value) { A(Keys.SslProtocolsKey, (int)value); }
        public void q(string value) { A(Keys.CertFileKey, value); }
        public void R(string value) { A(Keys.CertPasswordKey, value); }
        public void P(string value) { A(Keys.ProtocolKey, value); }
        public void A(List<AllowedUser> value) { A(Keys.UsersKey, JsonConvert.SerializeObject(value)); }
        public void A(List<string> value) { A(Keys.BlockedCallsKey, string.Join(",", value)); }
        public void r(string value) { A(Keys.StaticZipKey, value); }
        public void A(ExternalProcess.ScriptEngineType value) { A(Keys.EngineTypeKey, (int)value); }
        public void S(string value) { A(Keys.EngineArgumentsKey, value); }
        public void s(string value) { A(Keys.ScriptFileKey, value); }
        public void T(string value) { A(Keys.ScriptArgumentsKey, value); }
        public void t(string value) { A(Keys.WorkingDirKey, value); }
        public void U(string value) { A(Keys.CustomEngineKey, value); }

        public new List<int> MonitoredACUs
        {
            get { return base.MonitoredACUs; }
            set { A(Keys.MonitoredAcusKey, string.Join(",", value)); }
        }

        public string JsonRestServerUrl { get { return Z().Length == 0 ? "" : string.Format("{0}://localhost:{1}/", Z(), Port); } }

        public BindMode Interface { get { return z(); } }

        public bool MgrConfigValid { set { A(Configured, value); } }

        // Each value is written to the settings store when it is set
        public void Save() { }
    }
}
