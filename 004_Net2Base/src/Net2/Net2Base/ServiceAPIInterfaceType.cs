/*
 * API exposure setting: Disabled, Local or All, implicitly numbered 0 to 2.
 */
namespace Net2Base.DAO
{
    public enum ServiceAPIInterfaceType
    {
        Disabled,
        Local,
        All
    }
    
    
}
