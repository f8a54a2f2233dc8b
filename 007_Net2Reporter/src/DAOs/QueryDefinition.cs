/*
 * Holds one configured report query: SQL text, enable flag, schedule, optional period, output and
 * mail settings, plus a summary string.
 */
using Net2Reporter.Logic;
using Net2Reporter.DAOs;

namespace Net2Reporter.DAOs
{
	public class QueryDefinition
	{
		public string Id { get; set; }
		public bool Enabled { get; set; }
		public string QueryText { get; set; }
		public Period? Period { get; set; }
		public Schedule Schedule { get; set; }
		public OutputDefinition Output { get; set; }
		public bool MailResult { get; set; }
		public string Contacts { get; set; }

		public override string ToString()
		{
			// Null-conditional access keeps the summary usable when Schedule or Output is unset.
			return $"Query: Id='{Id}', Enabled={Enabled}, Schedule='{Schedule?.ToString()}', OutputPath='{Output?.Path}'";
		}
	}
}
