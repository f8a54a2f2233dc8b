using System;

namespace Net2Base.DAO
{
    /// <summary>
    ///     Used to keep cardnumber and cardtype together.
    /// </summary>
    [Serializable]
    public class PaxtonCard : IComparable
    {
        #region Public properties

        /// <summary>
        /// Left at the enum's default value when a constructor without a card type is used.
        /// </summary>
        public CardType CardType { get; set; }

        /// <summary>
        ///     Get/set the cardnumber.
        /// </summary>
        public string CardNumber { get; set; } = "";

        /// <summary>
        ///     Get/Set value valid, true, false.
        ///     If this is false, then the card is considered found in the log,
        ///     but no longer valid in the system.
        /// </summary>
        public bool IsValidCard { get; set; } = true;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        public PaxtonCard()
        {
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="cardNr"></param>
        public PaxtonCard(string cardNr)
        {
            CardNumber = cardNr;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="cardNr"></param>
        /// <param name="cardType"></param>
        public PaxtonCard(string cardNr, CardType cardType)
            : this(cardNr)
        {
            CardType = cardType;
        }

        #endregion

        #region Public methods

        public override string ToString()
        {
            // Cards with IsValidCard false get the "*Invalid card* " prefix in front of the
            // number.
            return string.Format("{0}{1}-T:{2}", IsValidCard ? "" : "*Invalid card* ", CardNumber, CardType);
        }

        public override int GetHashCode()
        {
            // The hash uses only CardNumber, to stay consistent with Equals. Cards with the same
            // number but different types collide in sets and dictionaries.
            return CardNumber == null ? Convert.ToInt32(1) : CardNumber.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // CardType is ignored, and the number is compared exactly, including case and spaces.
            // Use EqualsExact to tell types apart.
            return obj is PaxtonCard card && card.CardNumber.Equals(CardNumber);
        }

        /// <summary>
        ///     Check if card numbers and card types are equal.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>true if CardNumber and CardType match, else false</returns>
        public bool EqualsExact(object obj)
        {
            return obj is PaxtonCard card && card.CardNumber.Equals(CardNumber) && card.CardType == CardType;
        }

        /// <summary>
        ///     Get CardNumber normalized. This is needed when cards are checked against Net2's database.
        /// </summary>
        public string NormalizedCardNumber
        {
            // Example: "ab 12 cd" becomes "AB12CD". ToUpper follows the current culture.
            get { return CardNumber.Replace(" ", string.Empty).ToUpper(); }
        }

        #endregion

        #region IComparable Members

        /// <summary>
        ///     Implementation of the IComparable interface.
        ///     The method compares card numbers, then card types.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Orders by card number first and uses card type only when the numbers are identical.
            // Any other object throws.
            if (obj is PaxtonCard card)
            {
                if (CardNumber == card.CardNumber)
                    return CardType.CompareTo(card.CardType);

                return CardNumber.CompareTo(card.CardNumber);
            }

            throw new Exception("Other card is not a PaxtonCard");
        }

        #endregion
    }
}
