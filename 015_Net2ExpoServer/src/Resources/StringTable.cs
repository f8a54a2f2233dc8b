namespace ControlText
{
    // strings of the manager's designer code: control names, default captions, fonts, resource names
    internal static class StringTable
    {
        internal static string GetString0() { return "The Net2 card types could not be read"; }
        internal static string GetString1() { return "Logo"; }
        internal static string GetString5() { return "Net2ExpoServerMgr.Properties.ImageResources"; }
        internal static string GetString6() { return "Icon"; }
        internal static string GetString7() { return "Add"; }
        internal static string GetString8() { return "Delete"; }
        internal static string GetString9() { return "Banner"; }
        internal static string GetString10() { return "{0}:{1:00}"; }
        internal static string GetString11() { return "tbName"; }
        internal static string GetString12() { return "numValidity"; }
        internal static string GetString13() { return "Microsoft Sans Serif"; }
        internal static string GetString14() { return "labelDuration"; }
        internal static string GetString15() { return "0:00"; }
        internal static string GetString16() { return "picRemove"; }
        internal static string GetString17() { return "Microsoft Sans Serif"; }
        internal static string GetString18() { return "ValidityDurationEditor"; }
        internal static string GetString19() { return "New duration"; }
        internal static string GetString20() { return "MainPanel"; }
        internal static string GetString21() { return "TitlePanel"; }
        internal static string GetString22() { return "TipLabel"; }
        internal static string GetString23() { return "Minutes"; }
        internal static string GetString24() { return "PreferenceLink"; }
        internal static string GetString25() { return "Name"; }
        internal static string GetString26() { return "AddNewVDButton"; }
        internal static string GetString27() { return "vdInternalPanel"; }
        internal static string GetString28() { return "ListPanel"; }
        internal static string GetString29() { return "infoLabel"; }
        internal static string GetString30() { return "No validity durations active!"; }
        internal static string GetString31() { return "defineValidityDurations"; }
        internal static string GetString32() { return "Validity durations:"; }
        internal static string GetString33() { return "titleLabel"; }
        internal static string GetString34() { return "Define Validity Durations"; }
        internal static string GetString35() { return "ValidityDurationSettings"; }
        internal static string GetString36() { return "Fixed access level:"; }
        internal static string GetString37() { return "checkedListBox"; }
        internal static string GetString38() { return "selectAccessLevels"; }
        internal static string GetString39() { return "Access levels:"; }
        internal static string GetString40() { return "Expo access level settings"; }
        internal static string GetString41() { return "AccessLevelSettings"; }
    }
}
