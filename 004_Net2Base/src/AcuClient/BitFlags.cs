namespace AcuClient
{
	public class BitFlags
	{
		public static bool HasFlag(int b, int c)
		{
			return (b & c) == c;
		}
		public static int SetFlag(int b, int c)
		{
			b |= c;
			return b;
		}
		public static int ClearFlag(int b, int c)
		{
			return b & ~c;
		}
	}
}
