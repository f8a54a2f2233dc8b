/*
 * Converts a boxed DateTime to local time when the target type is DateTime, and returns null for a
 * null value or any other type.
 */
using System;

namespace CertificateTools
{
    public class LocalDateTimeConverter
    {
        public static DateTime? ToNullableLocalDateTime(object x, Type propType)
        {
            if(x != null && propType == typeof(DateTime))
            { 
                var before = (DateTime)x;
                var after = before.ToLocalTime();
                return after;
            }
            return null;
        }
    }
}
