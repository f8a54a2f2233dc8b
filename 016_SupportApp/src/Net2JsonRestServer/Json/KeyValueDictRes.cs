/*
 * Wraps a dictionary and, instead of the base class's serialization, writes it as a JSON array of
 * single-pair objects keyed by each key's ToString text.
 */
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    public class KeyValueDictRes<TKey, TValue> : BaseJsonObj
    {
        //********************************************************************
        /// <summary>
        /// Creates a new KeyValueDict.
        /// </summary>
        /// <param name="dict"></param>
        //********************************************************************
        public KeyValueDictRes(Dictionary<TKey, TValue> dict)
        {
            // The dictionary is stored by reference, so later changes to it show up in the output.
            m_dict = dict;
        }

        //********************************************************************
        /// <summary>
        /// Serialized contained data as a JSON string.
        /// </summary>
        /// <returns></returns>
        //********************************************************************
        public override byte[] GetBytes()
        {
            StringBuilder sb = new StringBuilder().Append('[');

            // A null dictionary yields "[]", and so does an empty one, because the loop never
            // runs.
            if (m_dict != null)
            {
                int numElements = m_dict.Count;
                int numAdded = 0;

                foreach (KeyValuePair<TKey, TValue> pair in m_dict)
                {
                    sb.Append('{');
                    // Keys are turned to text first, so a key of 5 becomes the quoted name "5".
                    sb.Append(JsonConvert.ToString(pair.Key.ToString()));
                    sb.Append(":");
                    sb.Append(JsonConvert.ToString(pair.Value));
                    sb.Append('}');

                    numAdded++;

                    // A comma goes only between entries: with three pairs, commas follow the first
                    // and second, and the third ends without one, giving
                    // [{"a":1},{"b":2},{"c":3}].
                    if (numAdded < numElements)
                    {
                        sb.Append(',');
                    }
                }
            }

            sb.Append(']');

            return encoding.GetBytes(sb.ToString());
        }

        //********************************************************************
        /// <summary>
        /// The dictionary used for generating Json output.
        /// </summary>
        //********************************************************************
        Dictionary<TKey, TValue> m_dict = null;
    }
}
