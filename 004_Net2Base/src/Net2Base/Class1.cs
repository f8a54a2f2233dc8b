using App.Strings;
using Net2Base.DAO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace AcuClient
{
    /// <summary>
    /// Sets of helpers to work with Database and generate the proper object
    /// </summary>
    public static class RowValueReader
    {
        /// <summary>
        /// Check if the dataset has tables, and rows unless told to skip them
        /// </summary>
        /// <param name="intDataset">Dataset to evaluate</param>
        /// <param name="intSkipRows">If false, it will evaluate if the dataset has any row</param>
        public static bool HasRows(DataSet intDataset, bool intSkipRows)
        {
            // A null dataset, or one with no tables, is false whatever intSkipRows says.
            var gclMsg = intDataset != null && intDataset.Tables != null && intDataset.Tables.Count > 0;
            // Only the first table is checked for rows. Rows in later tables are ignored.
            if (gclMsg && !intSkipRows)
                gclMsg = intDataset.Tables[0].Rows.Count > 0;

            return gclMsg;
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as nullable int
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        public static Int32? GetNullableInt(DataRow intDataRow, int intCellIndex)
        {
            // DBNull maps to null. An out-of-range index or a missing column throws here.
            if (intDataRow[intCellIndex] == DBNull.Value)
                return null;

            // Text cells are parsed rather than converted, so text that does not parse yields null
            // instead of throwing. For example, "12" gives 12, while "12.5" and "abc" give null.
            if (intDataRow[intCellIndex] is string)
            {
                int returnValue;
                if (int.TryParse((string)intDataRow[intCellIndex], out returnValue))
                    return returnValue;
                else
                    return null;

            }

            // Convert.ToInt32 rounds fractional values to the nearest even integer, so 2.5 gives 2
            // and 3.5 gives 4. Values outside the Int32 range throw OverflowException.
            return Convert.ToInt32(intDataRow[intCellIndex]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell name as nullable int
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        public static Int32? GetNullableInt(DataRow intDataRow, string intCellName)
        {
            if (intDataRow[intCellName] == DBNull.Value)
                return null;

            // Unlike the index overload there is no string branch, so non-numeric text throws
            // FormatException here instead of returning null.
            return Convert.ToInt32(intDataRow[intCellName]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as int
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static int GetInt(DataRow intDataRow, int intCellIndex, int intDefaultValue)
        {
            // The catch turns a missing column, an overflow or an unconvertible value into the
            // default. A bad cell therefore cannot be told apart from a DBNull one.
            try
            {
                var rtnMsg = GetNullableInt(intDataRow, intCellIndex);
                return rtnMsg.HasValue ? rtnMsg.Value : intDefaultValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as int
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static int GetInt(DataRow intDataRow, string intCellName, int intDefaultValue)
        {
            // As with the index form, any failure and DBNull both give the default.
            try
            {
                var rtnMsg = GetNullableInt(intDataRow, intCellName);
                return rtnMsg.HasValue ? rtnMsg.Value : intDefaultValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as string
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        public static string GetString(DataRow intDataRow, int intCellIndex)
        {
            // DBNull becomes null rather than an empty string; the overloads with a default test
            // for that null.
            if (intDataRow[intCellIndex] == DBNull.Value)
                return null;

            // Convert.ToString formats numbers and dates with the current culture.
            return Convert.ToString(intDataRow[intCellIndex]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell name as string
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        public static string GetString(DataRow intDataRow, string intCellName)
        {
            if (intDataRow[intCellName] == DBNull.Value)
                return null;

            return Convert.ToString(intDataRow[intCellName]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as String
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static string GetString(DataRow intDataRow, int intCellIndex, string intDefaultValue)
        {
            try
            {
                var rtnMsg = GetString(intDataRow, intCellIndex);
                // An empty string is kept as it is. Only DBNull or a failure falls back to the
                // default.
                return rtnMsg == null ? intDefaultValue : rtnMsg;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as String
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static string GetString(DataRow intDataRow, string intCellName, string intDefaultValue)
        {
            try
            {
                var rtnMsg = GetString(intDataRow, intCellName);
                // An empty string is kept. Only DBNull or a failure falls back to the default.
                return rtnMsg == null ? intDefaultValue : rtnMsg;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as nullable double
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        public static double? GetNullableDouble(DataRow intDataRow, int intCellIndex)
        {
            if (intDataRow[intCellIndex] == DBNull.Value)
                return null;

            // Text is parsed with the current culture's number format.
            return Convert.ToDouble(intDataRow[intCellIndex]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell name as nullable double
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        public static double? GetNullableDouble(DataRow intDataRow, string intCellName)
        {
            if (intDataRow[intCellName] == DBNull.Value)
                return null;

            return Convert.ToDouble(intDataRow[intCellName]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as double
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static double GetDouble(DataRow intDataRow, int intCellIndex, double intDefaultValue)
        {
            try
            {
                var rtnMsg = GetNullableDouble(intDataRow, intCellIndex);
                return rtnMsg.HasValue ? rtnMsg.Value : intDefaultValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as double
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static double GetDouble(DataRow intDataRow, string intCellName, double intDefaultValue)
        {
            try
            {
                var rtnMsg = GetNullableDouble(intDataRow, intCellName);
                return rtnMsg.HasValue ? rtnMsg.Value : intDefaultValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as nullable long
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        public static long? GetNullableLong(DataRow intDataRow, int intCellIndex)
        {
            if (intDataRow[intCellIndex] == DBNull.Value)
                return null;

            // Fractional values round to the nearest even integer, as with the int getters. Values
            // outside the Int64 range throw.
            return Convert.ToInt64(intDataRow[intCellIndex]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell name as nullable long
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        public static long? GetNullableLong(DataRow intDataRow, string intCellName)
        {
            if (intDataRow[intCellName] == DBNull.Value)
                return null;

            return Convert.ToInt64(intDataRow[intCellName]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as long
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static long GetLong(DataRow intDataRow, int intCellIndex, long intDefaultValue)
        {
            try
            {
                var rtnMsg = GetNullableLong(intDataRow, intCellIndex);
                return rtnMsg.HasValue ? rtnMsg.Value : intDefaultValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as long
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static long GetLong(DataRow intDataRow, string intCellName, long intDefaultValue)
        {
            try
            {
                var rtnMsg = GetNullableLong(intDataRow, intCellName);
                return rtnMsg.HasValue ? rtnMsg.Value : intDefaultValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Changes the <paramref name="intDateTime"/> kind to local
        /// </summary>
        /// <param name="intDateTime">datetime to change</param>
        /// <returns>the given date modified</returns>
        private static DateTime ToLocalKind(DateTime intDateTime)
        {
            // Only the Kind is relabelled and the ticks are kept, so no time zone conversion
            // happens. For example, 10:00 Utc becomes 10:00 Local, not the local equivalent.
            return new DateTime(intDateTime.Ticks, DateTimeKind.Local);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as nullable DateTime
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="localizeTime">true to specify the time in this computer's timezone</param>
        public static DateTime? GetNullableDateTime(DataRow intDataRow, int intCellIndex, bool localizeTime = false)
        {
            // A cell whose runtime type name does not equal this StringTable entry yields null,
            // just like DBNull, instead of being converted.
            if (intDataRow[intCellIndex] == DBNull.Value || !intDataRow[intCellIndex].GetType().Name.Equals(StringTable.GetString393()))
                return null;

            return localizeTime ? ToLocalKind((DateTime)intDataRow[intCellIndex]) : (DateTime)intDataRow[intCellIndex];
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell name as nullable DateTime
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="localizeTime">true to specify the time in this computer's timezone</param>
        public static DateTime? GetNullableDateTime(DataRow intDataRow, string intCellName, bool localizeTime = false)
        {
            // Same type-name rule as the index overload: a non-matching cell gives null.
            if (intDataRow[intCellName] == DBNull.Value || !intDataRow[intCellName].GetType().Name.Equals(StringTable.GetString393()))
                return null;

            return localizeTime ? ToLocalKind((DateTime)intDataRow[intCellName]) : (DateTime)intDataRow[intCellName];
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as DateTime
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        /// <param name="localizeTime">true to specify the time in this computer's timezone</param>
        public static DateTime GetDateTime(DataRow intDataRow, int intCellIndex, DateTime intDefaultValue, bool localizeTime = false)
        {
            try
            {
                // Presence is checked with the same type-name rule, so a cell of any other type
                // returns the default. The value is then read again and relabelled only if
                // localizeTime is set.
                if (!GetNullableDateTime(intDataRow, intCellIndex).HasValue)
                    return intDefaultValue;

                if (!localizeTime)
                    return (DateTime)intDataRow[intCellIndex];

                return ToLocalKind((DateTime)intDataRow[intCellIndex]);
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as DateTime
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        /// <param name="localizeTime">true to specify the time in this computer's timezone</param>
        public static DateTime GetDateTime(DataRow intDataRow, string intCellName, DateTime intDefaultValue, bool localizeTime = false)
        {
            try
            {
                // A non-matching type or DBNull gives the default before any cast is tried.
                if (!GetNullableDateTime(intDataRow, intCellName).HasValue)
                    return intDefaultValue;

                return localizeTime ? ToLocalKind((DateTime)intDataRow[intCellName]) : (DateTime)intDataRow[intCellName];
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as nullable bool
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        public static bool? GetNullableBool(DataRow intDataRow, int intCellIndex)
        {
            if (intDataRow[intCellIndex] == DBNull.Value)
                return null;

            // Numbers are true when non-zero. Text must be "True" or "False" in any letter case;
            // other text throws.
            return Convert.ToBoolean(intDataRow[intCellIndex]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell name as nullable bool
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        public static bool? GetNullableBool(DataRow intDataRow, string intCellName)
        {
            if (intDataRow[intCellName] == DBNull.Value)
                return null;

            // Same conversion rules as the index overload: numbers are true when non-zero, and
            // text other than "True" or "False" throws.
            return Convert.ToBoolean(intDataRow[intCellName]);
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as bool
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static bool GetBool(DataRow intDataRow, int intCellIndex, bool intDefaultValue)
        {
            try
            {
                var returnValue = GetNullableBool(intDataRow, intCellIndex);
                if (!returnValue.HasValue)
                    return intDefaultValue;

                return returnValue.Value;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as bool
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static bool GetBool(DataRow intDataRow, string intCellName, bool intDefaultValue)
        {
            try
            {
                var returnValue = GetNullableBool(intDataRow, intCellName);
                if (!returnValue.HasValue)
                    return intDefaultValue;

                return returnValue.Value;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as BYTE[]
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        public static byte[] GetBytes(DataRow intDataRow, int intCellIndex)
        {
            if (intDataRow[intCellIndex] == DBNull.Value)
                return null;

            // The row's array is copied through a stream, so the returned array is separate from
            // the one in the row. A cell that is not a byte array throws InvalidCastException.
            using (MemoryStream reader = new MemoryStream((byte[])intDataRow[intCellIndex]))
            {
                return ReadAll(reader);
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as BYTE[]
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        public static byte[] GetBytes(DataRow intDataRow, string intCellName)
        {
            if (intDataRow[intCellName] == DBNull.Value)
                return null;

            using (MemoryStream reader = new MemoryStream((byte[])intDataRow[intCellName]))
            {
                return ReadAll(reader);
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as BYTE[]
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static byte[] GetBytes(DataRow intDataRow, int intCellIndex, byte[] intDefaultValue)
        {
            try
            {
                var returnValue = GetBytes(intDataRow, intCellIndex);
                if (returnValue == null)
                    return intDefaultValue;

                return returnValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as BYTE[]
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static byte[] GetBytes(DataRow intDataRow, string intCellName, byte[] intDefaultValue)
        {
            try
            {
                var returnValue = GetBytes(intDataRow, intCellName);
                if (returnValue == null)
                    return intDefaultValue;

                return returnValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Reads from the current position into a new array sized by Length. Callers pass a fresh
        /// stream at position 0, so the copy is complete.
        /// </summary>
        private static byte[] ReadAll(MemoryStream intMemoryStream)
        {
            int length = (int)intMemoryStream.Length;
            byte[] data = new byte[length];
            intMemoryStream.Read(data, 0, length);
            return data;
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as GUID
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        public static Guid GetGuid(DataRow intDataRow, int intCellIndex)
        {
            // DBNull maps to Guid.Empty. The cast needs the cell to hold a Guid; a GUID stored as
            // text throws InvalidCastException.
            if (intDataRow[intCellIndex] == DBNull.Value)
                return Guid.Empty;

            return (Guid)intDataRow[intCellIndex];
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as GUID
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        public static Guid GetGuid(DataRow intDataRow, string intCellName)
        {
            if (intDataRow[intCellName] == DBNull.Value)
                return Guid.Empty;

            return (Guid)intDataRow[intCellName];
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as GUID
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellIndex">Index of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static Guid GetGuid(DataRow intDataRow, int intCellIndex, Guid intDefaultValue)
        {
            try
            {
                var returnValue = GetGuid(intDataRow, intCellIndex);
                // A stored Guid.Empty cannot be told apart from DBNull and also yields the
                // default.
                if (returnValue == Guid.Empty)
                    return intDefaultValue;

                return returnValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Retrieve the proper value from the specified cell index as GUID
        /// </summary>
        /// <param name="intDataRow">Data to evaluate</param>
        /// <param name="intCellName">Name of the column</param>
        /// <param name="intDefaultValue">Value to recover in case of error</param>
        public static Guid GetGuid(DataRow intDataRow, string intCellName, Guid intDefaultValue)
        {
            try
            {
                var returnValue = GetGuid(intDataRow, intCellName);
                // A stored Guid.Empty also yields the default.
                if (returnValue == Guid.Empty)
                    return intDefaultValue;

                return returnValue;
            }
            catch
            {
                return intDefaultValue;
            }
        }

        /// <summary>
        /// Transform a data set object to string to print
        /// </summary>
        /// <param name="intDataSet">Data set to represent as string</param>
        public static string DumpDataSet(DataSet intDataSet)
        {
            // A null dataset gives a fixed StringTable text instead of throwing.
            if (intDataSet == null)
                return StringTable.GetString394();
            var rtnMsg = new List<string>();

            foreach (DataTable sourceTable in intDataSet.Tables)
            {
                rtnMsg.Add(StringTable.GetString395() + sourceTable.TableName);
                rtnMsg.Add(StringTable.GetString396() + string.Join(StringTable.GetString397(), sourceTable.Columns.Cast<DataColumn>().Select(column => column.ColumnName)));
                // Rows are numbered from 0, and the counter restarts for each table.
                var index = 0;
                foreach (DataRow rowItem in sourceTable.Rows)
                {
                    var rowItems = new List<string>();
                    for (int i = 0; i < sourceTable.Columns.Count; i++)
                        rowItems.Add(rowItem[i].ToString());

                    rtnMsg.Add(string.Format(StringTable.GetString398(), index++, string.Join(StringTable.GetString397(), rowItems)));
                }
            }

            return string.Join(StringTable.GetString155(), rtnMsg);
        }
    }
}
