namespace UiAssets
{
    // Literals of the manager's forms: control names and captions, resource keys, the Net2 SQL
    public static class UiStrings
    {
        public static string A() { return "Icon1"; }
        public static string BA() { return "vGb_AttributeRelation"; }
        public static string BB() { return "lblSourceApplication"; }
        public static string BC() { return "cmbExtensionAttributes"; }
        public static string BD() { return "lbl_ApplicationAttr"; }
        public static string BF() { return "pictureBoxLogo"; }
        public static string BO() { return "lbl_UnConfiguredPin"; }
        public static string BT() { return "vGb_ExtendedProperties"; }
        public static string BU() { return "b_EditUserAttribute"; }
        public static string BW() { return "b_EditSchemaExtension"; }
        public static string BX() { return "b_EditApplicationAttribute"; }
        public static string BY() { return "Attribute"; }
        public static string BZ() { return "b_Cancel"; }
        public static string Bb() { return "Application"; }
        public static string Bc() { return "combo_Application"; }
        public static string Be() { return "pictureBoxHeader"; }
        public static string Bq() { return "lbl_UnConfiguredLicencePlate"; }
        public static string Bs() { return "lbl_UnConfiguredCard"; }
        public static string Bt() { return "Azure attributes"; }
        public static string Bu() { return "Apply"; }
        public static string Bv() { return "panelExtensionSelector"; }
        public static string By() { return "b_OK"; }
        public static string Bz() { return "Cancel"; }
        public static string C() { return "AzureSyncGui.ImageResources"; }
        public static string CK() { return "mainPanel"; }
        public static string D() { return "Edit"; }
        public static string DA() { return "Times"; }
        public static string DB() { return "Interval"; }
        public static string DC() { return "Synchronise the user photos"; }
        public static string DD() { return "Photo sync"; }
        public static string DE() { return "PhotoSyncPanel"; }
        public static string DF() { return "gbxApplication"; }
        public static string DG() { return "txtParameter"; }
        public static string DH() { return "Parameters"; }
        public static string DI() { return "lblExecutable"; }
        public static string DJ() { return "txtEXEPath"; }
        public static string DK() { return "Network credentials"; }
        public static string DL() { return "lblDomain"; }
        public static string DM() { return "txtPassword"; }
        public static string DN() { return "Password"; }
        public static string DO() { return "lblUser"; }
        public static string DP() { return "chkAppEnabled"; }
        public static string DQ() { return "lblHeader"; }
        public static string DR() { return "TimeSettingsControl"; }
        public static string Da() { return "rbnInterval"; }
        public static string Db() { return "chkEnable"; }
        public static string Dc() { return "lblHdrPhotoSync"; }
        public static string Dd() { return "pnTimePanel"; }
        public static string De() { return "Programs (*.exe)|*.exe|All files (*.*)|*.*"; }
        public static string Df() { return "Application"; }
        public static string Dg() { return "lblParameter"; }
        public static string Dh() { return "btnEXEBrowser"; }
        public static string Di() { return "Executable"; }
        public static string Dj() { return "gbxNetworkCredentials"; }
        public static string Dk() { return "txtDomain"; }
        public static string Dl() { return "Domain"; }
        public static string Dm() { return "lblPassword"; }
        public static string Dn() { return "txtUser"; }
        public static string Do() { return "User"; }
        public static string Dp() { return "Start a program after the sync"; }
        public static string Dq() { return "Third-party program"; }
        public static string E() { return "Bitmap4"; }
        public static string EL() { return "groupHeaderLabel"; }
        public static string EM() { return "UsersOfGroupsForm"; }
        public static string EN() { return "SELECT AccessLevelName FROM AccessLevels ORDER BY AccessLevelName"; }
        public static string EO() { return "SELECT TimezoneID, Name FROM Timezones ORDER BY Name"; }
        public static string EP() { return "Could not read the departments: "; }
        public static string El() { return "Group"; }
        public static string Em() { return "Users of the groups"; }
        public static string En() { return "Could not read the access level names"; }
        public static string Eo() { return "Could not read the timezones: "; }
        public static string Ep() { return "A department without a name was found"; }
        public static string F() { return "Reveal"; }
        public static string G() { return "Bitmap8"; }
        public static string H() { return "Bitmap10"; }
        public static string I() { return "Conceal"; }
        public static string J() { return " / "; }
        public static string K() { return "gbxGroups"; }
        public static string L() { return "pnlScroll"; }
        public static string M() { return "pnlUserSummary"; }
        public static string N() { return "0"; }
        public static string O() { return "Number of users"; }
        public static string P() { return "Group"; }
        public static string Q() { return "Members"; }
        public static string R() { return "Members"; }
        public static string S() { return "Group"; }
        public static string T() { return "Close"; }
        public static string U() { return "Show all groups found"; }
        public static string V() { return "$this.Icon"; }
        public static string W() { return "Azure groups and members"; }
        public static string aL() { return "Add time"; }
        public static string aN() { return "extension_"; }
        public static string aT() { return "vGb_SchemaExtension"; }
        public static string aV() { return "panelExtensionAttribute"; }
        public static string aW() { return "cmbSchemaExtension"; }
        public static string aX() { return "User attribute"; }
        public static string aY() { return "Property"; }
        public static string aZ() { return "panelExtensionInfo"; }
        public static string af() { return ""; }
        public static string aj() { return "OK"; }
        public static string @as() { return "tableLayoutAzureAttributes"; }
        public static string ak() { return "addButton"; }
        public static string ao() { return "splitContainerAttributes"; }
        public static string at() { return "Schema extension"; }
        public static string au() { return "Property"; }
        public static string aw() { return "vGb_UserAttributes"; }
        public static string ax() { return "lbl_UserAttribute"; }
        public static string ay() { return "panelUserAttributeScroll"; }
        public static string az() { return "comboUserAttributes"; }
        public static string bB() { return "Unspecified"; }
        public static string bC() { return "Card number, licence plate and PIN"; }
        public static string bD() { return "Net2 access means"; }
        public static string bE() { return "PIN attribute"; }
        public static string bF() { return "Licence plate attribute"; }
        public static string bG() { return "Card number attribute"; }
        public static string bH() { return "Card settings"; }
        public static string bI() { return "Card type"; }
        public static string bJ() { return "cb_ExpectByteSwapped"; }
        public static string bK() { return "cb_ExpectHexNumbers"; }
        public static string bL() { return "cb_ExpectCardNos"; }
        public static string bM() { return "vGb_SecurityAttributes"; }
        public static string bN() { return "lbl_SecurityAttribute"; }
        public static string bO() { return "panelSecurityAttributeScroll"; }
        public static string bP() { return "comboSecurityAttributeSet"; }
        public static string bQ() { return "lblSchemaExtension2"; }
        public static string bR() { return "lbl_IgnoreTypes"; }
        public static string bS() { return "clb_IgnoredCards"; }
        public static string bT() { return "Azure attributes of the access means"; }
        public static string bb() { return "vGb_CardData_MainForm"; }
        public static string bc() { return "vGb_NativeAttributes"; }
        public static string bd() { return "vGb_PinAttribute"; }
        public static string be() { return "vGb_LicenceplateAttribute"; }
        public static string bf() { return "vGb_CardAttribute"; }
        public static string bg() { return "vGb_CardSettings"; }
        public static string bh() { return "lbl_CardType"; }
        public static string bi() { return "cmb_CardType"; }
        public static string bj() { return "Expect the bytes swapped"; }
        public static string bk() { return "Expect hexadecimal numbers"; }
        public static string bl() { return "Expect Mifare card numbers"; }
        public static string bm() { return "Custom security attribute set"; }
        public static string bn() { return "Attribute"; }
        public static string bo() { return "panelSecurityAttributes"; }
        public static string bp() { return "b_EditSecurityAttribute"; }
        public static string bq() { return "Application extension attribute"; }
        public static string br() { return "Ignored card types"; }
        public static string bs() { return "CardAttributeSelectionForm"; }
        public static string c() { return "Delete"; }
        public static string cJ() { return "Show"; }
        public static string cK() { return "Tenant connection"; }
        public static string cL() { return "secretLabel"; }
        public static string cM() { return "clientIdLabel"; }
        public static string cN() { return "tenantNameLabel"; }
        public static string cO() { return "clientIdTextBox"; }
        public static string cP() { return "connectionsGroupBox"; }
        public static string cQ() { return "connectionsListPanel"; }
        public static string cR() { return "Azure connection"; }
        public static string cU() { return "pnMainPanel"; }
        public static string cV() { return "gbxExecutionProperties"; }
        public static string cW() { return "tabRepeatEvery"; }
        public static string cX() { return "nudInterval"; }
        public static string cY() { return "Every n sync runs"; }
        public static string cZ() { return "btnAddTime"; }
        public static string cj() { return "tenantGroupBox"; }
        public static string ck() { return "Add"; }
        public static string cl() { return "Client secret"; }
        public static string cm() { return "Client ID"; }
        public static string cn() { return "Tenant name"; }
        public static string co() { return "tenantNameTextBox"; }
        public static string cp() { return "Connections"; }
        public static string cq() { return "headerLabel"; }
        public static string cr() { return "TenantConnectionsControl"; }
        public static string ct() { return "{0}:{1}"; }
        public static string cu() { return "pnGeneralInner"; }
        public static string cv() { return "Execution timing"; }
        public static string cw() { return "pageInterval"; }
        public static string cx() { return "lblInterval"; }
        public static string cy() { return "pageTimeOfDay"; }
        public static string cz() { return "rbnTimes"; }
        public static string d() { return "Bitmap3"; }
        public static string e() { return "ExportLicence"; }
        public static string f() { return "Browse"; }
        public static string g() { return "Logo"; }
        public static string h() { return "Icon2"; }
        public static string i() { return "Users"; }
        public static string j() { return "btnShowUsers"; }
        public static string k() { return "Azure groups"; }
        public static string l() { return "pnlRows"; }
        public static string m() { return "lblUserCount"; }
        public static string n() { return "lblUserCaption"; }
        public static string o() { return "panelMain"; }
        public static string p() { return "lblHeaderCount"; }
        public static string q() { return "lblHdrNumMembers"; }
        public static string r() { return "lblHdrGroups"; }
        public static string s() { return "btnClose"; }
        public static string t() { return "btnShowAllGroups"; }
        public static string u() { return "Microsoft Sans Serif"; }
        public static string v() { return "AzureGroupsForm"; }
    }
}
