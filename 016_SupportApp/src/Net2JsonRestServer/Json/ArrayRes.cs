using System;
using System.Text;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Response that writes a bare JSON array from each element's ToString() output, bypassing
    /// Json.NET. For example, {1, 2, 3} becomes [1,2,3].
    /// </summary>
    public class ArrayRes<T> : BaseJsonObj
    {
        //********************************************************************
        /// <summary>
        /// Create a new ArrayRes.
        /// </summary>
        /// <param name="values"></param>
        //********************************************************************
        public ArrayRes(T[] values)
        {
            m_values = values;
        }

        //********************************************************************
        /// <summary>
        /// Serialize contained data as JSON.
        /// </summary>
        /// <returns>
        /// Array of bytes representing JSON string.
        /// </returns>
        //********************************************************************
        public override byte[] GetBytes()
        {
            StringBuilder sb = new StringBuilder().Append('[');

            // m_values must not be null. An empty array gives "[]". Elements are neither quoted
            // nor escaped.
            sb.Append(String.Join(",", m_values));

            sb.Append(']');

            return encoding.GetBytes(sb.ToString());
        }

        //********************************************************************
        /// <summary>
        /// Output array.
        /// </summary>
        //********************************************************************
        T[] m_values = null;
    }
}
