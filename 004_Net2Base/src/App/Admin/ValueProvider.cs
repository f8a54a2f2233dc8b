/*
 * Callback signature that takes no arguments and returns an integer.
 */
namespace App.Admin
{
	public delegate int ValueProvider();
}
