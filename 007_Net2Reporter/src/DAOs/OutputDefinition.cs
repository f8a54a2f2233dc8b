/*
 * Holds the format and file path where a query's result goes.
 */
namespace Net2Reporter.DAOs
{
	public class OutputDefinition
	{
		public string Format { get; set; }
		public string Path { get; set; }
	}
}
