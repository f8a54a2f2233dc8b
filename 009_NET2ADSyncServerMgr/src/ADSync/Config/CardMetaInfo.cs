/*
 * CardMetaInfo bundles how card numbers are read (byte order, hex, Mifare), whether AD sync is
 * skipped, the PIN length, and four AD attribute names, each with a derived use flag. The
 * attribute setters are the only writers of the use flags. A blank name is replaced by the pooled
 * default string and disables its attribute; any other name enables it unless it equals a second
 * pooled marker string. IsDifferent compares every stored value except the derived flags, and
 * CopyFrom goes through the same setters so the flags are recomputed. FlaggedUserInfo is a
 * Net2UserInfo with one extra flag and a formatted ToString.
 */
using System;

using Net2Base.DAO;

namespace ADSync.Config
{
    public class CardMetaInfo
    {
        /// <summary>
        /// Every attribute name starts as the pooled default string with its use flag false, the
        /// same state a blank value passed to its setter produces.
        /// </summary>
        private string m_adCardAttribute = StringTables.StringPool.GetString5();
        private string m_adLicensePlateAttribute = StringTables.StringPool.GetString5();

        private string m_adCallerIdAttribute = StringTables.StringPool.GetString5();
        private string m_adPinAttribute = StringTables.StringPool.GetString5();
        /// <summary>
        /// Defaults are a PIN length of 4 and AD sync skipped until SetSkipAdSync(false) is called.
        /// </summary>
        private int m_pinLength = 4;
        private bool m_skipAdSync = true;

        private bool m_useAdCardAttribute;
        private bool m_useAdPlateAttribute;
        private bool m_useAdPinAttribute;
        private bool m_useAdCallerIdAttribute;
        private bool m_bytesSwapped;
        private bool m_hexCards;
        private bool m_hasMifare;

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetUseAdCardAttribute()
        {
            return m_useAdCardAttribute;
        }

        /// <summary>
        /// Private, so callers can change this flag only through SetAdCardAttribute; the other
        /// three flag setters follow the same pattern.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private void SetUseAdCardAttribute(bool value)
        {
            m_useAdCardAttribute = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetUseAdPlateAttribute()
        {
            return m_useAdPlateAttribute;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetUseAdPlateAttribute(bool value)
        {
            m_useAdPlateAttribute = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetUseAdPinAttribute()
        {
            return m_useAdPinAttribute;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetUseAdPinAttribute(bool value)
        {
            m_useAdPinAttribute = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetUseAdCallerIdAttribute()
        {
            return m_useAdCallerIdAttribute;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetUseAdCallerIdAttribute(bool value)
        {
            m_useAdCallerIdAttribute = value;
        }

        /// <summary>
        /// The value is stored as given with no range check, so zero or negative lengths pass
        /// through.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public int GetPinLength()
        {
            return m_pinLength;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetPinLength(int value)
        {
            m_pinLength = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetSkipAdSync()
        {
            return m_skipAdSync;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetSkipAdSync(bool value)
        {
            m_skipAdSync = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetBytesSwapped()
        {
            return m_bytesSwapped;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetBytesSwapped(bool value)
        {
            m_bytesSwapped = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetHexCards()
        {
            return m_hexCards;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetHexCards(bool value)
        {
            m_hexCards = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetHasMifare()
        {
            return m_hasMifare;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetHasMifare(bool value)
        {
            m_hasMifare = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetAdCardAttribute()
        {
            return m_adCardAttribute;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetAdCardAttribute(string value)
        {
            // Whitespace-only names count as blank, so "  " disables the attribute just as null
            // does.
            if (string.IsNullOrWhiteSpace(value))
            {
                m_adCardAttribute = StringTables.StringPool.GetString5();
                this.SetUseAdCardAttribute(false);
            }
            else
            {
                m_adCardAttribute = value;
                // string.Equals here is ordinal and case-sensitive. Only an exact match of the
                // marker string disables the attribute, and the name is still stored.
                this.SetUseAdCardAttribute(!value.Equals(StringTables.StringPool.GetString6()));
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetAdPinAttribute()
        {
            return m_adPinAttribute;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetAdPinAttribute(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                m_adPinAttribute = StringTables.StringPool.GetString5();
                this.SetUseAdPinAttribute(false);
            }
            else
            {
                m_adPinAttribute = value;
                this.SetUseAdPinAttribute(!value.Equals(StringTables.StringPool.GetString6()));
            }

        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetAdLicensePlateAttribute()
        {
            return m_adLicensePlateAttribute;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetAdLicensePlateAttribute(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                m_adLicensePlateAttribute = StringTables.StringPool.GetString5();
                this.SetUseAdPlateAttribute(false);
            }
            else
            {
                m_adLicensePlateAttribute = value;
                this.SetUseAdPlateAttribute(!value.Equals(StringTables.StringPool.GetString6()));
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetAdCallerIdAttribute() // Caller ID
        {
            return m_adCallerIdAttribute;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetAdCallerIdAttribute(string value)
        {
            // Same rule as the other attribute setters; here the flag is set before the name,
            // which gives the same result.
            if (string.IsNullOrWhiteSpace(value))
            {
                this.SetUseAdCallerIdAttribute(false);
                m_adCallerIdAttribute = StringTables.StringPool.GetString5();
            }
            else
            {
                this.SetUseAdCallerIdAttribute(!value.Equals(StringTables.StringPool.GetString6()));
                m_adCallerIdAttribute = value;
            }

        }

        public bool IsDifferent(CardMetaInfo other) // compare
        {
            // A null other always counts as different. The use flags are not compared because the
            // setters derive them from the names that are compared.
            if ( ( other == null ) 
                    ||
                    ( this.GetBytesSwapped() != other.GetBytesSwapped() )
                    ||
                    ( this.GetHexCards() != other.GetHexCards() )
                    ||
                    ( this.GetSkipAdSync() != other.GetSkipAdSync() )
                    ||
                    ( this.GetHasMifare() != other.GetHasMifare() )
                    ||
                    ( this.StringsDiffer( this.GetAdCardAttribute(), other.GetAdCardAttribute() ) )
                    ||
                    ( this.StringsDiffer( this.GetAdCallerIdAttribute(), other.GetAdCallerIdAttribute() ) )
                    ||
                    ( this.StringsDiffer( this.GetAdLicensePlateAttribute(), other.GetAdLicensePlateAttribute() ) )
                    ||
                    ( this.StringsDiffer( this.GetAdPinAttribute(), other.GetAdPinAttribute() ) )
                    ||
                    ( this.GetPinLength() != other.GetPinLength() )
               )
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Uses the setters rather than copying fields, so the use flags are re-derived from the
        /// copied names. other must not be null.
        /// </summary>
        public void CopyFrom(CardMetaInfo other) 
        {
            this.SetBytesSwapped( other.GetBytesSwapped() );
            this.SetHexCards( other.GetHexCards() );
            this.SetHasMifare( other.GetHasMifare() );
            this.SetSkipAdSync( other.GetSkipAdSync() );

            this.SetPinLength( other.GetPinLength() );

            this.SetAdCardAttribute( other.GetAdCardAttribute() );
            this.SetAdLicensePlateAttribute( other.GetAdLicensePlateAttribute() );
            this.SetAdCallerIdAttribute( other.GetAdCallerIdAttribute() );
            this.SetAdPinAttribute( other.GetAdPinAttribute() );
        }

        /// <summary>
        /// A null and a non-null string differ. With a non-null first, the comparison is ordinal
        /// and case-sensitive, so "cardNo" and "CardNo" differ.
        /// </summary>
        private bool StringsDiffer( string first, string second )
        {
            if ( ( first == null ) && ( second != null ) )
            {
                return true;
            }
            if ( ( first != null ) && ( second == null ) )
            {
                return true;
            }
            return !first.Equals( second );
        }
    }

    /// <summary>
    /// Net2UserInfo plus one boolean that callers set and read; nothing in this class changes it.
    /// </summary>
    public class FlaggedUserInfo : Net2UserInfo
    {
        private bool m_isFlagged;

        [System.Runtime.CompilerServices.SpecialName]
        public bool GetIsFlagged()
        {
            return m_isFlagged;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void SetIsFlagged(bool value)
        {
            m_isFlagged = value;
        }

        public FlaggedUserInfo(int userId) : base(userId)
        {
        }

        public override string ToString()
        {
            // Fills the pooled format string with UserId, FirstName and Surname as format
            // arguments 0, 1 and 2.
            return String.Format(StringTables.StringPool.GetString616(), this.UserId, this.FirstName, this.Surname);
        }
    }
}
