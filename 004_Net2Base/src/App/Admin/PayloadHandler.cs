/*
 * Callback signature that receives a sender, a raw byte payload and an E argument.
 */
using System.Runtime.CompilerServices;

namespace App.Admin
{
	public delegate void PayloadHandler(object sender, byte[] payload, E args);
}
