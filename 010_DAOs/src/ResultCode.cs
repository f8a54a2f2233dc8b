/*
 * Defines ResultCode with explicit values, so Success always casts to 0, Pending to 1 and Failed
 * to 2.
 */
namespace AccessService
{
    public enum ResultCode
    {
        Success = 0,
        Pending = 1,
        Failed = 2
    }
}
