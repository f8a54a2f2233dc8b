/*
 * Callback signature that receives a string from a sender and returns nothing.
 */
namespace AcuClient
{
	public delegate void StringHandler(object sender, string value);
}
