/*
 * Value type that holds a range start, a range end, a caption and an increment step.
 */
namespace CertificateTools
{
	public struct ReadingRange
	{
		public int RangeStart;

		public int RangeEnd;

		public string Caption;

		public int Increment;
	}
}
