/*
 * Holds a text key paired with a display value. ToString shows only the value, while MatchesKey
 * compares items by key.
 */
using System;

namespace App.Admin
{
	/// <summary>
	/// Par de clave y valor de texto.
	/// </summary>
	public class TextItem
	{
		private string key;
		public string Key {
			get { return this.key; }
			set { this.key = value; }
		}

		private string value;
		public string Value {
			get { return this.value; }
			set { this.value = value; }
		}

		public TextItem() {}
		public TextItem(string key, string value) {
			this.Key = key;
			this.Value = value;
		}
		public TextItem(TextItem other) {
			this.Key = other.Key;
			this.Value = other.Value;
		}

		public override string ToString() {
			return this.Value;
		}
		/// <summary>
		/// Two null keys never match. A null other throws.
		/// </summary>
		public bool MatchesKey(TextItem other)
		{
			return this.Key != null && other.Key != null && this.Key.Equals(other.Key);
		}
	}
}
