using System;
using System.Text;
using System.Data; // handling the DataSet in GetBytes()
using Newtonsoft.Json; // converting column values created above to JSON

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Writes the first table of a DataSet as an array of objects, one per row, keyed by column
    /// name, for example [{"Id":1,"Name":"x"}].
    /// </summary>
    public class QueryDBRes : BaseJsonObj
    {
        public QueryDBRes(DataSet data)
        {
            m_data = data;
        }

        public override byte[] GetBytes()
        {
            StringBuilder sb = new StringBuilder().Append('[');

            // send each row from the requested table
            int numRows = m_data.Tables[0].Rows.Count;
            // m_data must not be null and must hold at least one table. Any further tables are
            // ignored.
            int numColumns = m_data.Tables[0].Columns.Count;

            int numRowsSent = 0;
            foreach (DataRow row in m_data.Tables[0].Rows)
            {
                // add an object for each row
                sb.Append('{');
                

                // add each column with a key-value pair
                int numColumnsSent = 0;
                foreach (DataColumn column in m_data.Tables[0].Columns)
                {
                    sb.Append(JsonConvert.ToString(column.ColumnName));
                    sb.Append(":");

                    object rawVal = row[column];
                    // DBNull becomes JSON null.
                    if (rawVal == DBNull.Value)
                    {
                        sb.Append("null");
                    }
                    else if(column.DataType.Name.Equals("Byte[]"))
                    {
                        // byte[] columns are sent as quoted Base64, whose alphabet needs no JSON
                        // escaping.
                        sb.Append("\"" + Convert.ToBase64String((byte[])rawVal) + "\"");
                    }
                    else // a convertable .NET type
                    {
                        // Other values go through JsonConvert.ToString, which quotes and escapes
                        // strings and dates.
                        sb.Append(JsonConvert.ToString(rawVal));
                    }

                    numColumnsSent++;
                    if (numColumnsSent < numColumns)
                    {
                        sb.Append(',');
                    } // other table row column follows
                }

                sb.Append('}');

                numRowsSent++;
                if (numRowsSent < numRows)
                {
                    sb.Append(',');
                } // other table row follows
            }
            
            sb.Append(']');

            return encoding.GetBytes(sb.ToString());
        }

        System.Data.DataSet m_data = null;
    }
}
