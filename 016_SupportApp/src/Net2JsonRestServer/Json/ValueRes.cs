using System;
using System.Text;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Response holding a single JSON value. For example, 5 gives 5, "abc" gives "abc" with its
    /// quotes, and null gives null.
    /// </summary>
    public class ValueRes<T> : BaseJsonObj
    {
        //********************************************************************
        /// <summary>
        /// Create a new instance of ValueRes.
        /// </summary>  
        //********************************************************************
        public ValueRes(T value)
        {
            m_value = value;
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
            // This uses the object overload of JsonConvert.ToString, so T must be a type that
            // overload can write, such as a primitive, string or DateTime.
            return encoding.GetBytes(JsonConvert.ToString(m_value));
        }

        //********************************************************************
        /// <summary>
        /// Input/output value.
        /// </summary>
        //********************************************************************
        T m_value = default(T);
    }
}
