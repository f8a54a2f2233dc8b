/*
 * Writes a data set's first table to a UTF-8 file, one header line then one line per row, joining
 * cells with a separator from the string table and escaping each cell first.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace Net2Reporter.Host
{
	public static class CsvExporter
	{
		// Writes the first table of the data set to a CSV file
		public static void WriteCsv(DataSet data, string path)
		{
			// Null or table-less input writes nothing and leaves any existing file untouched.
			if (data == null || data.Tables.Count == 0)
			{
				return;
			}

			DataTable table = data.Tables[0];
			// Append false overwrites any existing file at the path.
			using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
			{
				IEnumerable<string> headers = table.Columns.Cast<DataColumn>()
					.Select(column => Escape(column.ColumnName));
				writer.WriteLine(string.Join(Resources.StringTable.GetString3(), headers));

				foreach (DataRow row in table.Rows)
				{
					IEnumerable<string> cells = table.Columns.Cast<DataColumn>()
						.Select(column => Escape(row[column]?.ToString() ?? Resources.StringTable.GetString4()));
					writer.WriteLine(string.Join(Resources.StringTable.GetString3(), cells));
				}
			}
		}

		private static string Escape(string value)
		{
			if (value == null)
			{
				return Resources.StringTable.GetString4();
			}

			// A cell containing any of these four strings has every occurrence of one of them
			// replaced and is then enclosed by that string; other cells pass through unchanged.
			if (value.Contains(Resources.StringTable.GetString3())
				|| value.Contains(Resources.StringTable.GetString5())
				|| value.Contains(Resources.StringTable.GetString6())
				|| value.Contains(Resources.StringTable.GetString7()))
			{
				value = value.Replace(Resources.StringTable.GetString5(), Resources.StringTable.GetString8());
				return Resources.StringTable.GetString5() + value + Resources.StringTable.GetString5();
			}

			return value;
		}
	}
}
