/*
 * Callback signature that tests any object and returns true or false.
 */
namespace AcuClient
{
	public delegate bool ObjectPredicate(object value);
}
