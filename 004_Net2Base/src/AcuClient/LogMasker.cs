namespace AcuClient
{
	public static class LogMasker
	{
		/// <summary>
		/// Masks a secret for the log: one '*' per character when keepLength is set, else a fixed mask.
		/// </summary>
		public static string A(string secret, bool keepLength)
		{
			if (string.IsNullOrEmpty(secret))
			{
				return string.Empty;
			}
			return keepLength ? new string('*', secret.Length) : "********";
		}
	}
}
