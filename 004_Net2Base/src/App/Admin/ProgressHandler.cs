/*
 * Callback signature that receives an integer progress value and returns nothing.
 */
namespace App.Admin
{
	public delegate void ProgressHandler(int progress);
}
