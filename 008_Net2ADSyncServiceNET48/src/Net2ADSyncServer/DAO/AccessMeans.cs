using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Net2Base.DAO;
using AL_MergeHandling.DAOs;
using CardNumberConverter = App.Admin.CodeConverter;

namespace Net2ADSyncServer.DAO
{
    public class AccessMeans
    {
        public String PinCodeStrSupplied { get; private set; }
        public String CardNumberStrSupplied { get; private set; }
        public String LicencePlateStrSupplied { get; private set; }
        public String CallerIDStrSupplied { get; private set; }


        public int NumCardErrors { get; private set; }
        public int NumPinErrors { get; private set; }
        public int NumLicencePlateErrors { get; private set; }
        public int NumCallIdErrors { get; private set; }

        private CardType m_defaultCardType;

        private bool m_useMifare;
        private bool m_isHex;
        private bool m_hasSwappedBytes;
        private bool m_syncCardsToAD;

        private bool m_allowSpaceAsSeparator;

        // The PIN-code of the user
        public String PinCode { get; private set; }

        // The LicensePlates of the user
        public List<LicencePlateInfo> LicencePlates { get; private set; }

        // The cards of the user
        public List<PaxtonCard> Cards { get; private set; }

        // Should mifare cards be checked for suspicious lengths
        public Boolean CheckMifareCardLength { get; set; }

        private String m_pinFormat;
        private int m_maxPin;

        public HashSet<String> AllParseErrors { get; private set; }
        public HashSet<String> CardsWithSuspiciousLength { get; private set; }

        /// <summary>
        /// Constructor with the attribute fields
        /// </summary>
        public AccessMeans(string adCardValue, string adPinValue, string adLicensePlateValue, string adCallerIdValue, Boolean useMifare, Boolean isHex, Boolean hasSwappedBytes, int pinLength, CardType defaultCardType, bool syncCardsToAd, Boolean allowSpaceAsSeparator)
        {
            this.PinCode = null;
            this.Cards = new List<PaxtonCard>();
            this.LicencePlates = new List<LicencePlateInfo>();
            this.CardsWithSuspiciousLength = new HashSet<string>();
            this.AllParseErrors = new HashSet<string>();

            this.m_defaultCardType = defaultCardType;

            this.m_useMifare = useMifare;
            this.m_hasSwappedBytes = hasSwappedBytes;
            this.m_isHex = isHex;

            this.CardNumberStrSupplied = adCardValue;
            this.PinCodeStrSupplied = adPinValue;
            this.LicencePlateStrSupplied = adLicensePlateValue;
            this.CallerIDStrSupplied = adCallerIdValue;
            
            String maxPinString = "99999999";
            maxPinString = maxPinString.Substring(0, pinLength);
            this.m_maxPin = Int32.Parse(maxPinString);

            this.m_pinFormat = "{0:D" + pinLength.ToString() + "}";
            this.m_syncCardsToAD = syncCardsToAd;
            this.m_allowSpaceAsSeparator = allowSpaceAsSeparator;
        }

        /// <summary>
        /// Parses all supplied attribute values
        /// </summary>
        public void ParseAccessMeans()
        {
            this.ParseGenericAttribute();
            this.ParsePinAttribute();
            this.ParseLicensePlateAttribute();
            this.ParseCallerIDAttribute();
        }

        /// <summary>
        /// Introduce easy splitting of common string format types
        /// </summary>
        private String[] SplitAttributeValueNoSpace(string attributeValue)
        {
            return attributeValue.Split(new char[] { '|', ',', ';', '\t' });
        }

        /// <summary>
        /// Introduce easy splitting of common string format types
        /// </summary>
        private String[] SplitAttributeValue(string attributeValue)
        {
            if (m_allowSpaceAsSeparator)
            {
                return attributeValue.Split(new char[] { '|', ',', ';', ' ', '\t' });
            } else
            {
                return attributeValue.Split(new char[] { '|', ',', ';', '\t' });
            }
        }

        /// <summary>
        /// parse caller id 
        /// </summary>
        private void ParseCallerIDAttribute()
        {
            // If it is not null or empty
            if (!String.IsNullOrWhiteSpace(this.CallerIDStrSupplied))
            {
                // Seperate by mulitple delimiters
                String[] callerIDDummies = this.SplitAttributeValueNoSpace(this.CallerIDStrSupplied);
                foreach (String callerIDDummy in callerIDDummies)
                {
                    HandleCallerID(callerIDDummy);
                }
            }
        }

        /// <summary>
        /// Parse licensePlate
        /// </summary>
        private void ParseLicensePlateAttribute()
        {
            // If it is not null or empty
            if (!String.IsNullOrWhiteSpace(this.LicencePlateStrSupplied))
            {
                // Seperate by mulitple delimiters
                String[] licensePlates = this.SplitAttributeValue(this.LicencePlateStrSupplied);
                foreach (String licensePlatePart in licensePlates)
                {
                    HandleLicensePlate(licensePlatePart.Trim().ToUpper());                 
                }
            }            
        }

        /// <summary>
        /// Parse cards and licenseplates
        /// </summary>
        private void ParseGenericAttribute()
        {
            // If it is not null or empty
            if (!String.IsNullOrWhiteSpace(this.CardNumberStrSupplied))
            {
                // Seperate by mulitple delimiters
                String[] cardDummies = this.SplitAttributeValue(this.CardNumberStrSupplied);

                foreach (String cardDummy in cardDummies)
                {
                    String item = cardDummy.Trim().ToUpper();
                    if (item.StartsWith("P"))
                    {
                        // A PIN-code
                        this.HandlePincode(item);
                    }
                    else if (item.StartsWith("#"))
                    {
                        this.HandleLicensePlate(item);
                    }
                    else if (item.StartsWith("T"))
                    {
                        this.HandleCallerID(item);
                    }
                    else
                    {
                        this.HandleCard(item);
                    }
                }
            }
        }

        /// <summary>
        /// Parse PIN-column
        /// </summary>
        private void ParsePinAttribute()
        {
            if (!String.IsNullOrWhiteSpace(this.PinCodeStrSupplied))
            {
                this.HandlePincode("P" + PinCodeStrSupplied);
            }
        }

        /// <summary>
        /// There SHOULD always be a card present in the string and 
        /// since the check for PIN and License plate was done before
        /// then this is the fallback.
        /// 
        /// The card number will be changed depending on the configuration in AD
        /// </summary>
        private Boolean HandleCard(string cardNr)
        {
            Boolean status = false;
            Boolean isValidCardNr = true;
            // Ignore free lines
            if (cardNr.Length == 0)
            {
                return status;
            }

            // The converted card nr
            string tempStrBeforeCardChange = null;
            
            string newCardNr = null;

            if (this.m_useMifare)
            {
                // Woohoo mifare...
                try
                {
                    // Generate suspicios warning if the mifare card takes up
                    // less than 8 characters.
                    if (this.CheckMifareCardLength && cardNr.Length < 8)
                    {
                        this.CardsWithSuspiciousLength.Add("Number probably too short for a Mifare card.");
                    }

                    tempStrBeforeCardChange = HandleMifareCard(cardNr);
                    newCardNr = tempStrBeforeCardChange;
                }
                catch
                {
                    this.AllParseErrors.Add("Mifare card nr is invalid.");
                    this.NumCardErrors++;
                    isValidCardNr = false;
                    // We had a problem with changing the card nr,
                    // we store the original so it can be logged.
                    newCardNr = cardNr;
                }
            }
            else
            {
                try
                {
                    tempStrBeforeCardChange = HandlePaxtonCard(cardNr);
                    newCardNr = tempStrBeforeCardChange;
                }
                catch
                {
                    this.AllParseErrors.Add("Card nr is invalid.");
                    this.NumCardErrors++;
                    isValidCardNr = false;
                    // We had a problem with changing the card nr,
                    // we store the original so it can be logged.
                    // Mark the original card number as invalid
                    newCardNr = cardNr;
                }
            }

            if (newCardNr != null)
            {
                // We reach this point if we have a problem with the hex to dec conversion.
                // Or if we have valid cards or non hex cards
                PaxtonCard card = new PaxtonCard();

                card.CardNumber = newCardNr;
                card.CardType = this.m_defaultCardType;
                card.IsValidCard = isValidCardNr;
                
                this.AddCard(card);
                status = isValidCardNr;
            }
            return status;
        }

        /// <summary>
        /// Adds a card if it isn't there already
        /// </summary>
        private void AddCard(PaxtonCard card)
        {
            // Only add once
            PaxtonCard existingCard = this.Cards.Find(x => x.CardNumber == card.CardNumber);
            
            if (existingCard != null)
            {
                // Card number alread supplied
                this.AllParseErrors.Add("Cardnumber is present multiple times.");
                this.NumCardErrors++;
            } else
            {
                // Add card
                this.Cards.Add(card);
            }
        }

        /// <summary>
        /// Handle the caller ID input
        /// </summary>
        private void HandleCallerID(string callerID)
        {
            // Remove all non digits
            callerID = Regex.Replace(callerID, "[^0-9]", "");
            if (callerID.Length == 0)
            {
                this.AllParseErrors.Add("Telepone number is not valid.");
                this.NumCallIdErrors++;
            } else
            {
                // takes the last 8 digits
                if (callerID.Length > 8)
                {
                    callerID = callerID.Substring(callerID.Length - 8, 8);
                }

                // Convert to int, shortens the recognized number and eliminates leading zeros
                int callerIDInt = Int32.Parse(callerID);

                // Convert back to string
                callerID = callerIDInt.ToString();

                // Create a card
                PaxtonCard card = new PaxtonCard(callerID, CardType.TelephoneNumber);
                
                // Add card
                this.AddCard(card);
            }
        }

        /// <summary>
        /// Licenseplate with or without # as first letter
        /// </summary>
        private void HandleLicensePlate(string licensePlatePart)
        {
            if (licensePlatePart.Length < 2 || licensePlatePart.Length > 12)
            {
                this.AllParseErrors.Add(String.Format("Licence plate: '{0}' is invalid.", licensePlatePart));
                this.NumLicencePlateErrors++;
            }
            else
            {
                LicencePlateInfo licensePlateInfo = null;

                if (licensePlatePart.StartsWith("#"))
                {
                    licensePlateInfo = new LicencePlateInfo(licensePlatePart.Substring(1), true);
                }
                else
                {
                    licensePlateInfo = new LicencePlateInfo(licensePlatePart);
                }


                // Only add once
                LicencePlateInfo existingPlate = this.LicencePlates.Find(x => x.LicencePlate == licensePlateInfo.LicencePlate);
                if (existingPlate != null)
                {
                    // Lp nr alread supplied
                    this.AllParseErrors.Add(String.Format("Licence plate: '{0}' is already added.", licensePlateInfo.LicencePlate));
                    this.NumLicencePlateErrors++;
                }
                else
                {
                    // Add the licenseplate
                    this.LicencePlates.Add(licensePlateInfo);
                }
            }
        }

        /// <summary>
        /// Handle a mifare card. considering if the 
        /// card numbers are in hex or not and if the
        /// bytes are swapped
        /// </summary>
        private String HandleMifareCard(string cardNr)
        {
            string newCardNr = null;

            if (this.m_isHex)
            {
                // It is hex
                if (this.m_hasSwappedBytes)
                {
                    newCardNr = (CardNumberConverter.ParseHexCodeExtended(cardNr)).ToString();
                }
                else
                {
                    newCardNr = (CardNumberConverter.ParseHexCode(cardNr)).ToString();
                }
                            
            } else {
                // It is Dec
                if (this.m_hasSwappedBytes)
                {
                    newCardNr = (CardNumberConverter.ParseDecimalCodeExtended(cardNr)).ToString();
                }
                else
                {
                    newCardNr = (CardNumberConverter.ParseDecimalCode(cardNr)).ToString();
                }
            }

            return newCardNr;
        }

        /// <summary>
        /// Handle Paxton card. considering if the 
        /// card numbers are in hex or not and if the
        /// bytes are swapped
        /// </summary>
        private string HandlePaxtonCard(string cardNr)
        {
            if (this.m_isHex && !this.m_syncCardsToAD)
            {
                // It is hex
                return HandleHexPaxtonCard(cardNr);
            }
            else
            {
                // handle card numbers in decimal instead of hex
                return HandleDecimalPaxtonCard(cardNr);
            }
        }

        /// <summary>
        /// Handles a card number given in decimal
        /// </summary>
        private string HandleDecimalPaxtonCard(string cardNr)
        {
            string returnStr = null;
            if (this.m_hasSwappedBytes)
            {
                // It is decimal and has swapped bytes
                if (CardNumberConverter.IsValidDecimalCode(cardNr))
                {
                    returnStr = (CardNumberConverter.ParseDecimalCodeExtended(cardNr)).ToString();
                }
                else
                {
                    this.AllParseErrors.Add("Card nr is, after byte swapping, out of range.");
                    this.NumCardErrors++;
                }                    
            }
            else
            {
                // It is decimal with not swapped bytes
                if (CardNumberConverter.IsValidDecimalCodeWide(cardNr))
                {
                    if (this.m_syncCardsToAD)
                    {
                        returnStr = cardNr;
                    } else
                    {
                        returnStr = (CardNumberConverter.ParseDecimalCode(cardNr)).ToString();
                    }
                }
                else
                {
                    this.AllParseErrors.Add("Card nr is out of range");
                    this.NumCardErrors++;
                }
            }
            return returnStr;
        }

        /// <summary>
        /// Handles a card number given in hexadecimal
        /// </summary>
        private string HandleHexPaxtonCard(string cardNr)
        {
            string returnStr = null;
            if (this.m_hasSwappedBytes)
            {
                // It is hex and has swapped bytes
                if (CardNumberConverter.IsValidHexCode(cardNr))
                {
                    returnStr = (CardNumberConverter.ParseHexCodeExtended(cardNr)).ToString();
                }
                else
                {
                    this.AllParseErrors.Add("Card nr is, after byte swapping, out of range.");
                    this.NumCardErrors++;
                }
            }
            else
            {
                // It is hex with not swapped bytes
                if (CardNumberConverter.IsValidHexCodeWide(cardNr))
                {
                    returnStr = (CardNumberConverter.ParseHexCode(cardNr)).ToString();
                }
                else
                {
                    this.AllParseErrors.Add("Card nr is out of range");
                    this.NumCardErrors++;
                }
            }
            return returnStr;
        }


        /// <summary>
        /// Handles a PIN-code item starting with P.
        /// </summary>
        private void HandlePincode(string item)
        {
            if (String.IsNullOrWhiteSpace(this.PinCode))
            {
                this.PinCode = "";

                if (item.Length > 1)
                {
                    // There was more than P, so we're trying for a numeric PIN
                    try
                    {
                        int pin = Int32.Parse(item.Substring(1));

                        // If the pin is out of bounds (too big actually), then this
                        // is an error. It is okay to have pincodes like P003, since
                        // the pincode will be changed to 003.
                        if (pin < 0 || pin > this.m_maxPin)
                        {
                            this.AllParseErrors.Add("Pin code out of range.");
                            this.NumPinErrors++;
                        }
                        else
                        {
                            this.PinCode = String.Format((this.m_pinFormat), pin);
                        }
                    }
                    catch
                    {
                        this.AllParseErrors.Add("Pin code is invalid.");
                        this.NumPinErrors++;
                    }
                }
                else
                {
                    this.AllParseErrors.Add("Pin code is 'defined' but missing.");
                    this.NumPinErrors++;
                }
            }
            else
            {
                this.AllParseErrors.Add("Multiple PIN's found.");
                this.NumPinErrors++;
            }
        }
    }
}
