namespace App.Admin
{
	/// <summary>
	/// Par de valores enteros de inicio y fin.
	/// </summary>
	public class IntRange
	{
		/// <summary>
		/// Nothing keeps Start at or below End; callers must order the pair themselves.
		/// </summary>
		private int start;

		private int end;

		public int Start
		{
			get { return this.start; }
			set { this.start = value; }
		}

		public int End
		{
			get { return this.end; }
			set { this.end = value; }
		}
	}
}
