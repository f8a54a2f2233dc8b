namespace Net2ParkingMgr.Resources
{
    // The manager's texts (Lang.resx)
    internal class Lang
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new System.Resources.ResourceManager("Net2ParkingMgr.Resources.Lang", typeof(Lang).Assembly)); }
        }

        internal static System.Globalization.CultureInfo Culture { get; set; }

        internal static string accessability { get { return ResourceManager.GetString("accessability", Culture); } }
        internal static string autoClearArea { get { return ResourceManager.GetString("autoClearArea", Culture); } }
        internal static string autoClearTime { get { return ResourceManager.GetString("autoClearTime", Culture); } }
        internal static string blockInMin { get { return ResourceManager.GetString("blockInMin", Culture); } }
        internal static string cardAbuseActions { get { return ResourceManager.GetString("cardAbuseActions", Culture); } }
        internal static string checkInterval { get { return ResourceManager.GetString("checkInterval", Culture); } }
        internal static string controller { get { return ResourceManager.GetString("controller", Culture); } }
        internal static string counterUsersSetHidden { get { return ResourceManager.GetString("counterUsersSetHidden", Culture); } }
        internal static string counterUsersSetVisible { get { return ResourceManager.GetString("counterUsersSetVisible", Culture); } }
        internal static string deleteRow { get { return ResourceManager.GetString("deleteRow", Culture); } }
        internal static string department { get { return ResourceManager.GetString("department", Culture); } }
        internal static string depIoRelHdr { get { return ResourceManager.GetString("depIoRelHdr", Culture); } }
        internal static string destination { get { return ResourceManager.GetString("destination", Culture); } }
        internal static string detectionLoop { get { return ResourceManager.GetString("detectionLoop", Culture); } }
        internal static string enableAntipassback { get { return ResourceManager.GetString("enableAntipassback", Culture); } }
        internal static string enableDailyClear { get { return ResourceManager.GetString("enableDailyClear", Culture); } }
        internal static string enableRelay2 { get { return ResourceManager.GetString("enableRelay2", Culture); } }
        internal static string entranceRegulation { get { return ResourceManager.GetString("entranceRegulation", Culture); } }
        internal static string evalBadMapping { get { return ResourceManager.GetString("evalBadMapping", Culture); } }
        internal static string evalNoArea { get { return ResourceManager.GetString("evalNoArea", Culture); } }
        internal static string evalNoCapacity { get { return ResourceManager.GetString("evalNoCapacity", Culture); } }
        internal static string evalNoMapping { get { return ResourceManager.GetString("evalNoMapping", Culture); } }
        internal static string evalOk { get { return ResourceManager.GetString("evalOk", Culture); } }
        internal static string evalSimulatedController { get { return ResourceManager.GetString("evalSimulatedController", Culture); } }
        internal static string evaluationHdr { get { return ResourceManager.GetString("evaluationHdr", Culture); } }
        internal static string exitHdr { get { return ResourceManager.GetString("exitHdr", Culture); } }
        internal static string exitReaders { get { return ResourceManager.GetString("exitReaders", Culture); } }
        internal static string hideCounterUsers { get { return ResourceManager.GetString("hideCounterUsers", Culture); } }
        internal static string holdoffTime { get { return ResourceManager.GetString("holdoffTime", Culture); } }
        internal static string hours { get { return ResourceManager.GetString("hours", Culture); } }
        internal static string input { get { return ResourceManager.GetString("input", Culture); } }
        internal static string ioBoardHdr { get { return ResourceManager.GetString("ioBoardHdr", Culture); } }
        internal static string ioInUseTwice { get { return ResourceManager.GetString("ioInUseTwice", Culture); } }
        internal static string loopInside { get { return ResourceManager.GetString("loopInside", Culture); } }
        internal static string loopIoRelHdr { get { return ResourceManager.GetString("loopIoRelHdr", Culture); } }
        internal static string loopOutside { get { return ResourceManager.GetString("loopOutside", Culture); } }
        internal static string mbWarning { get { return ResourceManager.GetString("mbWarning", Culture); } }
        internal static string minutes { get { return ResourceManager.GetString("minutes", Culture); } }
        internal static string net2EntrySettings { get { return ResourceManager.GetString("net2EntrySettings", Culture); } }
        internal static string noIOModules { get { return ResourceManager.GetString("noIOModules", Culture); } }
        internal static string notConnected { get { return ResourceManager.GetString("notConnected", Culture); } }
        internal static string optionsHdr { get { return ResourceManager.GetString("optionsHdr", Culture); } }
        internal static string peripheral { get { return ResourceManager.GetString("peripheral", Culture); } }
        internal static string reportCardAbuse { get { return ResourceManager.GetString("reportCardAbuse", Culture); } }
        internal static string simutatedController { get { return ResourceManager.GetString("simutatedController", Culture); } }
        internal static string system { get { return ResourceManager.GetString("system", Culture); } }
        internal static string toInside { get { return ResourceManager.GetString("toInside", Culture); } }
        internal static string toOutside { get { return ResourceManager.GetString("toOutside", Culture); } }
        internal static string ttAreas { get { return ResourceManager.GetString("ttAreas", Culture); } }
        internal static string ttBlockTimeInMin { get { return ResourceManager.GetString("ttBlockTimeInMin", Culture); } }
        internal static string ttCheckInterval { get { return ResourceManager.GetString("ttCheckInterval", Culture); } }
        internal static string ttEnabelDailyClear { get { return ResourceManager.GetString("ttEnabelDailyClear", Culture); } }
        internal static string ttEnableAntipassback { get { return ResourceManager.GetString("ttEnableAntipassback", Culture); } }
        internal static string ttEnableRelay2 { get { return ResourceManager.GetString("ttEnableRelay2", Culture); } }
        internal static string ttExitReaders { get { return ResourceManager.GetString("ttExitReaders", Culture); } }
        internal static string ttHoldoffTime { get { return ResourceManager.GetString("ttHoldoffTime", Culture); } }
        internal static string ttNet2EntryMapping { get { return ResourceManager.GetString("ttNet2EntryMapping", Culture); } }
        internal static string ttReportCardAbuse { get { return ResourceManager.GetString("ttReportCardAbuse", Culture); } }
        internal static string ttSimulatedController { get { return ResourceManager.GetString("ttSimulatedController", Culture); } }
        internal static string ttUnRegUserWarn { get { return ResourceManager.GetString("ttUnRegUserWarn", Culture); } }
        internal static string unRegUsersWarn { get { return ResourceManager.GetString("unRegUsersWarn", Culture); } }
        internal static string useNet2Entry { get { return ResourceManager.GetString("useNet2Entry", Culture); } }
    }
}
