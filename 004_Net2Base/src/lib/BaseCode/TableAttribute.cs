using System;

namespace CertificateTools
{
    /// <summary>
    /// Names the database table of a RecordBase entity (default: the class name).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public string TableName { get; set; }

        public TableAttribute(string tableName)
        {
            this.TableName = tableName;
        }
    }
}
