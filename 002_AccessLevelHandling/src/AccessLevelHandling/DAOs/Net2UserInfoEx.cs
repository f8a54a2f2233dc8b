/*
 * Extends Net2UserInfo with the user's cards, licence plates, sync value, photo and hash values,
 * and the personal access level worked out for the user. Static lists shared by all instances
 * record which AD attributes map to which user fields. Setting LinkedADToNet2Fields also records
 * whether the alarm and anti-passback fields are among the mapped targets. Per-instance flags mark
 * whether those two boolean fields hold usable values, and string helpers build a card list and
 * summaries for logging.
 */
namespace AL_MergeHandling.DAOs
{
    using Net2Base.DAO;
    using ZallerenCard = Net2Base.DAO.PaxtonCard;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class Net2UserInfoEx : Net2UserInfo
    {
        public List<ZallerenCard> Cards { get; } = new List<ZallerenCard>();
        public List<LicencePlateInfo> LicencePlates { get; } = new List<LicencePlateInfo>();

        /// <summary>
        /// Both flags default to true, so a field counts as valid until SetBoolFieldValid marks it
        /// otherwise.
        /// </summary>
        private bool m_antiPassbackUserValid = true;
        private bool m_alarmUserValid = true;

        private static List<string[]> _linkedADToNet2Fields;

        public string ADSyncValue { get; set; }
        public AccessLevel DeterminedPersonalAccessLevel { get; set; }
        public string PhotoMD5Sum { get; set; }
        public byte[] PhotoByteArray { get; set; }
        public string ImageHash { get; set; }
        public string CombinedHash { get; set; }

        public void SetBoolFieldValid(string net2Field, bool valid)
        {
            // Only "AlarmUser" and "AntiPassbackUser" are recognized. Any other field name is
            // ignored.
            if ("AlarmUser".Equals(net2Field))
            {
                m_alarmUserValid = valid;
            }
            else if ("AntiPassbackUser".Equals(net2Field))
            {
                m_antiPassbackUserValid = valid;
            }
        }

        public bool IsValidBoolValue(string net2Field)
        {
            // Unknown field names report false, while "Active" always reports true.
            if (net2Field == "AlarmUser")
            {
                return m_alarmUserValid;
            }
            else if (net2Field == "AntiPassbackUser")
            {
                return m_antiPassbackUserValid;
            }

            // the 'Active' attribute is bool but always valid
            if (net2Field == "Active")
            {
                return true;
            }

            return false;
        }

        public static List<string[]> LinkedNet2ToAdFields { get; set; }

        public static bool IsAntiPassbackAttributeSet { get; set; }

        public static bool IsAlarmAttributeSet { get; set; }

        public static List<string[]> LinkedADToNet2Fields
        {
            get
            {
                return _linkedADToNet2Fields;
            }

            set
            {
                SetLinkedADToNet2Fields(value);
            }
        }

        private static void SetLinkedADToNet2Fields(List<string[]> lstLinkedADToNet2Fields)
        {
            // The second element of each entry is the target field name. The list and every entry
            // must be non-null and have at least two elements, or the scan throws. Because the
            // values are static, the flags apply to every instance.
            _linkedADToNet2Fields = lstLinkedADToNet2Fields;
            IsAlarmAttributeSet = _linkedADToNet2Fields.FirstOrDefault(x => x[1] == "AlarmUser") != null;
            IsAntiPassbackAttributeSet = _linkedADToNet2Fields.FirstOrDefault(x => x[1] == "AntiPassbackUser") != null;
        }

        /// <summary>
        /// Runs the base parameterless constructor, then copies the default flags into the base
        /// properties.
        /// </summary>
        public Net2UserInfoEx(DefaultUserFlags flags)
        {
            AlarmUser = flags.IsAlarmUser;
            AntiPassbackUser = flags.IsAntiPassbackUser;
        }

        public Net2UserInfoEx(int userId) : base(userId)
        {
        }

        public int GetCardsHashKey(bool withType)
        {
            // The result depends on the order of the cards, and no cards gives 17. With withType,
            // each card's type is mixed in with multiplier 37 after its own hash. The int
            // arithmetic wraps on overflow in the default unchecked context.
            int hash = 17;
            foreach (ZallerenCard pc in Cards)
            {
                hash = (hash * 23) + pc.GetHashCode();
                if (withType)
                {
                    hash = (hash * 37) + pc.CardType.GetHashCode();
                }
            }

            return hash;
        }

        public string AllCardsAsString()
        {
            StringBuilder sb = new StringBuilder();
            // The flag stays false until one number has been written, so a comma goes before every
            // later number. Cards 100 and 200 give "100,200", and no cards give an empty string.
            bool first = false;
            foreach (ZallerenCard pc in Cards)
            {
                if (first)
                {
                    sb.Append(',');
                }
                else
                {
                    first = true;
                }

                sb.Append(pc.CardNumber.ToString());
            }

            return sb.ToString();
        }

        public void AddLicencePlate(string licencePlate)
        {
            LicencePlates.Add(new LicencePlateInfo(licencePlate, false));
        }

        public void AddLicencePlateInfo(LicencePlateInfo lpi)
        {
            LicencePlates.Add(lpi);
        }

        public void AddCard(ZallerenCard card)
        {
            Cards.Add(card);
        }

        public string FullUserString
        {
            get
            {
                return GetFullName(true);
            }
        }

        /// <summary>
        /// Produces a one-line summary. Cards and plates are joined with ';' using their own
        /// ToString, and a null ExpiryDate shows as "never".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("uid=" + UserId);
            sb.Append(",fn=" + FirstName);
            sb.Append(",mn=" + MiddleName);
            sb.Append(",sn=" + Surname);
            sb.Append(",al=" + AccessLevelName);
            sb.Append(",pin=" + PinCode);
            sb.Append(",sync=" + ADSyncValue);
            sb.Append(",cns=" + string.Join(";", Cards));
            sb.Append(",vnp=" + string.Join(";", LicencePlates));
            sb.Append(",exp=" + (ExpiryDate == null ? "never" : ExpiryDate.ToString()));
            return sb.ToString();
        }

        /// <summary>
        /// Appends the fourteen custom fields to the ToString output under the keys f1 to f14.
        /// </summary>
        public string ToStringEx()
        {
            StringBuilder sb = new StringBuilder(ToString());
            sb.Append(",f1=").Append(Field1_100);
            sb.Append(",f2=").Append(Field2_100);
            sb.Append(",f3=").Append(Field3_50);
            sb.Append(",f4=").Append(Field4_50);
            sb.Append(",f5=").Append(Field5_50);
            sb.Append(",f6=").Append(Field6_50);
            sb.Append(",f7=").Append(Field7_50);
            sb.Append(",f8=").Append(Field8_50);
            sb.Append(",f9=").Append(Field9_50);
            sb.Append(",f10=").Append(Field10_50);
            sb.Append(",f11=").Append(Field11_50);
            sb.Append(",f12=").Append(Field12_50);
            sb.Append(",f13=").Append(Field13_Memo);
            sb.Append(",f14=").Append(Field14_50);
            return sb.ToString();
        }
    }
}
