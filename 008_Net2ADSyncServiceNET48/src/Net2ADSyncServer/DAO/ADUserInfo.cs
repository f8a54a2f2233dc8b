/*
 * Holds one directory user: the ADXS attributes on its properties map directory fields onto it,
 * and the setters turn null strings into "" and cut dates down to the date alone. A static
 * dictionary, shared by every instance, lists the extra attributes to fetch. SetValue stores the
 * value of each such attribute by name. For the attribute named in the static photo setting,
 * SetValue also keeps the image bytes and a hash of them. Static changes such as AddADAttribute
 * and SetPhotoAttribute apply to all instances, and they only affect SetValue calls made after
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ADXS;
using System.Security.Cryptography;
namespace Net2ADSyncServer.DAO
{
    public class ADUserInfo : ADXS.I_ADAdditionalPropertiesHandler
    {
        // information that is fetched from AD
        private string m_sAMAccountName = "";
        /// <summary>
        /// String setters go through NoNull, so these properties never return null, and a missing
        /// directory value reads as "".
        /// </summary>
        [ADXS.ADAttribute("sAMAccountName", typeof(string))]
        public string sAMAccountName
        {
            get { return m_sAMAccountName; }
            set { m_sAMAccountName = NoNull(value); }
        }

        [ADXS.ADIntToBoolAttribute("userAccountControl", typeof(bool))]
        public bool Active { get; set; }

        private string m_FirstName = "";
        [ADXS.ADAttribute("givenName", typeof(string))]
        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = NoNull(value); }
        }

        private string m_LastName = "";
        [ADXS.ADAttribute("sn", typeof(string))]
        public string LastName
        {            
            get { return m_LastName; }
            set { m_LastName = NoNull(value); }
        }
        

        private DateTime? m_activateDate = null;
        [ADXS.ADDateTimeAttribute("whenCreated", typeof(DateTime?))]
        public DateTime? ActivateDate
        {
            get { return m_activateDate; }
            // Only the date is kept, so a value at 14:30 becomes midnight of that same day.
            set 
            {
                // set only date (if value is not null, else set null)
                if (value != null)
                    m_activateDate = value.Value.Date;
                else
                    m_activateDate = null;
            }
        }

        private DateTime? m_ExpiryDate = null;
        /// <summary>
        /// Non DateTime.Maxvalue expirationdates need the value to be subsituted by 1 day
        /// </summary>
        [ADXS.ADDateTimeAttribute("accountExpires", typeof(DateTime?))]
        public DateTime? ExpiryDate
        {
            get { return m_ExpiryDate; }
            set
            {
                if (value != null)
                {
                    // One day is subtracted before the time is cut, so a value at 00:00 on day N
                    // is stored as 00:00 on day N-1.
                    m_ExpiryDate = value.Value.Subtract(TimeSpan.FromDays(1)).Date;
                }
                else
                    m_ExpiryDate = null;
            }
        }

        private List<string> m_MemberOf = new List<string>();
        [ADXS.ADLdapPathToStrAttribute("memberOf", typeof(LdapPath[]))]
        public List<string> MemberOf
        {
            get
            {
                return m_MemberOf;
            }
            set
            {
                // The setter copies the items into the existing list instead of replacing it, so a
                // reference taken earlier from the getter shows the new contents. Setting null
                // just empties the list.
                m_MemberOf.Clear();
                if (value != null)
                {
                    foreach (string memberOf in value)
                    {
                        m_MemberOf.Add(memberOf);
                    }
                }
            }
        }

        public List<string> ADAccessLevelNames = new List<string>();
        /// <summary>
        /// Static and keyed by AttributeName, so every ADUserInfo shares one set of extra
        /// attributes.
        /// </summary>
        private static Dictionary<string, ADXS.ADAttribute> _DictADAttributes = new Dictionary<string, ADXS.ADAttribute>();

        /// <summary>
        /// SetValue compares parameter names with this using case-sensitive ordinal Equals.
        /// </summary>
        private static string ADPhotoAttribute = "thumbnailPhoto";
        /// <summary>
        /// Filled only by SetValue: the Base64 text of the photo's SHA-1 hash (28 characters for
        /// the 20-byte hash). It is null until a photo arrives.
        /// </summary>
        private string m_photoMD5Sum;
        public string ADPhotoMD5Sum
        {
            get { return m_photoMD5Sum; }
        }

        private Byte[] m_adPhotoImg;
        public Byte[] ADPhotoByteArray {
            get { return m_adPhotoImg; }
        }

        // Hash map of all values for sync fields which are not used but needs to be in DB
        Dictionary<String, Object> m_dictParamValues = new Dictionary<string, object>();


        /// <summary>
        /// When the name is already registered, the first attribute is kept and this one is
        /// ignored.
        /// </summary>
        public static void AddADAttribute(ADXS.ADAttribute attribute)
        {
            if (!_DictADAttributes.ContainsKey(attribute.AttributeName))
            {
                _DictADAttributes.Add(attribute.AttributeName, attribute);
            }
        }

        /// <summary>
        /// Names that aren't registered are ignored.
        /// </summary>
        public static void RemoveADAttribute (String adAttributeName )
        {
            if (_DictADAttributes.ContainsKey(adAttributeName)){
                _DictADAttributes.Remove(adAttributeName);
            }
        }

        public static void ClearADAttributes()
        {
            _DictADAttributes.Clear();
        }

        /// <summary>
        /// Changes the photo attribute for all instances.
        /// </summary>
        public static void SetPhotoAttribute(String photoAttribute )
        {
            ADPhotoAttribute = photoAttribute;
        }

        /// <summary>
        /// Used for getting additional fields based on user settings, those fields are not used by PCS but should be in DB so PCS can fetch data during this query.
        /// </summary>
        /// <returns>List of ADAttribute objects (used for SyncQuery)</returns>
        public List<ADXS.ADAttribute> GetLstADAttributes()
        {
            if (_DictADAttributes != null)
            {
                // Returns a new list, so changing it leaves the shared dictionary as it is.
                return _DictADAttributes.Values.ToList<ADXS.ADAttribute>();
            }
            return null;
        }

        public static List<string> GetLstADAttributeNames()
        {
            if (_DictADAttributes != null)
            {
                return _DictADAttributes.Keys.ToList<string>();
            }
            return null;
        }

        public static Dictionary<string, ADXS.ADAttribute> DictADAttributes
        {
            get
            {
                return _DictADAttributes;
            }
        }

        /// <summary>
        /// A photo value that isn't a byte array is dropped, and any earlier photo is kept. A
        /// byte-array photo is hashed and then also stored in the dictionary like any other value.
        /// </summary>
        public void SetValue(string paramName, object value)
        {
            // If the passed parameter-name is the adPhoto then
            // there is an image that can be hashed
            if (paramName.Equals(ADPhotoAttribute))
            {
                // Ensures that the photo is a byte array
                if (value is byte[] )
                {
                    // This object can be used to sha1-hash the Photo-blob
                    using (SHA1 sha = new SHA1CryptoServiceProvider())
                    {
                        // Hash the adPhoto
                        this.m_photoMD5Sum = System.Convert.ToBase64String(sha.ComputeHash(value as byte[]));                        
                    }
                    // Also store the photo
                    this.m_adPhotoImg = value as byte[];
                    
                }
                else
                {
                    return;
                }
            }

            // A repeated name overwrites the stored value, so the last call wins.
            if (m_dictParamValues.ContainsKey(paramName))
            {
                m_dictParamValues[paramName] = value;
            }
            else
            {
                m_dictParamValues.Add(paramName, value);
            }
        }

        public Object GetADAttributeValue(string adAttributeName)
        {
            // Returns null both when the name was never set and when null was stored.
            if (m_dictParamValues.ContainsKey(adAttributeName))
            {
                return m_dictParamValues[adAttributeName];
            }
            return null;
        }

        /// <summary>
        /// Usable for logging
        /// </summary>
        public override string ToString()
        {
            // Gives one comma-separated line, with "[not set]" and "[never]" for missing dates and
            // the groups joined with ';'.
            StringBuilder sb = new StringBuilder("sAMAccountName=" + sAMAccountName);
            sb.Append(",fnam=" + FirstName);
            sb.Append(",lnam=" + LastName);
            sb.Append(",act=" + (ActivateDate == null ? "[not set]" : ActivateDate.ToString()));
            sb.Append(",exp=" + (ExpiryDate == null ? "[never]" : ExpiryDate.ToString()));
            sb.Append(",groups=" + string.Join(";", MemberOf.ToArray()));
            return sb.ToString();
        }

        /// <summary>
        /// Used for logging and alert
        /// </summary>
        public string FullUserString
        {
            get
            {
                // First "X" and last "Y" give "X Y". If only one is set, only that name is used.
                // If both are empty, sAMAccountName is used. Length can't throw here because
                // NoNull keeps the names non-null.
                List<string> l = new List<string>();
                if (this.FirstName.Length > 0)
                {
                    l.Add(this.FirstName);
                }
                if (this.LastName.Length > 0)
                {
                    l.Add(this.LastName);
                }

                if (l.Count == 0)
                {
                    l.Add(this.sAMAccountName);
                }
                return String.Join(" ", l.ToArray());
            }
        }

        private string NoNull(string value)
        {
            if (value != null)
                return value;
            else
                return "";
        }
    }
}
