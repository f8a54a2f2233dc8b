using System;

namespace CertificateTools
{
    /// <summary>
    /// Maps a property of a RecordBase entity to a database column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public string DbColumnName { get; set; }

        public bool IsKeyColumn { get; set; }

        public bool IsAutoIncColumn { get; set; }

        public bool NotNull { get; set; }

        public ColumnAttribute(string cName)
        {
            this.DbColumnName = cName;
        }

        /// <summary>
        /// Converts a value read from the database to the type of the property.
        /// </summary>
        public object B(object psDbObj, Type propType)
        {
            return this.ConvertValue(psDbObj, propType);
        }

        protected virtual object ConvertValue(object psDbObj, Type propType)
        {
            return this.a(psDbObj, propType);
        }

        /// <summary>
        /// Plain conversion: DBNull becomes null, other values are changed to the (underlying) property type where they can be.
        /// </summary>
        protected object a(object psDbObj, Type propType)
        {
            if (psDbObj == null || psDbObj == DBNull.Value)
            {
                return null;
            }
            Type type = Nullable.GetUnderlyingType(propType) ?? propType;
            if (type.IsInstanceOfType(psDbObj))
            {
                return psDbObj;
            }
            try
            {
                return type.IsEnum ? Enum.ToObject(type, psDbObj) : Convert.ChangeType(psDbObj, type);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException)
            {
                return psDbObj;
            }
        }
    }
}
