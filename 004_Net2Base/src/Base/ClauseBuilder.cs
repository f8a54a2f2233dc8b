/*
 * Assembles a statement string from a fixed base text plus optional where and ordering fragments,
 * and offers static helpers that render ints, dates and text as literal strings. Callers pass the
 * base text to the constructor, call AddWhere and AddOrder any number of times, then call
 * ToString. Every prefix and separator is read from App.Strings.StringTable, and the fragments are
 * appended verbatim.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CertificateTools
{
    public class ClauseBuilder
    {
        /// <summary>
        /// Base text, emitted first by ToString and never changed after construction.
        /// </summary>
        private string sqlQuery;
        /// <summary>
        /// Both fragment lists stay null until their first Add call, and the Append helpers treat
        /// null and empty alike by emitting nothing, not even the prefix.
        /// </summary>
        private System.Collections.ArrayList whereClauses;
        private System.Collections.ArrayList orderByClauses;

        #region

        #region Arrays

        #region FormatIntArray

        /// <summary>
        /// Walks the sequence once and writes a separator before every value except the first, so
        /// {3, 7, 9} gives 3, separator, 7, separator, 9; an empty sequence gives an empty string
        /// and a null one throws.
        /// </summary>
        public static string JoinIds(IEnumerable<int> intArray)
        {
            StringBuilder sb = new StringBuilder();

            int count = 0;
            foreach (int value in intArray)
            {
                if (count > 0)
                {
                    sb.Append(App.Strings.StringTable.GetString173());
                }

                sb.Append(value.ToString());

                count++;
            }

            return sb.ToString();
        }

        #endregion

        #endregion

        #region FormatSql

        #region FormatSqlParamToString

        public static string FormatDate(DateTime dateTime)
        {
            // The format string comes from the string table, and DateTime.ToString(string) applies
            // the current culture to it.
            return dateTime.ToString(App.Strings.StringTable.GetString174());
        }

        #endregion

        #region FormatSqlParamToString

        public static string QuoteText(string textString)
        {
            // Replaces every occurrence of one table string with another, then places the result
            // into a third table string used as a composite format; a null argument throws
            // NullReferenceException.
            return String.Format(App.Strings.StringTable.GetString175(), textString.Replace(App.Strings.StringTable.GetString176(), App.Strings.StringTable.GetString177()));
        }

        #endregion

        #endregion

        #region SqlStatement

        public ClauseBuilder(string sqlQuery)
        {
            this.sqlQuery = sqlQuery;
        }

        /// <summary>
        /// Fragments keep their call order, and duplicates are kept as separate entries.
        /// </summary>
        public void AddWhere(string whereClause)
        {
            if (whereClauses == null)
            {
                whereClauses = new System.Collections.ArrayList();
            }

            whereClauses.Add(whereClause);
        }

        public void AddOrder(string orderByClause)
        {
            if (orderByClauses == null)
            {
                orderByClauses = new System.Collections.ArrayList();
            }

            orderByClauses.Add(orderByClause);
        }

        #region Methods

        private void AppendWhereClauses(StringBuilder completeSqlStatement)
        {
            if ((whereClauses != null) && (whereClauses.Count > 0))
            {
                completeSqlStatement.Append(App.Strings.StringTable.GetString178());

                int count = 0;
                foreach (string whereClause in whereClauses)
                {
                    if (count > 0)
                    {
                        completeSqlStatement.Append(App.Strings.StringTable.GetString179());
                    }

                    completeSqlStatement.Append(whereClause);

                    count++;
                }
            }
        }

        private void AppendOrderByClauses(StringBuilder completeSqlStatement)
        {
            if ((orderByClauses != null) && (orderByClauses.Count > 0))
            {
                completeSqlStatement.Append(App.Strings.StringTable.GetString180());

                int count = 0;
                foreach (string orderByClause in orderByClauses)
                {
                    if (count > 0)
                    {
                        // Reuses the same separator entry that JoinIds puts between numbers.
                        completeSqlStatement.Append(App.Strings.StringTable.GetString173());
                    }

                    completeSqlStatement.Append(orderByClause);

                    count++;
                }
            }
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            // Starts again from the base text on each call, so ToString can be repeated and leaves
            // the stored lists unchanged; where fragments always come before order fragments,
            // whatever order the Add calls were made in.
            StringBuilder completeSqlStatement = new StringBuilder(sqlQuery);

            //Now the optional components
            AppendWhereClauses(completeSqlStatement);
            AppendOrderByClauses(completeSqlStatement);

            return completeSqlStatement.ToString();
        }

        #endregion

        #endregion
    }

    #endregion
}
