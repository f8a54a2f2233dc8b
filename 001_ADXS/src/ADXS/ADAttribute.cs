using System;
using System.Collections.Generic;

namespace ADXS
{
    public delegate bool ObjectValidator<T>(T obj);

    public delegate string ADFieldNameSupplier<T>(ADRuntimeAttribute attribute);

    /// <summary>
    /// Maps a property to the AD attribute it is read from; Convert turns the raw directory value into the property's value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class ADAttribute : Attribute
    {
        public string AttributeName { get; set; }

        public Type Type { get; private set; }

        public ADAttribute(string attributeName, Type type)
        {
            AttributeName = attributeName;
            Type = type;
        }

        public virtual object Convert(object rawValue)
        {
            return rawValue;
        }
    }

    /// <summary>An attribute whose name is supplied at run time (ADFieldNameSupplier).</summary>
    public class ADRuntimeAttribute : ADAttribute
    {
        public ADRuntimeAttribute(string attributeName, Type type) : base(attributeName, type)
        {
        }
    }

    /// <summary>userAccountControl → active (not ADS_UF_ACCOUNTDISABLE).</summary>
    public class ADIntToBoolAttribute : ADAttribute
    {
        public ADIntToBoolAttribute(string attributeName, Type type) : base(attributeName, type)
        {
        }

        public override object Convert(object rawValue)
        {
            return (System.Convert.ToInt32(rawValue) & (int)UserAccountControlValues.ADS_UF_ACCOUNTDISABLE) == 0;
        }
    }

    public class ADDateTimeAttribute : ADAttribute
    {
        public ADDateTimeAttribute(string attributeName, Type type) : base(attributeName, type)
        {
        }

        public override object Convert(object rawValue)
        {
            return ADUtils.GetDateTime(rawValue, rawValue.GetType());
        }
    }

    /// <summary>A list of DNs (e.g. memberOf) → the names (first RDN values) of the objects.</summary>
    public class ADLdapPathToStrAttribute : ADAttribute
    {
        public ADLdapPathToStrAttribute(string attributeName, Type type) : base(attributeName, type)
        {
        }

        public override object Convert(object rawValue)
        {
            List<string> names = new List<string>();
            foreach (object dn in rawValue as object[] ?? new object[] { rawValue })
            {
                names.Add(new LdapPath(dn.ToString()).GetName());
            }
            return names;
        }
    }

    public interface I_ADAdditionalPropertiesHandler
    {
        List<ADAttribute> GetLstADAttributes();

        void SetValue(string attrName, object value);
    }

    public class ADException : Exception
    {
        public ADException(string message) : base(message)
        {
        }
    }

    public enum UserAccountControlValues
    {
        ADS_UF_ACCOUNTDISABLE = 0x0002
    }

    /// <summary>Schema attribute names.</summary>
    public static class SC
    {
        public const string name = "name";
        public const string distinguishedName = "distinguishedName";
    }
}
