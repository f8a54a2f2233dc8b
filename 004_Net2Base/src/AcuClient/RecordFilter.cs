/*
 * Callback signature that tests a record given by id, index, text and flag.
 */
namespace AcuClient
{
	public delegate bool RecordFilter(object sender, int id, int index, string text, bool flag);
}
