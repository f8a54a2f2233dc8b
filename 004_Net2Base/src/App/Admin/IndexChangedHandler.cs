/*
 * Callback signature that receives a single integer index and returns nothing.
 */
using System.Runtime.CompilerServices;

namespace App.Admin
{
	public delegate void IndexChangedHandler(int index);
}
