/*
 * Gathers one directory user's attribute values and converts them into the forms the access system
 * stores, guided by the tenant mapping in TenantProperties. Generic attributes enter through
 * AddKeyValueIfKnown, which drops unknown names, flattens nested key/value lists into "key.subkey"
 * names, truncates each value to its destination field length and stores it in
 * DictPropertyNameValue. Cards, plates, PIN, department and validity dates have their own Add
 * methods. Card strings are split, typed, optionally converted and range-checked before reaching
 * LstCards, while plates go to LstLicencePlates.
 */
using System.Collections.Generic;
using System.Text;
using AL_MergeHandling.DAOs;
using Net2Base.DAO;
using a;
using A;
using B;
using System;
using System.Linq;
using System.Globalization;
using DiagnosticLog = a.ErrorReporter;
using MessageLogger = a.AppLog;
using LogSeverity = a.LogLevel;
using CardNumberConverter = App.Admin.CodeConverter;

namespace Net2AzureSyncServer.DAOs
{
	public class AzureNet2User
	{
		/// <summary>
		/// Public constructor
		/// </summary>
		public AzureNet2User(AzureTenantNet2UserAttributes tenantProps)
		{
			TenantProperties = tenantProps;

			DictPropertyNameValue = new Dictionary<string, string>();
			LstAssignedAzureAccessLevelNames = new List<string>();
			LstCards = new List<PaxtonAccessMeans>();
			LstLicencePlates = new List<string>();
		}

		public AzureTenantNet2UserAttributes TenantProperties { get; }

		public string id { get; set; }
		/// <summary>
		/// AddDepartmentValue changes this instance in place through Set rather than replacing it.
		/// </summary>
		public DepartmentRef DepartmentNameId { get; set; } = new DepartmentRef(0, "");
		public bool IsAccountEnabled { get; set; }
		public Dictionary<string, string> DictPropertyNameValue { get; private set; }
		public List<string> LstAssignedAzureAccessLevelNames { get; private set; }
		public AccessLevel Net2AccessLevel { get; set; }

		/// <summary>
		/// AddValidFromDateValue overwrites this and raises anything earlier than the minimum back
		/// to it.
		/// </summary>
		public DateTime ValidFromDate = DateDefaults.GetMinimumDateTime();
		public DateTime ValidToDate = DateDefaults.GetMaximumDateTime();
		public string Pincode { get; set; } = "";
		public List<PaxtonAccessMeans> LstCards { get; private set; }
		public List<string> LstLicencePlates { get; private set; }

		/// <summary>
		/// To easily print all Azure user info
		/// </summary>
		/// <returns>String with all relevant info</returns>
		public override string ToString()
		{
			// One "Prop name: key -> value" line per stored property, then the access level names,
			// each followed by ", ".
			var builder = new StringBuilder();
			foreach (var keyValPair in DictPropertyNameValue)
			{
				builder.Append("Prop name: ")
					.Append(keyValPair.Key)
					.Append(" -> ")
					.Append(keyValPair.Value)
					.Append("\n");
			}

			builder.Append("Access level names: ");
			foreach (var accessLevel in LstAssignedAzureAccessLevelNames)
			{
				builder.Append(accessLevel).Append(", ");
			}

			return builder.ToString();
		}

		/// <summary>
		/// Each separated piece becomes its own access means: with tenant type 5, "1#123;456"
		/// yields an access means numbered 123 forced to type 1 and one numbered 456 of type 5. A
		/// FormatException stops the remaining pieces but keeps those already added.
		/// </summary>
		public void AddCardValue(string cardValue)
		{
			try
			{
				if (TenantProperties.CardAttrIsSet && !string.IsNullOrEmpty(cardValue))
				{
					string[] seperatedCardValues = cardValue.Split(sepChars);

					foreach (var seperatedCard in seperatedCardValues)
					{
						PaxtonAccessMeans originalAccessMean = new PaxtonAccessMeans(seperatedCard);
						if (!originalAccessMean.CardTypeIsForced)
						{
							originalAccessMean.CardType = (CardType)TenantProperties.PaxtonCardType;
						}

						// New plates are stored uppercased without spaces; a plate already in the
						// list falls to the else branch instead.
						if (originalAccessMean.CardType == CardType.LicensePlate && !LstLicencePlates.Contains(originalAccessMean.NormalizedAccessMeansNumber))
						{
							LstLicencePlates.Add(originalAccessMean.NormalizedAccessMeansNumber);
						}
						else
						{
							PaxtonAccessMeans newAccessMeans = null;
							if (TenantProperties.UseMifareCards)
							{
								newAccessMeans = MifareToPaxtonAccessMeans(originalAccessMean);
							}
							else
							{
								newAccessMeans = new PaxtonAccessMeans(originalAccessMean);
							}

							ValidateAndAddCardToLstCards(originalAccessMean, newAccessMeans);
						}
					}
				}
			}
			catch (System.FormatException)
			{
				MessageLogger.Log("Unable to convert: '" + cardValue + "' to a valid Paxton card number!", LogSeverity.Warning);
			}
		}

		/// <summary>
		/// Accepts plates of 2 to 8 characters once spaces are removed, e.g. "AB 12 CD" becomes
		/// "AB12CD"; others are only reported. Case is kept here, and exact duplicates are skipped.
		/// </summary>
		public void AddLicencePlateValue(string licencePlateValue)
		{
			if (TenantProperties.LPAttrIsSet && !string.IsNullOrEmpty(licencePlateValue))
			{
				string[] seperatedLicencePlateValues = licencePlateValue.Split(sepChars);

				foreach (var lpValue in seperatedLicencePlateValues)
				{
					string lpNumber = RemoveSpacesFromLicencePlate(lpValue);
					if (lpNumber.Length < 2 || lpNumber.Length > 8)
					{
						DiagnosticLog.WriteStringToTraceAndMessageBox("Licence plate: '{0}' is invalid", lpNumber);
					}
					else
					{
						if (!LstLicencePlates.Contains(lpNumber))
						{
							LstLicencePlates.Add(lpNumber);
						}
					}
				}
			}
		}

		/// <summary>
		/// An invalid PIN still replaces any earlier Pincode, with "".
		/// </summary>
		public void AddPinValue(string pinValue)
		{
			if (TenantProperties.PinAttrIsSet && !string.IsNullOrEmpty(pinValue))
			{
				Pincode = ValidatePIN(pinValue);
			}
		}

		public void AddDepartmentValue(string departmentNameValue)
		{
			if (TenantProperties.DepartmentAttrIsSet && !string.IsNullOrEmpty(departmentNameValue))
			{
				DepartmentNameId.Set(departmentNameValue);
			}
		}

		/// <summary>
		/// Accepts only the pattern yyyy-MM-dd in the invariant culture, and raises dates before
		/// the minimum to it. It does not check whether the attribute is mapped, and after a parse
		/// failure the field keeps its current value.
		/// </summary>
		public void AddValidFromDateValue(string validFromValue)
		{
			if (!string.IsNullOrEmpty(validFromValue))
			{
				try
				{
					ValidFromDate = DateTime.ParseExact(validFromValue, "yyyy-MM-dd", CultureInfo.InvariantCulture);
					if (ValidFromDate < DateDefaults.GetMinimumDateTime())
					{
						ValidFromDate = DateDefaults.GetMinimumDateTime();
					}
				}
				catch (Exception)
				{
					MessageLogger.Log("Could not convert: '" + validFromValue + "' to a valid 'ValidFromDate', " +
						$"It is now set to: {DateDefaults.GetMinimumDateTime()}'.", LogSeverity.Warning);
				}
			}
		}

		/// <summary>
		/// DateTime.Parse lets the current culture decide which formats are accepted; a failure
		/// leaves ValidToDate unchanged.
		/// </summary>
		public void AddValidToDateValue(string validToValue)
		{
			try
			{
				if (TenantProperties.ValidToAttributeAttrIsSet && !string.IsNullOrEmpty(validToValue))
				{
					ValidToDate = DateTime.Parse(validToValue);
				}
			}
			catch (Exception)
			{
				MessageLogger.Log("Could not convert: '" + validToValue + "' to a valid 'ValidToDate'. It is now set " +
					"to 'Never Expires'", LogSeverity.Warning);
			}
		}

		/// <summary>
		/// Each sub-entry is looked up as "key.subkey" among the mapped names. For example, key
		/// "ext" with sub-key "badge" is stored under "ext.badge" only if that full name is mapped;
		/// other sub-entries are skipped.
		/// </summary>
		private void HandleAttributeWithProperties(string key, List<KeyValuePair<string, object>> lstKeyValue)
		{
			string[] attrPropNameNet2Fld = null;
			string combinedKey = key;

			foreach (var keyValuePair in lstKeyValue)
			{
				combinedKey = key + "." + keyValuePair.Key;
				attrPropNameNet2Fld = TenantProperties.AllAttributeNet2Fields.FirstOrDefault(m => m[0].Equals(combinedKey));
				if (attrPropNameNet2Fld != null)
				{
					ValidateAndStoreValue(combinedKey, attrPropNameNet2Fld, keyValuePair.Value);
				}
			}
		}

		/// <summary>
		/// Uses reflection over public properties by exact name. Unknown or unreadable names give
		/// null, and ValidFromDate and ValidToDate are fields, so they give null too.
		/// </summary>
		public object GetRawValueFromFieldName(string fieldName)
		{
			var property = GetType().GetProperty(fieldName);
			if (property != null && property.CanRead)
			{
				return property.GetValue(this, null);
			}

			return null;
		}

		private void HandleAttributeAsString(string key, object value)
		{
			// An unmapped key yields null here, which ValidateAndStoreValue ignores.
			var attrPropNameNet2Fld = TenantProperties.AllAttributeNet2Fields.FirstOrDefault(m => m[0].Equals(key));
			ValidateAndStoreValue(key, attrPropNameNet2Fld, value);
		}

		private void ValidateAndStoreValue(string key, string[] attrPropNameNet2Fld, object value)
		{
			if (attrPropNameNet2Fld == null)
			{
				return;
			}

			// Element 1 of the mapping names the destination field, and its length limit caps the
			// value: a limit of 5 turns "abcdefg" into "abcde" with a warning.
			int maxLenDstField = DateDefaults.GetDestinationFldLength(attrPropNameNet2Fld[1]);
			string destValue = ValueConverter.ReadAs<string>(value);
			// A value unreadable as a string is stored as empty. A later value for the same key
			// replaces the earlier one.
			if (destValue == null)
			{
				MessageLogger.Log($"Could not convert value: '{value}' to a string for key: '{key}'", LogSeverity.Warning);
				destValue = "";
			}

			if (destValue.Length > maxLenDstField)
			{
				destValue = destValue.Substring(0, maxLenDstField);
				MessageLogger.Log($"Truncating value: '{value}' to '{destValue}' for field: '{attrPropNameNet2Fld[1]}'", LogSeverity.Warning);
			}

			if (DictPropertyNameValue.ContainsKey(key))
			{
				DictPropertyNameValue[key] = destValue;
			}
			else
			{
				DictPropertyNameValue.Add(key, destValue);
			}
		}

		/// <summary>
		/// Null values and names outside AllAttributeNames, which is rebuilt on each access, are
		/// dropped. A List&lt;KeyValuePair&lt;string, object&gt;&gt; is treated as a nested
		/// attribute, and anything else as a single value.
		/// </summary>
		public void AddKeyValueIfKnown(string key, object value)
		{
			if (value != null && TenantProperties.AllAttributeNames.Contains(key))
			{
				if (value is List<KeyValuePair<string, object>> lstKeyVal)
				{
					HandleAttributeWithProperties(key, lstKeyVal);
				}
				else
				{
					HandleAttributeAsString(key, value);
				}
			}
		}

		/// <summary>
		/// Plate types are deduplicated by normalized number, and the original access means is
		/// stored. Other cards are deduplicated by exact number, then parsed as an int and
		/// reformatted, which strips leading zeros: "00012345" becomes "12345" and is kept, while
		/// nine digits such as "123456789" are rejected. Non-numeric or overflowing numbers are
		/// logged as errors.
		/// </summary>
		private void ValidateAndAddCardToLstCards(PaxtonAccessMeans orgPam, PaxtonAccessMeans paxtonPam)
		{
			try
			{
				// Safety check for licence plates
				if (orgPam.CardType == CardType.LicensePlate)
				{
					if (LstCards.FirstOrDefault(x => x.NormalizedAccessMeansNumber == paxtonPam.NormalizedAccessMeansNumber) == null)
					{
						LstCards.Add(orgPam);
					}
				}
				else if (LstCards.FirstOrDefault(x => x.AccessMeansNumber == paxtonPam.AccessMeansNumber) == null)
				{
					// This card number is unique. Check if the card number lies within the
					// bounds set by Paxton
					int convNumber = int.Parse(paxtonPam.AccessMeansNumber);
					string convCardnumber = convNumber.ToString();
					int cardNumberLen = convCardnumber.Length;
					if (cardNumberLen > 0 && cardNumberLen <= 8)
					{
						paxtonPam.AccessMeansNumber = convCardnumber;
						LstCards.Add(paxtonPam);
					}
					else
					{
						if (TenantProperties.UseMifareCards)
						{
							MessageLogger.Log("Original Mifare card number: '" + orgPam.AccessMeansNumber + "' is converted to: '" + paxtonPam.AccessMeansNumber +
								"' but this is NOT a valid Paxton card number. It will be ignored!", LogSeverity.Warning);
						}
						else
						{
							MessageLogger.Log("Card: '" + paxtonPam.AccessMeansNumber + "' is NOT a valid Paxton card number. It will be ignored!", LogSeverity.Warning);
						}
					}
				}
			}
			catch (Exception)
			{
				MessageLogger.Log("Card: '" + paxtonPam.AccessMeansNumber + "' can't be converted to a Paxton number", LogSeverity.Error);
			}
		}

		/// <summary>
		/// Picks one of four CodeConverter parse routines from UseHexFormat and UseSwappedBytes. It
		/// strips leading zeros from the decimal result and keeps the original card type and forced
		/// flag.
		/// </summary>
		private PaxtonAccessMeans MifareToPaxtonAccessMeans(PaxtonAccessMeans mifarePam)
		{
			string decimalCardNumber = null;

			if (TenantProperties.UseHexFormat)
			{
				if (TenantProperties.UseSwappedBytes)
				{
					decimalCardNumber = CardNumberConverter.ParseHexCodeExtended(mifarePam.AccessMeansNumber).ToString();
				}
				else
				{
					decimalCardNumber = CardNumberConverter.ParseHexCode(mifarePam.AccessMeansNumber).ToString();
				}
			}
			else if (TenantProperties.UseSwappedBytes)
			{
				decimalCardNumber = CardNumberConverter.ParseDecimalCodeExtended(mifarePam.AccessMeansNumber).ToString();
			}
			else
			{
				decimalCardNumber = CardNumberConverter.ParseDecimalCode(mifarePam.AccessMeansNumber).ToString();
			}

			return new PaxtonAccessMeans(RemoveLeadingZeros(decimalCardNumber), mifarePam.CardType, mifarePam.CardTypeIsForced);
		}

		private string RemoveSpacesFromLicencePlate(string lp)
		{
			return lp.Replace(" ", string.Empty);
		}

		/// <summary>
		/// The value must parse as a positive int whose decimal form fits MaxPinLength, and it is
		/// then zero-padded to that length. With MaxPinLength 6, "0042" becomes "000042", while
		/// "abc", "-3" or a 7-digit value give "". At the default MaxPinLength of 0, every PIN is
		/// rejected.
		/// </summary>
		private string ValidatePIN(string pincode)
		{
			if (!string.IsNullOrWhiteSpace(pincode))
			{
				if (!int.TryParse(pincode, out int convValue))
				{
					DiagnosticLog.WriteStringToTraceAndMessageBox("Pincode: '" + pincode + "' is not numeric and will be ignored.");
					return "";
				}

				if (convValue <= 0)
				{
					DiagnosticLog.WriteStringToTraceAndMessageBox("Pincode: '" + pincode + "' is lower than, or is equal to, zero. This pincode will be ignored.");
					return "";
				}

				pincode = convValue.ToString();

				if (pincode.Length > MaxPinLength)
				{
					DiagnosticLog.WriteStringToTraceAndMessageBox("The length of pincode: '" + pincode + "' is larger than allowed. This pincode will be ignored!");
					return "";
				}

				if (pincode.Length < MaxPinLength)
				{
					pincode = pincode.PadLeft(MaxPinLength, '0');
				}
			}
			else
			{
				pincode = "";
			}

			return pincode;
		}

		/// <summary>
		/// "000123" gives "123". Null input gives null, and so does an all-zero value such as
		/// "0000", with a warning.
		/// </summary>
		private static string RemoveLeadingZeros(string cardnumber)
		{
			if (cardnumber == null)
			{
				return null;
			}

			string trimmedCardnumber = cardnumber.TrimStart(new char[] { '0' });
			if (string.IsNullOrWhiteSpace(trimmedCardnumber))
			{
				MessageLogger.Log("Invalid card: '" + cardnumber + "' found.", LogSeverity.Warning);
				return null;
			}

			return trimmedCardnumber;
		}

		private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger("ANU");
		/// <summary>
		/// Separates several values within one card or plate attribute.
		/// </summary>
		private static char[] sepChars = new char[] { ',', ';', '\t', ':' };
		public static int MaxPinLength;
	}
}
