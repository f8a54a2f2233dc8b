/*
 * Represents one access-means number with a card type that can be locked. A value such as "3#1234"
 * stores number 1234 and forces type 3, after which the CardType setter ignores assignments; a
 * value without '#' sets only the number. Equality and hashing use the number alone, so two
 * instances differing only in type are equal.
 */
using Net2Base.DAO;
using B;
using DiagnosticLog = a.ErrorReporter;

namespace Net2AzureSyncServer.DAOs
{
	public class PaxtonAccessMeans
	{
		private string m_accessMeansNumber = "";

		public string AccessMeansNumber
		{
			get { return m_accessMeansNumber; }
			set { SetAccessNumberAndType(value); }
		}

		private bool m_cardTypeIsForced;
		private CardType m_cardType;
		public CardType CardType
		{
			get { return m_cardType; }
			set { if (!m_cardTypeIsForced) m_cardType = value; }
		}

		public bool CardTypeIsForced { get { return m_cardTypeIsForced; } }

		public PaxtonAccessMeans()
		{
		}

		public PaxtonAccessMeans(string accessMeansNumber)
		{
			SetAccessNumberAndType(accessMeansNumber);
		}

		/// <summary>
		/// The type is assigned before the forced flag is copied, because the setter would skip it
		/// once forced.
		/// </summary>
		public PaxtonAccessMeans(PaxtonAccessMeans orgPam)
		{
			AccessMeansNumber = orgPam.AccessMeansNumber;
			CardType = orgPam.CardType;
			m_cardTypeIsForced = orgPam.m_cardTypeIsForced;
		}

		/// <summary>
		/// A '#' prefix in the number is parsed last and overrides both arguments.
		/// </summary>
		public PaxtonAccessMeans(string accessMeansNumber, CardType cardType, bool forceCardType = false)
		{
			CardType = cardType;
			m_cardTypeIsForced = forceCardType;
			SetAccessNumberAndType(accessMeansNumber);
		}

		public override string ToString()
		{
			// A forced number 1234 prints as "1234-*T*:" followed by the type name.
			var T_star = m_cardTypeIsForced ? "*T*" : "T";
			return string.Format("{0}-{1}:{2}", m_accessMeansNumber, T_star, CardType);
		}

		public override int GetHashCode()
		{
			if (m_accessMeansNumber == null)
			{
				return 1;
			}

			return m_accessMeansNumber.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var card = obj as PaxtonAccessMeans;
			return (object)card != null && string.Equals(card.m_accessMeansNumber, m_accessMeansNumber);
		}

		public string NormalizedAccessMeansNumber
		{
			// " ab 12" becomes "AB12".
			get { return m_accessMeansNumber.Replace(" ", string.Empty).ToUpper(); }
		}

		/// <summary>
		/// This function splits the incoming string by '#' and then checks if there are two parts to the string. 
		///	If this is the case, the first part is the CardType definition, the second part is the
		///	access means number.
		/// </summary>
		public void SetAccessNumberAndType(string cardValue)
		{
			var accessMeansString = cardValue.Split(new char[] { '#' });
			if (accessMeansString.Length == 2)
			{
				m_accessMeansNumber = accessMeansString[1];

				if (int.TryParse(accessMeansString[0], out int cardType))
				{
					if (cardType >= 0 && cardType < 11)
					{
						this.CardType = (CardType)cardType;
						m_cardTypeIsForced = true;
						return;
					}

					DiagnosticLog.WriteStringToTraceAndMessageBox(string.Format("Encountered an invalid card type: {0}", cardType));
					CardType = CardType.Unspecified;
					m_accessMeansNumber = "";
				}
				else
				{
					DiagnosticLog.WriteStringToTraceAndMessageBox("Encountered an unexpected card type definition: '" + accessMeansString[0] + "'");
					CardType = CardType.Unspecified;
				}
			}
			else if (accessMeansString.Length == 1)
			{
				m_accessMeansNumber = cardValue;
			}
			else
			{
				DiagnosticLog.WriteStringToTraceAndMessageBox("Encountered an invalid card value: '" + cardValue + "'");
				CardType = CardType.Unspecified;
				m_accessMeansNumber = "";
			}
		}
	}
}
