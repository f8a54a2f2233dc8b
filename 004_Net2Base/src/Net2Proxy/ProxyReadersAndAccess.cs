/*
 * Declares small record holders for access checks, cards, timezones and settings, with nullable
 * members and no behaviour.
 */
namespace Net2Base.Net2Proxy
{
    class ProxyCheckTimezone
    {
        public int? AccessLevelID { get; set; }
        public int? TimezoneID { get; set; }
        public int? AreaID { get; set; }
    }

    class ProxyGetAltOperatorLevel
    {
        public int? UserID { get; set; }
        public string Rights { get; set; }
    }

    class ProxyGetName
    {
        public string Name { get; set; }
    }

    class ProxyGetCards
    {
        public int? UserID { get; set; }
        public int? CardNumber { get; set; }
        public bool? LostCard { get; set; }
        public short? CardTypeID { get; set; }
    }

    class ProxyGetCardIsPlate
    {
        public int? UserID { get; set; }
        public string VehicleIndex { get; set; }
        public string VehicleIndexKey { get; set; }
        public int? VehicleID { get; set; }
        public int? VehicleWiegandID { get; set; }
    }

    class ProxyGetClockReaderIds
    {
        public int? SerialNumber { get; set; }
    }

    /// <summary>
    /// The only public class in this file; the others have no access modifier and are therefore
    /// internal to their assembly.
    /// </summary>
    public class ProxyGetNet2ServerAppSetting
    {
        public string Value { get; set; }
    }

    class ProxyGetTimezoneIDName
    {
        public int? TimezoneID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Carries only VehicleIndex, the same string property name that ProxyGetCardIsPlate uses.
    /// </summary>
    class ProxyModifyCard
    {
        public string VehicleIndex { get; set; }
    }
}
