/*
 * Callback signature with no arguments and no return value.
 */
namespace App.Admin
{
	public delegate void ShutdownCallback();
}
