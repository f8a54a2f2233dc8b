/*
 * Mutable string key and value with value equality: two pairs are equal when both strings match,
 * and the hash combines both strings' hashes, so equal pairs hash alike.
 */
using System.Collections.Generic;

namespace App.ServerHost
{
    public class KeyValuePair
    {
        private string _key;
        private string _value;

        public string GetKey()
        {
            return _key;
        }

        public void SetKey(string key)
        {
            _key = key;
        }

        public string GetValue()
        {
            return _value;
        }

        public void SetValue(string value)
        {
            _value = value;
        }

        public override bool Equals(object obj)
        {
            var other = obj as KeyValuePair;
            return other != null && GetKey() == other.GetKey() && GetValue() == other.GetValue();
        }

        public override int GetHashCode()
        {
            // A null key or value is allowed: the default string comparer hashes null as 0,
            // matching Equals, which treats two nulls as equal.
            int hashCode = -1879510246;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(GetKey());
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(GetValue());
            return hashCode;
        }
    }
}
