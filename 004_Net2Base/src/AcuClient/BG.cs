using System;

namespace AcuClient
{
	public static class BG
	{
		/// <summary>
		/// Reads a boolean from a setting or field value ("true", "1", "yes", "y", "on"; anything else is false).
		/// </summary>
		public static bool B(object value)
		{
			switch (Convert.ToString(value).Trim().ToLowerInvariant())
			{
				case "true":
				case "1":
				case "yes":
				case "y":
				case "on":
					return true;
				default:
					return false;
			}
		}
	}
}
