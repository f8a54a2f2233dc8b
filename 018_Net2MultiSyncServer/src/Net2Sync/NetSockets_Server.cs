/*
 * Four named stages with explicit int values one through four.
 */
namespace Net2Sync
{
	public enum Stage: int
	{
		/// <summary>
		/// Numbering starts at one, so default(Stage) matches no member.
		/// </summary>
		First = 1,
		Second = 2,
		Third = 3,
		Fourth = 4
	}
}
