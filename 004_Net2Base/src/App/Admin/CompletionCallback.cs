/*
 * Callback signature that takes no arguments and returns nothing.
 */
namespace App.Admin
{
	public delegate void CompletionCallback();
}
