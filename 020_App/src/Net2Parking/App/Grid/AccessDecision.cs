/*
 * A flag, false until SetHandled is called, saying whether a request was handled.
 */
namespace App.Grid
{
	public class AccessDecision
	{
		private bool handled;
		public bool IsHandled()
		{
			return handled;
		}
		public void SetHandled(bool value)
		{
			handled = value;
		}
	}
}
