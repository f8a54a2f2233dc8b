/*
 * Static helpers test, set and clear bits in an int mask; callers' variables never change.
 */
namespace AcuClient
{
	public class BitFlags
	{
		public static bool HasFlag(int value, int flag)
		{
			return (value & flag) == flag;
		}
		public static int SetFlag(int value, int flag)
		{
			value |= flag;
			return value;
		}
		public static int ClearFlag(int value, int flag)
		{
			return value & ~flag;
		}
	}
}
