/*
 * Callback signature that receives a sender and a boolean state value.
 */
using System.Runtime.CompilerServices;

namespace App.Admin
{
	public delegate void StateChangedHandler(object sender, bool state);
}
