/*
 * Callback signature that tests a Bb item from a sender, returning true or false.
 */
namespace AcuClient
{
	public delegate bool ItemFilter(object sender, Bb item);
}
