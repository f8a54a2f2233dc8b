namespace Net2ReporterMgr {
    static class UiKeys {
        public static string i() { return "Id"; }
        public static string V() { return "Enabled"; }
        public static string ac() { return "colId"; }
        public static string aD() { return "colEdit"; }
        public static string ad() { return "colDelete"; }
        public static string aE() { return "-"; }
        public static string ae() { return "hh\\:mm"; }
        public static string aF() { return "Microsoft Sans Serif"; }
        public static string af() { return "pnlMain"; }
        public static string aG() { return "btnAddQuery"; }
        public static string ag() { return "Add"; }
        public static string aH() { return "grpQueries"; }
        public static string ah() { return "Queries"; }
        public static string aI() { return "Segoe UI"; }
        public static string ai() { return "dgvQueries"; }
        public static string aJ() { return "lblTitle"; }
        public static string aj() { return "Reporter settings"; }
        public static string aK() { return "Schedule"; }
        public static string ak() { return "colSchedule"; }
        public static string aL() { return "colEnabled"; }
        public static string al() { return "Edit"; }
        public static string aM() { return "Delete"; }
        public static string am() { return "QueryPanel"; }
    }
}
