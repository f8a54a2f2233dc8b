/*
 * Declares six ordered phases, Initial through Sixth, valued zero to five.
 */
namespace ADSync.Config
{
    public enum Phase
    {
        Initial = 0,
        Second = 1,
        Third = 2,
        Fourth = 3,
        Fifth = 4,
        Sixth = 5,
    };
}
