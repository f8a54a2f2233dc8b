/*
 * Declares two record holders with no behaviour; the icon record shares the SiteGraphicID property
 * with the graphic record.
 */
namespace Net2Base.Net2Proxy
{
    class ProxyGetSiteGraphics
    {
        public int? SiteGraphicID { get; set; }
        public string ImageName { get; set; }
        public string Name { get; set; }
    }
    class ProxyGetSiteGraphicIcons
    {
        public int? SiteGraphicIconID { get; set; }
        public int? SiteGraphicID { get; set; }
        public int? IconType { get; set; }
        public int? IconSize { get; set; }
        public int? X { get; set; }
        public int? Y { get; set; }
        public string Name { get; set; }
        public int? NamePosition { get; set; }
        public int? ID { get; set; }
        /// <summary>
        /// These five flags are plain bool, not bool?, so they default to false, and a table built
        /// from them never holds DBNull in those columns.
        /// </summary>
        public bool ShowName { get; set; }
        public bool ShowID { get; set; }
        public bool ShowStatus { get; set; }
        public bool ShowLastEvent { get; set; }
        public bool ShowOnAlarm { get; set; }
        public string PeripheralName { get; set; }
    }
}
