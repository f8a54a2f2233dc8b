/*
 * Holds a security attribute set's name without its surrounding brackets, the attribute names in
 * the set and the attribute selected, if any. FullAttributeName wraps the name in brackets again,
 * for example "[HR].Level", or "[HR]" when no attribute is selected. Clone passes the already
 * trimmed name back through the constructor, which leaves it unchanged.
 */
using System.Collections.Generic;

namespace Net2AzureSyncServerMgr.DAOs
{
    public class SecurityAttributeSet
    {
        public string SelectedAttributeName { get; set; }
        public string Name { get; }
        public List<string> AttributeNames { get; } = new List<string>();

        public SecurityAttributeSet(string name)
        {
            SelectedAttributeName = null;
            // Removes every leading '[' and trailing ']', so "[HR]" is stored as "HR"; a null name
            // throws NullReferenceException.
            Name = name.TrimStart('[').TrimEnd(']');
        }

        public void AddAttributeName(string propertyName)
        {
            AttributeNames.Add(propertyName);
        }

        public override string ToString()
        {
            return Name;
        }

        public string FullAttributeName
        {
            get
            {
                if (!string.IsNullOrEmpty(SelectedAttributeName))
                {
                    return "[" + Name + "]." + SelectedAttributeName;
                }

                return "[" + Name + "]";
            }
        }

        public SecurityAttributeSet Clone()
        {
            SecurityAttributeSet newSet = new SecurityAttributeSet(Name);
            newSet.AttributeNames.AddRange(AttributeNames);
            if (SelectedAttributeName != null)
            {
                newSet.SelectedAttributeName = SelectedAttributeName;
            }

            return newSet;
        }
    }
}
