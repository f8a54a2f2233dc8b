/*
 * Holds one tenant's mapping from directory attribute names to destination field names, plus the
 * card-format settings that AzureNet2User reads. Six special attributes (card, licence plate, PIN,
 * department, valid-from and valid-to) are each stored as a two-element array, made by splitting
 * an "attribute.extension" string at its dot. Every other mapping goes through
 * AddAttributeAndNet2Field, where the first mapping for a name wins. GetAllAttributeNames merges
 * both sources into de-duplicated top-level names to request, plus a few fixed ones.
 */
using AzureADXS.Logic;
using AccessService;
using log4net;
using System;
using System.Collections.Generic;

namespace Net2AzureSyncServer.DAOs
{
	public class AzureTenantNet2UserAttributes
	{
		/// <summary>
		/// Each entry is {attribute name, destination field}, and the name may carry a
		/// ".extension".
		/// </summary>
		List<string[]> m_allAttributeNet2FieldNames = new List<string[]>();

		/// <summary>
		/// Defines the name of the Card attribute known by Azure and Net2 field name.
		/// First item is AzureAttr name and second is the Net2Field name
		/// </summary>
		private string[] m_cardAttributePropertyName = { "", "" };
		/// <summary>
		/// Defines the name of the Licence Plate attribute known by Azure and Net2 field name.
		/// First item is AzureAttr name and second is the Net2Field name
		/// </summary>
		private string[] m_licencePlateAttributePropertyName = { "", "" };
		/// <summary>
		/// Defines the name of the PIN attribute known by Azure and Net2 field name.
		/// First item is AzureAttr name and second is the Net2Field name
		/// </summary>
		private string[] m_pinAttributePropertyName = { "", "" };
		/// <summary>
		/// Defines the name of the Department attribute known by Azure and Net2 field name.
		/// First item is AzureAttr name and second is the Net2Field name
		/// </summary>
		private string[] m_departmentAttributePropertyName = { "", "" };
		/// <summary>
		/// Defines the name of the ValidFromDate attribute known by Azure and Net2 field name.
		/// First item is AzureAttr name and second is the Net2Field name
		/// </summary>
		private string[] m_validFromDateAttributePropName = { "", "" };
		/// <summary>
		/// Defines the name of the ValidToDate attribute known by Azure and Net2 field name.
		/// First item is AzureAttr name and second is the Net2Field name
		/// </summary>
		private string[] m_validToDateAttributePropName = { "", "" };

		public List<int> IgnoredPaxtonCardTypes { get; set; } = new List<int>();

		public AzureTenantNet2UserAttributes(CatalogEntry tenantInfo, int tenantIdx, AzureXS azureXS)
		{
			TenantInfo = tenantInfo;
			TenantIndex = tenantIdx;
			AzureXS = azureXS;
		}

		public CatalogEntry TenantInfo { get; }

		public int TenantIndex { get; }
		public AzureXS AzureXS { get; }
		/// <summary>
		/// Returns the backing list itself, not a copy, so changes made through it alter this
		/// mapping.
		/// </summary>
		public IList<string[]> AllAttributeNet2Fields { get { return m_allAttributeNet2FieldNames; } }
		public IList<string> AllAttributeNames { get { return GetAllAttributeNames(); } }

		/// <summary>
		/// The setter splits at the dot: "ext.card" stores {"ext", "card"}, and the getter returns
		/// "ext". Null or blank clears both parts and makes CardAttrIsSet false, and a name with
		/// two dots throws. The five properties below work the same way.
		/// </summary>
		public string CardAttributeName {
			get { return m_cardAttributePropertyName[0]; }
			set { SetCardAttribute(value); }
		}

		public string LicencePlateAttributeName
		{
			get { return m_licencePlateAttributePropertyName[0]; }
			set { SetLicencePlateAttribute(value); }
		}

		public string PinAttributeName
		{
			get { return m_pinAttributePropertyName[0]; }
			set { SetPinAttribute(value); }
		}

		public string DepartmentAttributeName
		{
			get { return m_departmentAttributePropertyName[0]; }
			set { SetDepartmentAttribute(value); }
		}

		public string ValidFromDateAttributeName
		{
			get { return m_validFromDateAttributePropName[0]; }
			set { SetValidFromAttribute(value); }
		}

		public string ValidToDateAttributeName
		{
			get { return m_validToDateAttributePropName[0]; }
			set { SetValidToAttribute(value); }
		}

		/// <summary>
		/// Part after the dot of each special attribute, or "" when there was none.
		/// </summary>
		public string CardAttrPropertyName { get { return m_cardAttributePropertyName[1]; } }
		public string LicencePlateAttrPropertyName { get { return m_licencePlateAttributePropertyName[1]; } }
		public string PinAttrPropertyName { get { return m_pinAttributePropertyName[1]; } }
		public string DepartmentAttrPropertyName { get { return m_departmentAttributePropertyName[1]; } }
		public string ValidFromDateAttrPropertyName { get { return m_validFromDateAttributePropName[1]; } }
		public string ValidToDateAttrPropertyName { get { return m_validToDateAttributePropName[1]; } }

		/// <summary>
		/// Rejoins the two parts: {"ext", "card"} gives "ext.card", {"ext", ""} gives "ext", and an
		/// unset attribute gives "".
		/// </summary>
		public string FullCardMappingName { get { return AttrPropJoin(m_cardAttributePropertyName); } }
		public string FullLicencePlateMappingName { get { return AttrPropJoin(m_licencePlateAttributePropertyName); } }
		public string FullPinMappingName { get { return AttrPropJoin(m_pinAttributePropertyName); } }
		public string FullDepartmentMappingName { get { return AttrPropJoin(m_departmentAttributePropertyName); } }
		public string FullValidFromDateMappingName { get { return AttrPropJoin(m_validFromDateAttributePropName); } }
		public string FullValidToDateMappingName { get { return AttrPropJoin(m_validToDateAttributePropName); } }

		/// <summary>
		/// An attribute counts as set when the part before the dot is not blank.
		/// </summary>
		public bool CardAttrIsSet { get { return !string.IsNullOrWhiteSpace(m_cardAttributePropertyName[0]); } }
		public bool LPAttrIsSet { get { return !string.IsNullOrWhiteSpace(m_licencePlateAttributePropertyName[0]); } }
		public bool PinAttrIsSet { get { return !string.IsNullOrWhiteSpace(m_pinAttributePropertyName[0]); } }
		public bool DepartmentAttrIsSet { get { return !string.IsNullOrWhiteSpace(m_departmentAttributePropertyName[0]); } }
		public bool ValidFromAttributeAttrIsSet { get { return !string.IsNullOrWhiteSpace(m_validFromDateAttributePropName[0]); } }
		public bool ValidToAttributeAttrIsSet { get { return !string.IsNullOrWhiteSpace(m_validToDateAttributePropName[0]); } }
		/// <summary>
		/// Also switched on by AddAttributeAndNet2Field when a mapping targets the AlarmUser or
		/// AntiPassbackUser field.
		/// </summary>
		public bool AlarmAttributeIsSet { get; set; }
		public bool AntiPassbackAttributeIsSet { get; set; }

		/// <summary>
		/// These three flags choose the conversion in AzureNet2User.MifareToPaxtonAccessMeans.
		/// PaxtonCardType is cast to CardType for cards without a forced type.
		/// </summary>
		public bool UseMifareCards { get; set; }
		public bool UseSwappedBytes { get; set; }
		public bool UseHexFormat { get; set; }
		public int PaxtonCardType { get; set; }

		public string FixedDepartmentName { get; set; }
		public SyncState DepartmentOrigin { get; set; }

		/// <summary>
		/// Names are compared case-sensitively and in full, extension included. A second mapping
		/// for the same name is logged and discarded, so the first destination field stays in
		/// force.
		/// </summary>
		public void AddAttributeAndNet2Field(string AttributeName, string net2Field)
		{
			var exists = m_allAttributeNet2FieldNames.Find(m => m[0].Equals(AttributeName));
			if (exists == null)
			{
				m_allAttributeNet2FieldNames.Add(new string[] { AttributeName, net2Field });

				if (net2Field == "AlarmUser")
				{
					AlarmAttributeIsSet = true;
				}
				else if (net2Field == "AntiPassbackUser")
				{
					AntiPassbackAttributeIsSet = true;
				}
			}
			else
			{
				m_logger.Warn("Attribute name: '" + AttributeName + "' is mapped on Net2 fields: '" + net2Field +
					"' and '" + exists[1] + "'.\nThis mapping will be ignored for Net2 field: '" + net2Field + "'.");
			}
		}

		#region Private methods

		/// <summary>
		/// Takes the part before the dot of every general mapping, adds each set special attribute,
		/// then adds "id", "accountEnabled" and "createdDateTime". With mappings "ext.a", "ext.b"
		/// and "mail" and nothing special set, the result is "ext", "mail", "id", "accountEnabled",
		/// "createdDateTime". The last two are appended without a duplicate check, and a mapped
		/// name with two dots makes this throw.
		/// </summary>
		private List<string> GetAllAttributeNames()
		{
			var tmpLst = new List<string>();
			foreach (var item in AllAttributeNet2Fields)
			{
				var splitAttr = SplitInAttributeAndExtension(item[0]);

				if (!tmpLst.Contains(splitAttr[0]))
				{
					tmpLst.Add(splitAttr[0]);
				}
			}

			if (CardAttrIsSet && !tmpLst.Contains(m_cardAttributePropertyName[0]))
			{
				tmpLst.Add(m_cardAttributePropertyName[0]);
			}

			if (PinAttrIsSet && !tmpLst.Contains(m_pinAttributePropertyName[0]))
			{
				tmpLst.Add(m_pinAttributePropertyName[0]);
			}

			if (LPAttrIsSet && !tmpLst.Contains(m_licencePlateAttributePropertyName[0]))
			{
				tmpLst.Add(m_licencePlateAttributePropertyName[0]);
			}

			if (DepartmentAttrIsSet && !tmpLst.Contains(m_departmentAttributePropertyName[0]))
			{
				tmpLst.Add(m_departmentAttributePropertyName[0]);
			}

			if (ValidFromAttributeAttrIsSet && !tmpLst.Contains(m_validFromDateAttributePropName[0]))
			{
				tmpLst.Add(m_validFromDateAttributePropName[0]);
			}

			if (ValidToAttributeAttrIsSet && !tmpLst.Contains(m_validToDateAttributePropName[0]))
			{
				tmpLst.Add(m_validToDateAttributePropName[0]);
			}

			if (!tmpLst.Contains("id"))
			{
				tmpLst.Add("id");
			}

			tmpLst.Add("accountEnabled");
			tmpLst.Add("createdDateTime");

			return tmpLst;
		}

		/// <summary>
		/// Always returns two elements: "a" gives {"a", ""}, "a.b" gives {"a", "b"}, blank gives
		/// {"", ""}, and "a.b.c" throws.
		/// </summary>
		private static string[] SplitInAttributeAndExtension(string value)
		{
			if (string.IsNullOrWhiteSpace(value))
			{
				return (new string[] { "", "" });
			}

			var splittedAttr = value.Split(new char[] { '.' });
			if (splittedAttr.Length == 1)
			{
				return (new string[] { splittedAttr[0], "" });
			}
			else if (splittedAttr.Length == 2)
			{
				return (splittedAttr);
			}
			else
			{
				throw new Exception(string.Format("Can't parse attribute: '{0}', it has too many dots", value));
			}
		}

		private void SetCardAttribute(string value)
		{
			m_cardAttributePropertyName = SplitInAttributeAndExtension(value);
		}

		private void SetLicencePlateAttribute(string value)
		{
			m_licencePlateAttributePropertyName = SplitInAttributeAndExtension(value);
		}

		private void SetPinAttribute(string value)
		{
			m_pinAttributePropertyName = SplitInAttributeAndExtension(value);
		}

		private void SetDepartmentAttribute(string value)
		{
			m_departmentAttributePropertyName = SplitInAttributeAndExtension(value);
		}

		private void SetValidFromAttribute(string value)
		{
			m_validFromDateAttributePropName = SplitInAttributeAndExtension(value);
		}

		private void SetValidToAttribute(string value)
		{
			m_validToDateAttributePropName = SplitInAttributeAndExtension(value);
		}

		private string AttrPropJoin(string[] value)
		{
			string returnValue = "";
			if ((value != null) && (value.Length > 0) && !string.IsNullOrWhiteSpace(value[0]))
			{
				returnValue = value[0];
				if ((value.Length > 1) && !string.IsNullOrWhiteSpace(value[1]))
				{
					returnValue = returnValue + "." + value[1];
				}
			}

			return returnValue;
		}

		#endregion

		private static readonly ILog m_logger = LogManager.GetLogger("ATNUP");
	}
}
