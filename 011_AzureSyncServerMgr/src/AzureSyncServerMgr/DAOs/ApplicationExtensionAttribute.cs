/*
 * Holds an extension attribute's full name of the form extension_<hex>_<name>, together with an ID
 * and the owning application's ID and display name, and derives the short name after the second
 * underscore. ToString shows that short name. Clone copies the application info into a new object,
 * so the copy's ID and display name are set independently of the original.
 */
using System;
using System.Text.RegularExpressions;
using AzureADXS.AzureDAOs;

namespace Net2AzureSyncServerMgr.DAOs
{
    public class ApplicationExtensionAttribute
    {
        public string ID { get; }
        public string FullAttributeName { get; }

        public string AttributeName
        {
            get
            {
                return GetAttributeName();
            }
        }

        public AzureApplicationIdAndName ApplicationNameIdAndName { get; private set; }

        /// <summary>
        /// Captures everything after extension_&lt;hex digits&gt;_, as long as it contains no
        /// whitespace.
        /// </summary>
        private Regex attrRe = new Regex("^extension_[0-9a-fA-F]+_(\\S+)$");

        public ApplicationExtensionAttribute(string fullAttributeName, string id, AzureApplicationIdAndName aain)
        {
            // A name not starting with "extension_" throws; a null name throws
            // NullReferenceException here.
            if (!fullAttributeName.StartsWith("extension_"))
            {
                throw new Exception("Not a valid extension attribute name: " + fullAttributeName);
            }

            FullAttributeName = fullAttributeName;
            ID = id;
            ApplicationNameIdAndName = aain;
        }

        /// <summary>
        /// For example "extension_ab12_department" matches and gives "department". If the regex
        /// fails, a name that splits into exactly three parts on '_' gives the third, as in
        /// "extension_xyz_dept" giving "dept"; any other name comes back whole.
        /// </summary>
        public string GetAttributeName()
        {
            Match match = attrRe.Match(FullAttributeName);
            if (match != null && match.Success)
            {
                return match.Groups[1].Value;
            }

            string[] parts = FullAttributeName.Split('_');
            if (parts.Length == 3)
            {
                return parts[2];
            }

            return FullAttributeName;
        }

        public override string ToString()
        {
            return AttributeName;
        }

        public ApplicationExtensionAttribute Clone()
        {
            ApplicationExtensionAttribute newAttr = new ApplicationExtensionAttribute(FullAttributeName, ID, null);
            if (ApplicationNameIdAndName != null)
            {
                newAttr.ApplicationNameIdAndName = new AzureApplicationIdAndName { id = ApplicationNameIdAndName.id, displayName = ApplicationNameIdAndName.displayName };
            }

            return newAttr;
        }
    }
}
