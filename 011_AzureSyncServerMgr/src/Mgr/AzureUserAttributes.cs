using System.Collections.Generic;

namespace AzureADXS.AzureDAOs
{
    // A Graph user property offered as the source of an access means, the department or a user field
    public class AzureUserAttributes
    {
        public AzureUserAttributes(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public virtual string FullString
        {
            get { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }

        public virtual AzureUserAttributes Clone()
        {
            return new AzureUserAttributes(Name);
        }
    }

    // A user property made of properties (onPremisesExtensionAttributes.extensionAttribute1, ...), one of them selected
    public class AzureUserAttributesWithProperties : AzureUserAttributes
    {
        public AzureUserAttributesWithProperties(string name, IEnumerable<string> propertyNames) : base(name)
        {
            UAPropertyNames = propertyNames;
        }

        public IEnumerable<string> UAPropertyNames { get; }

        public string SelectedUAPropertyName { get; set; }

        public override string FullString
        {
            get { return string.IsNullOrEmpty(SelectedUAPropertyName) ? Name : Name + "." + SelectedUAPropertyName; }
        }

        public override AzureUserAttributes Clone()
        {
            return new AzureUserAttributesWithProperties(Name, UAPropertyNames) { SelectedUAPropertyName = SelectedUAPropertyName };
        }
    }

    // A user property holding a list of strings (businessPhones, otherMails)
    public class AzureStringList : AzureUserAttributes
    {
        public AzureStringList(string name) : base(name)
        {
        }

        public override AzureUserAttributes Clone()
        {
            return new AzureStringList(Name);
        }
    }
}
