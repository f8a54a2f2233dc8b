/*
 * Defines TransferDirection with explicit values, Upload at 0 and Download at 1, so each
 * direction's integer stays fixed.
 */
namespace AccessService
{
    public enum TransferDirection
    {
        Upload = 0,
        Download = 1
    }
}
