namespace Net2AzureSyncServerMgr.Resources {
    // Strongly typed access to Generic_lang.resx, the captions and messages of the Azure sync manager
    public class Generic_lang {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Net2AzureSyncServerMgr.Resources.Generic_lang", typeof(Generic_lang).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static string SyncTimesHdr { get { return ResourceManager.GetString("SyncTimesHdr", Culture); } }
        public static string _0Assigned { get { return ResourceManager.GetString("_0Assigned", Culture); } }
        public static string addTime { get { return ResourceManager.GetString("addTime", Culture); } }
        public static string allGroupStr { get { return ResourceManager.GetString("allGroupStr", Culture); } }
        public static string azureDepSelForm { get { return ResourceManager.GetString("azureDepSelForm", Culture); } }
        public static string btnAdd { get { return ResourceManager.GetString("btnAdd", Culture); } }
        public static string btnAddTime { get { return ResourceManager.GetString("btnAddTime", Culture); } }
        public static string btnCancel { get { return ResourceManager.GetString("btnCancel", Culture); } }
        public static string btnClose { get { return ResourceManager.GetString("btnClose", Culture); } }
        public static string btnOK { get { return ResourceManager.GetString("btnOK", Culture); } }
        public static string btnShowAllGroupsFound { get { return ResourceManager.GetString("btnShowAllGroupsFound", Culture); } }
        public static string cbxExpectBytesSwapped { get { return ResourceManager.GetString("cbxExpectBytesSwapped", Culture); } }
        public static string cbxExpectHexNumbers { get { return ResourceManager.GetString("cbxExpectHexNumbers", Culture); } }
        public static string cbxExpectMifareCardNos { get { return ResourceManager.GetString("cbxExpectMifareCardNos", Culture); } }
        public static string chkEnablePhotoSync { get { return ResourceManager.GetString("chkEnablePhotoSync", Culture); } }
        public static string chkEnableThirdPartyApp { get { return ResourceManager.GetString("chkEnableThirdPartyApp", Culture); } }
        public static string evaluateTT { get { return ResourceManager.GetString("evaluateTT", Culture); } }
        public static string fixedName { get { return ResourceManager.GetString("fixedName", Culture); } }
        public static string gbMainCard { get { return ResourceManager.GetString("gbMainCard", Culture); } }
        public static string gbMainCardPinLp { get { return ResourceManager.GetString("gbMainCardPinLp", Culture); } }
        public static string gbMainDepSource { get { return ResourceManager.GetString("gbMainDepSource", Culture); } }
        public static string gbMainLp { get { return ResourceManager.GetString("gbMainLp", Culture); } }
        public static string gbMainPin { get { return ResourceManager.GetString("gbMainPin", Culture); } }
        public static string gbxAll { get { return ResourceManager.GetString("gbxAll", Culture); } }
        public static string gbxAppAttrRel { get { return ResourceManager.GetString("gbxAppAttrRel", Culture); } }
        public static string gbxApplication { get { return ResourceManager.GetString("gbxApplication", Culture); } }
        public static string gbxAttrCard { get { return ResourceManager.GetString("gbxAttrCard", Culture); } }
        public static string gbxAttrFld { get { return ResourceManager.GetString("gbxAttrFld", Culture); } }
        public static string gbxAzureAttributes { get { return ResourceManager.GetString("gbxAzureAttributes", Culture); } }
        public static string gbxCardAttribute { get { return ResourceManager.GetString("gbxCardAttribute", Culture); } }
        public static string gbxCardSettings { get { return ResourceManager.GetString("gbxCardSettings", Culture); } }
        public static string gbxConnections { get { return ResourceManager.GetString("gbxConnections", Culture); } }
        public static string gbxDepartment { get { return ResourceManager.GetString("gbxDepartment", Culture); } }
        public static string gbxDepartmentName { get { return ResourceManager.GetString("gbxDepartmentName", Culture); } }
        public static string gbxDepartmentSourceType { get { return ResourceManager.GetString("gbxDepartmentSourceType", Culture); } }
        public static string gbxExecutionTiming { get { return ResourceManager.GetString("gbxExecutionTiming", Culture); } }
        public static string gbxLicenceplateAttribute { get { return ResourceManager.GetString("gbxLicenceplateAttribute", Culture); } }
        public static string gbxNet2 { get { return ResourceManager.GetString("gbxNet2", Culture); } }
        public static string gbxNet2AM { get { return ResourceManager.GetString("gbxNet2AM", Culture); } }
        public static string gbxNetworkCredentials { get { return ResourceManager.GetString("gbxNetworkCredentials", Culture); } }
        public static string gbxPinAttribute { get { return ResourceManager.GetString("gbxPinAttribute", Culture); } }
        public static string gbxSecurityAttrSet { get { return ResourceManager.GetString("gbxSecurityAttrSet", Culture); } }
        public static string gbxSelectedDepartmentAttr { get { return ResourceManager.GetString("gbxSelectedDepartmentAttr", Culture); } }
        public static string gbxTenantConnection { get { return ResourceManager.GetString("gbxTenantConnection", Culture); } }
        public static string gbxUserAttr { get { return ResourceManager.GetString("gbxUserAttr", Culture); } }
        public static string hdrUsersOfGroups { get { return ResourceManager.GetString("hdrUsersOfGroups", Culture); } }
        public static string lblApplicationAttr { get { return ResourceManager.GetString("lblApplicationAttr", Culture); } }
        public static string lblAzureClientSecret { get { return ResourceManager.GetString("lblAzureClientSecret", Culture); } }
        public static string lblAzureRelations { get { return ResourceManager.GetString("lblAzureRelations", Culture); } }
        public static string lblCard { get { return ResourceManager.GetString("lblCard", Culture); } }
        public static string lblCardType { get { return ResourceManager.GetString("lblCardType", Culture); } }
        public static string lblClientId { get { return ResourceManager.GetString("lblClientId", Culture); } }
        public static string lblDepOriginType { get { return ResourceManager.GetString("lblDepOriginType", Culture); } }
        public static string lblDepOriginType2 { get { return ResourceManager.GetString("lblDepOriginType2", Culture); } }
        public static string lblDepSource { get { return ResourceManager.GetString("lblDepSource", Culture); } }
        public static string lblDepSource2 { get { return ResourceManager.GetString("lblDepSource2", Culture); } }
        public static string lblDomain { get { return ResourceManager.GetString("lblDomain", Culture); } }
        public static string lblExecutable { get { return ResourceManager.GetString("lblExecutable", Culture); } }
        public static string lblExtProperty2 { get { return ResourceManager.GetString("lblExtProperty2", Culture); } }
        public static string lblExtensionProperty { get { return ResourceManager.GetString("lblExtensionProperty", Culture); } }
        public static string lblGrp { get { return ResourceManager.GetString("lblGrp", Culture); } }
        public static string lblHdrAzureConnection { get { return ResourceManager.GetString("lblHdrAzureConnection", Culture); } }
        public static string lblHdrGroups { get { return ResourceManager.GetString("lblHdrGroups", Culture); } }
        public static string lblHdrNumMembers { get { return ResourceManager.GetString("lblHdrNumMembers", Culture); } }
        public static string lblHdrPhotoSyncSettings { get { return ResourceManager.GetString("lblHdrPhotoSyncSettings", Culture); } }
        public static string lblHdrThirdPartySettings { get { return ResourceManager.GetString("lblHdrThirdPartySettings", Culture); } }
        public static string lblIgnoreTooltip { get { return ResourceManager.GetString("lblIgnoreTooltip", Culture); } }
        public static string lblIgnoreTypes { get { return ResourceManager.GetString("lblIgnoreTypes", Culture); } }
        public static string lblInterval { get { return ResourceManager.GetString("lblInterval", Culture); } }
        public static string lblLPAttr { get { return ResourceManager.GetString("lblLPAttr", Culture); } }
        public static string lblNumberOfUsers { get { return ResourceManager.GetString("lblNumberOfUsers", Culture); } }
        public static string lblParameters { get { return ResourceManager.GetString("lblParameters", Culture); } }
        public static string lblPassword { get { return ResourceManager.GetString("lblPassword", Culture); } }
        public static string lblPinAttribute { get { return ResourceManager.GetString("lblPinAttribute", Culture); } }
        public static string lblSchemaExtension { get { return ResourceManager.GetString("lblSchemaExtension", Culture); } }
        public static string lblSchemaExtension2 { get { return ResourceManager.GetString("lblSchemaExtension2", Culture); } }
        public static string lblSecurityAttr { get { return ResourceManager.GetString("lblSecurityAttr", Culture); } }
        public static string lblSourceApplication { get { return ResourceManager.GetString("lblSourceApplication", Culture); } }
        public static string lblTenantName { get { return ResourceManager.GetString("lblTenantName", Culture); } }
        public static string lblUseAccessLevelName { get { return ResourceManager.GetString("lblUseAccessLevelName", Culture); } }
        public static string lblUseAzureAttribute { get { return ResourceManager.GetString("lblUseAzureAttribute", Culture); } }
        public static string lblUseFixedDepartmentName { get { return ResourceManager.GetString("lblUseFixedDepartmentName", Culture); } }
        public static string lblUser { get { return ResourceManager.GetString("lblUser", Culture); } }
        public static string lblUserAttr { get { return ResourceManager.GetString("lblUserAttr", Culture); } }
        public static string lblUserAttrProp { get { return ResourceManager.GetString("lblUserAttrProp", Culture); } }
        public static string notUsed { get { return ResourceManager.GetString("notUsed", Culture); } }
        public static string notUsedSquared { get { return ResourceManager.GetString("notUsedSquared", Culture); } }
        public static string pageHdr { get { return ResourceManager.GetString("pageHdr", Culture); } }
        public static string pageHdrCardAttrSel { get { return ResourceManager.GetString("pageHdrCardAttrSel", Culture); } }
        public static string rbnInterval { get { return ResourceManager.GetString("rbnInterval", Culture); } }
        public static string rbnTimes { get { return ResourceManager.GetString("rbnTimes", Culture); } }
        public static string remove { get { return ResourceManager.GetString("remove", Culture); } }
        public static string selectTimezone { get { return ResourceManager.GetString("selectTimezone", Culture); } }
        public static string setFixedInterval { get { return ResourceManager.GetString("setFixedInterval", Culture); } }
        public static string setFixedTimes { get { return ResourceManager.GetString("setFixedTimes", Culture); } }
        public static string setSyncInterval { get { return ResourceManager.GetString("setSyncInterval", Culture); } }
        public static string syncFixedIntervalHdr { get { return ResourceManager.GetString("syncFixedIntervalHdr", Culture); } }
        public static string syncFixedTimes { get { return ResourceManager.GetString("syncFixedTimes", Culture); } }
        public static string syncIntervalInSec { get { return ResourceManager.GetString("syncIntervalInSec", Culture); } }
        public static string syncTimezone { get { return ResourceManager.GetString("syncTimezone", Culture); } }
        public static string ttBtnDelete { get { return ResourceManager.GetString("ttBtnDelete", Culture); } }
        public static string ttBtnEditCard { get { return ResourceManager.GetString("ttBtnEditCard", Culture); } }
        public static string ttBtnEditDepartment { get { return ResourceManager.GetString("ttBtnEditDepartment", Culture); } }
        public static string ttBtnEditLP { get { return ResourceManager.GetString("ttBtnEditLP", Culture); } }
        public static string ttBtnEditPin { get { return ResourceManager.GetString("ttBtnEditPin", Culture); } }
        public static string ttBtnNewRelation { get { return ResourceManager.GetString("ttBtnNewRelation", Culture); } }
        public static string ttEnablePhotoSync { get { return ResourceManager.GetString("ttEnablePhotoSync", Culture); } }
        public static string ttEnableThirdParty { get { return ResourceManager.GetString("ttEnableThirdParty", Culture); } }
        public static string ttExecutable { get { return ResourceManager.GetString("ttExecutable", Culture); } }
        public static string ttParameters { get { return ResourceManager.GetString("ttParameters", Culture); } }
        public static string useFixedInterval { get { return ResourceManager.GetString("useFixedInterval", Culture); } }
        public static string useFixedTimes { get { return ResourceManager.GetString("useFixedTimes", Culture); } }
    }
}
