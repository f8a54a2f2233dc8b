/*
 * Callback signature that tests a string from a sender, returning true or false.
 */
namespace AcuClient
{
	public delegate bool StringFilter(object sender, string value);
}
