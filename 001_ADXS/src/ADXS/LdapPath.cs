using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ADXS
{
    /// <summary>An LDAP path ("LDAP://server/DN") or a DN.</summary>
    public class LdapPath
    {
        private readonly string m_path;

        public LdapPath(string path)
        {
            m_path = path ?? "";
        }

        /// <summary>The DN part, without "LDAP://server/".</summary>
        public string GetDistinguishedName()
        {
            Match m = Regex.Match(m_path, @"^LDAP://(?:[^/=]*(?:/|$))?", RegexOptions.IgnoreCase);
            return m.Success ? m_path.Substring(m.Length) : m_path;
        }

        /// <summary>The DC components of the DN, e.g. "DC=example,DC=local".</summary>
        public string GetDomainComponent()
        {
            return string.Join(",", SplitDn().Where(rdn => rdn.TrimStart().StartsWith("DC=", StringComparison.OrdinalIgnoreCase)).Select(rdn => rdn.Trim()));
        }

        /// <summary>The value of the first RDN, e.g. the group name of "CN=Staff,OU=Groups,...".</summary>
        public string GetName()
        {
            string first = SplitDn().FirstOrDefault() ?? "";
            int eq = first.IndexOf('=');
            string name = (eq < 0 ? first : first.Substring(eq + 1)).Trim();
            return Regex.Replace(name, @"\\([0-9A-Fa-f]{2}|.)", m => m.Groups[1].Length == 2 ? ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString() : m.Groups[1].Value);
        }

        private IEnumerable<string> SplitDn()
        {
            return Regex.Split(GetDistinguishedName(), @"(?<!\\),");
        }

        public override string ToString()
        {
            return m_path;
        }
    }

    /// <summary>AD group name → names of the Net2 access levels it stands for (itself, or the groups it is nested in).</summary>
    public class GroupCombinations : Dictionary<string, List<string>>
    {
        /// <returns>true when the nested group was new (so its own members are to be searched)</returns>
        public bool AddIfNotPresent(string nestedGroup, string parentGroup)
        {
            if (ContainsKey(nestedGroup))
            {
                if (!this[nestedGroup].Contains(parentGroup))
                {
                    this[nestedGroup].Add(parentGroup);
                }
                return false;
            }
            Add(nestedGroup, new List<string> { parentGroup });
            return true;
        }
    }

    /// <summary>AD user attributes of string syntax.</summary>
    public class ADStrProperties : HashSet<string>
    {
        public ADStrProperties() : base(new[] { "cn", "co", "company", "department", "description", "displayName", "division", "employeeID",
            "employeeNumber", "facsimileTelephoneNumber", "givenName", "homePhone", "info", "initials", "ipPhone", "l", "mail", "mobile",
            "pager", "physicalDeliveryOfficeName", "postalCode", "sAMAccountName", "sn", "st", "streetAddress", "telephoneNumber", "title",
            "userPrincipalName", "wWWHomePage" })
        {
        }
    }

    /// <summary>AD user attributes of boolean syntax.</summary>
    public class ADBoolProperties : HashSet<string>
    {
        public ADBoolProperties() : base(new[] { "msNPAllowDialin", "msExchHideFromAddressLists" })
        {
        }
    }

    /// <summary>AD user attributes holding a photo.</summary>
    public class ADPhotoProperties : HashSet<string>
    {
        public ADPhotoProperties() : base(new[] { "thumbnailPhoto", "jpegPhoto", "photo" })
        {
        }
    }
}
