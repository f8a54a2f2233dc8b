/*
 * Row shape pairing a nullable access-level id with its name.
 */
namespace Net2Base.Net2Proxy 
{
    internal class ProxyGetAccessLevelsForAreaIds
    {
       public int? AccesLevelID { get; set; }
       public string AccessLevelName {get; set;}
    }
}
