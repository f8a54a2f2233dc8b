/*
 * Extends Net2UserInfo with directory identity, photo hashes, card and plate lists, and per-field
 * validity flags used during sync. The parameterless and flags constructors set the alarm and
 * anti-passback values, while the userId one leaves them to the base class. All three clear
 * IsSynced and IsHandled.
 */
using AL_MergeHandling.DAOs;
using Net2Base.DAO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Net2AzureSyncServer.DAOs
{
	public class Net2UserInfoExAzure : Net2UserInfo
	{
		public Net2UserInfoExAzure() : base()
		{
			this.AlarmUser = false;
			this.AntiPassbackUser = false;
			this.IsSynced = false;
			this.IsHandled = false;
		}

		public Net2UserInfoExAzure(DefaultUserFlags flags) : base()
		{
			this.AlarmUser = flags.IsAlarmUser;
			this.AntiPassbackUser = flags.IsAntiPassbackUser;
			this.IsSynced = false;
			this.IsHandled = false;
		}

		public Net2UserInfoExAzure(int userId) : base(userId)
		{
			this.IsSynced = false;
			this.IsHandled = false;
		}

		public string AzureID { get; set; } = null;
		public AccessLevel DeterminedPersonalAccessLevel { get; set; } = null;
		public string PhotoMD5Sum { get; set; }
		public byte[] PhotoByteArray { get; set; }
		public string AzureImageHash { get; set; }
		public string ImageHash { get; set; }
		public string CombinedHash { get; set; }
		public List<PaxtonAccessMeans> LstCardNumbers { get; } = new List<PaxtonAccessMeans>();
		public bool IsAccountEnabled { get; set; }

		public List<string> LstLicencePlates { get; } = new List<string>();

		/// <summary>
		/// An order-dependent combination that starts at 17 and multiplies by 23 per step, so the
		/// same cards in another order give another key; an empty list gives 17. withType also
		/// folds in each CardType.
		/// </summary>
		public int GetCardsHashKey(bool withType)
		{
			int hashKey = 17;
			foreach (var item in LstCardNumbers)
			{
				hashKey = (hashKey * 23) + item.AccessMeansNumber.GetHashCode();
				if (withType)
				{
					hashKey = (hashKey * 23) + item.CardType.GetHashCode();
				}
			}

			return hashKey;
		}

		/// <summary>
		/// Joins numbers with "|", e.g. "12|34"; an empty list gives "".
		/// </summary>
		public string AllCardsAsString()
		{
			string allCards = string.Empty;
			if (LstCardNumbers.Count > 0)
			{
				allCards = LstCardNumbers[0].AccessMeansNumber;
				for (int i = 1; i < LstCardNumbers.Count; i++)
				{
					allCards += "|" + LstCardNumbers[i].AccessMeansNumber;
				}
			}

			return allCards;
		}

		/// <summary>
		/// Plates go in normalized, and other access means go in as a copy, so later changes to the
		/// argument don't reach this user.
		/// </summary>
		public void AddAccessMeans(PaxtonAccessMeans accessMeans)
		{
			if (accessMeans.CardType == CardType.LicensePlate)
			{
				LstLicencePlates.Add(accessMeans.NormalizedAccessMeansNumber);
			}
			else
			{
				LstCardNumbers.Add(new PaxtonAccessMeans(accessMeans));
			}
		}

		/// <summary>
		/// Both flags count as valid until SetBoolFieldValid says otherwise.
		/// </summary>
		private bool m_antiPassbackUserValid = true;
		private bool m_alarmUserValid = true;

		public void SetBoolFieldValid(string net2Field, bool valid)
		{
			if ("AlarmUser".Equals(net2Field))
			{
				m_alarmUserValid = valid;
			}
			else if ("AntiPassbackUser".Equals(net2Field))
			{
				m_antiPassbackUserValid = valid;
			}
		}

		/// <summary>
		/// "Active" is always valid, and any field other than the three named ones is reported
		/// invalid.
		/// </summary>
		public bool IsValidBoolValue(string net2Field)
		{
			if ("AlarmUser".Equals(net2Field))
			{
				return m_alarmUserValid;
			}
			else if ("AntiPassbackUser".Equals(net2Field))
			{
				return m_antiPassbackUserValid;
			}
			else if ("Active".Equals(net2Field))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Full name from the base class, with the AzureID appended only when it is not blank.
		/// </summary>
		public string FullUserString
		{
			get
			{
				var ret = this.GetFullName(true);
				if (!string.IsNullOrWhiteSpace(this.AzureID))
				{
					ret += ", AzureID: " + this.AzureID;
				}

				return ret;
			}
		}

		/// <summary>
		/// Compact key=value dump; a null ExpiryDate prints as "never".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("uid=" + this.UserId.ToString());
			builder.Append(",fn=").Append(this.FirstName);
			builder.Append(",mn=").Append(this.MiddleName);
			builder.Append(",sn=").Append(this.Surname);
			builder.Append(",al=").Append(this.AccessLevelName);
			builder.Append(",alId=").Append(this.AccessLevelId);
			builder.Append(",dep=").Append(this.DepartmentName);
			builder.Append(",depId").Append(this.DepartmentId);
			builder.Append(",pin=").Append(this.PinCode);
			builder.Append(",azure-id=").Append(this.AzureID);
			builder.Append(",cds=").Append(this.AllCardsAsString());
			builder.Append(",lps=").Append(string.Join("|", this.LstLicencePlates));
			builder.Append(",exp date=").Append(this.ExpiryDate != null ? this.ExpiryDate.ToString() : "never");

			return builder.ToString();
		}
	}
}
