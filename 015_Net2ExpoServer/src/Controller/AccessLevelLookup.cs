using System;
using System.Data;
using B;
using ControlText;
using Net2Base.Net2;

namespace App.Settings.Controls
{
    /// <summary>
    /// Supplies access levels and card types as lists of NameID items.
    /// </summary>
    public class AccessLevelLookup : AcuClient.AcuManager
    {
        /// <summary>
        /// Get all access levels. Pack them into a list of NameID items, sorted by name.
        /// </summary>
        public System.Collections.Generic.List<NameIdItem> GetSortedAccessLevels() {
			System.Collections.Generic.List<NameIdItem> returner = new System.Collections.Generic.List<NameIdItem>();
			foreach (System.Collections.Generic.KeyValuePair<int, string> kvp in GetAccessLevels().AccessLevelsDictionary()) {
				returner.Add(new NameIdItem { Id = kvp.Key, Name = kvp.Value });
			}
			// Dictionary order is not defined, so the list is sorted here. CompareTo is
			// culture-sensitive, and a null name would throw.
			returner.Sort((a,b) => a.Name.CompareTo(b.Name));
			return returner;
		}

		/// <summary>
		/// Lists the card types, leaving out licence plates. An empty card-type table throws rather
		/// than returning an empty list.
		/// </summary>
		public  System.Collections.Generic.List<NameIdItem> LoadCardTypes() {
			System.Collections.Generic.List<NameIdItem> returner = new System.Collections.Generic.List<NameIdItem>();
			DataSet predefinedCardTypes = GetCardTypeTable();
			if (!AcuClient.RowValueReader.HasRows(predefinedCardTypes, false)) {
				throw new Exception(StringTable.GetString0());
			}
			foreach (DataRow drCardType in predefinedCardTypes.Tables[0].Rows) {
				// .Value throws if the first column is null, so every card-type row must carry an
				// id.
				int cardType = AcuClient.RowValueReader.GetNullableInt(drCardType, 0).Value;
				if (cardType != (int)Net2Base.DAO.CardType.LicensePlate) {
					NameIdItem nii = new NameIdItem { Id = cardType, Name = AcuClient.RowValueReader.GetString(drCardType, 1) };
					returner.Add(nii);
				}
			}
			return returner;
		}

    }
}
