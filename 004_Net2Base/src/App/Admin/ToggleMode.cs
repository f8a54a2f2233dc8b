/*
 * Two-valued switch mode, where Off is 0 and On is 1.
 */
namespace App.Admin
{
	public enum ToggleMode
	{
		Off = 0,
		On = 1
	}
}
