/*
 * Turns a list into a DataSet holding exactly one DataTable. A list of Dictionary<string, string>
 * becomes string columns named after the first dictionary's keys. Any other element type becomes
 * one column per public property of the first element, with nullable types unwrapped and nulls
 * stored as DBNull. A null or empty list still yields the DataSet, holding one empty table without
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;

namespace Net2Base.Net2Proxy
{
    class ConversionTools
    {
        /// <summary>
        /// Helper for converting a List to a DataSet holding one table
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static DataSet ListToDataSet<T>(List<T> list)
        {
            //Populate
            DataSet ds = new DataSet();
            DataTable tbl = new DataTable();
            ds.Tables.Add(tbl);
            if (list != null && list.Count > 0)
            {
                //If of Type Dictionary<string, string>
                if (typeof(T).Equals(typeof(Dictionary<string, string>)))
                {
                    // T was just checked to equal the dictionary type, so this cast matches the
                    // list's own type.
                    List<Dictionary<string, string>> MyDicList = (List<Dictionary<string, string>>)Convert.ChangeType(list, typeof(List<Dictionary<string, string>>));

                    Type type = typeof(String);
                    //Add Columns to Table
                    foreach (string key in MyDicList[0].Keys)
                    {
                        string colName = key;
                        // Only the first character is raised, so a key userName becomes the column
                        // UserName, while Name stays as it is.
                        if (Char.IsLower(colName[0]))
                        {
                            //Make first letter Capital
                            colName = Char.ToUpper(colName[0]) + colName.Substring(1);
                        }
                        tbl.Columns.Add(new DataColumn(colName, type));
                    }
                    //Populate Table with data.
                    foreach (Dictionary<string, string> obj in MyDicList)
                    {
                        // Values are matched to columns by position, in each dictionary's own
                        // enumeration order, not by key.
                        tbl.Rows.Add(obj.Values.ToArray());
                    }
                }
                else
                {
                    //If Type is anything else
                    IList<PropertyInfo> props = new List<PropertyInfo>(list[0].GetType().GetProperties());
                    foreach (PropertyInfo info in props)
                    {
                        Type type = info.PropertyType;
                        // DataTable columns do not accept Nullable<> types, so an int? property
                        // becomes an Int32 column.
                        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                            type = Nullable.GetUnderlyingType(type);
                        tbl.Columns.Add(info.Name, type);
                    }
                    //Populate Table with data.
                    foreach (T t in list)
                    {
                        DataRow row = tbl.NewRow();
                        foreach (PropertyInfo info in props)
                        {
                            object obj = info.GetValue(t, null);
                            // A null value is stored as DBNull.Value, which is how a DataRow marks
                            // an empty cell.
                            row[info.Name] = obj ?? DBNull.Value;
                        }
                        tbl.Rows.Add(row);
                    }
                }
            }
            return ds;
        }
    }
}
