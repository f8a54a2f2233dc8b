/*
 * Keeps the settings that say which attributes feed card, PIN, caller ID and licence plate values,
 * along with card format flags, PIN length and SyncToNet2. Each attribute setter turns blank input
 * into an empty string and derives the matching read-only *Used flag from the value it stores.
 * IsDifferent compares every setting against another instance. CopyFrom assigns through the same
 * setters, so the flags are recomputed rather than copied.
 */
namespace Net2ADSyncServerMgr.DAO
{
    public class CardMetaInfo
    {
        /// <summary>
        /// The four *Used flags have private setters and change only inside the matching attribute
        /// setter, so each stays in step with the stored attribute string.
        /// </summary>
        public bool CardsUsed { get; private set; } = false;
        public bool PinsUsed { get; private set; } = false;
        public bool CallerIDUsed { get; private set; } = false;
        public bool LicencePlatesUsed { get; private set; } = false;

        public bool IsMifareCard { get; set; } = false;
        public bool IsInHexFormat { get; set; } = false;
        public bool HasSwappedBytes { get; set; } = false;

        /// <summary>
        /// Defaults to 4; nothing here checks its range.
        /// </summary>
        public int PinLength { get; set; } = 4;

        public bool SyncToNet2 { get; set; } = true;

        private string m_adCardAttribute = "";
        public string ADCardAttribute
        {
            get { return m_adCardAttribute; }
            set
            {
                // Null, empty or whitespace-only input is stored as "" and marks cards as unused;
                // for example "  " leaves ADCardAttribute as "" and CardsUsed false.
                if (string.IsNullOrWhiteSpace(value))
                {
                    m_adCardAttribute = "";
                    CardsUsed = false;
                }
                else
                {
                    m_adCardAttribute = value;
                    // Any other name turns the flag on, while the exact, case-sensitive marker "**
                    // Not Used **" is stored as given but leaves the flag false.
                    CardsUsed = !value.Equals("** Not Used **");
                }
            }
        }

        private string m_adCallerIDAttribute = "";
        public string ADCallerIDAttribute
        {
            get { return m_adCallerIDAttribute; }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    m_adCallerIDAttribute = "";
                    CallerIDUsed = false;
                }
                else
                {
                    m_adCallerIDAttribute = value;
                    CallerIDUsed = !value.Equals("** Not Used **");
                }
            }
        }

        private string m_adPinAttribute = "";
        public string ADPinAttribute
        {
            get { return m_adPinAttribute; }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    m_adPinAttribute = "";
                    PinsUsed = false;
                }
                else
                {
                    m_adPinAttribute = value;
                    PinsUsed = !value.Equals("** Not Used **");
                }
            }
        }

        private string m_adLicencePlateAttribute = "";
        public string ADLicensePlateAttribute
        {
            get { return m_adLicencePlateAttribute; }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    LicencePlatesUsed = false;
                    m_adLicencePlateAttribute = "";
                }
                else
                {
                    LicencePlatesUsed = !value.Equals("** Not Used **");
                    m_adLicencePlateAttribute = value;
                }
            }
        }

        /// <summary>
        /// Returns true for a null argument, and otherwise when any format flag, SyncToNet2,
        /// attribute string or PinLength differs. The *Used flags need no check of their own
        /// because they follow from the attribute strings.
        /// </summary>
        public bool IsDifferent(CardMetaInfo otherCardInfo)
        {
            if (otherCardInfo == null)
                return true;
            return this.IsMifareCard != otherCardInfo.IsMifareCard ||
                this.IsInHexFormat != otherCardInfo.IsInHexFormat ||
                this.SyncToNet2 != otherCardInfo.SyncToNet2 ||
                this.HasSwappedBytes != otherCardInfo.HasSwappedBytes ||
                this.IsDifferent(this.ADCardAttribute, otherCardInfo.ADCardAttribute) ||
                this.IsDifferent(this.ADLicensePlateAttribute, otherCardInfo.ADLicensePlateAttribute) ||
                this.IsDifferent(this.ADPinAttribute, otherCardInfo.ADPinAttribute) ||
                this.IsDifferent(this.ADCallerIDAttribute, otherCardInfo.ADCallerIDAttribute) ||
                !(this.PinLength == otherCardInfo.PinLength);
        }

        /// <summary>
        /// Attributes are assigned through their setters, so each *Used flag is rebuilt from the
        /// copied string; a null cmi throws NullReferenceException.
        /// </summary>
        public void CopyFrom(CardMetaInfo cmi)
        {
            this.IsMifareCard = cmi.IsMifareCard;
            this.IsInHexFormat = cmi.IsInHexFormat;
            this.HasSwappedBytes = cmi.HasSwappedBytes;
            this.SyncToNet2 = cmi.SyncToNet2;
            this.PinLength = cmi.PinLength;
            this.ADCardAttribute = cmi.ADCardAttribute;
            this.ADPinAttribute = cmi.ADPinAttribute;
            this.ADLicensePlateAttribute = cmi.ADLicensePlateAttribute;
            this.ADCallerIDAttribute = cmi.ADCallerIDAttribute;
        }

        /// <summary>
        /// The attribute getters never return null, since the setters store "" for blank input and
        /// the fields start as "". Called from IsDifferent above, both strings are therefore
        /// non-null and the result is an ordinal, case-sensitive string match.
        /// </summary>
        private bool IsDifferent(string s1, string s2)
        {
            if (s1 == null && s2 != null)
                return true;
            if (s1 != null && s2 == null)
                return true;
            return !s1.Equals(s2);
        }

    }
}
