namespace a
{
	/// <summary>
	/// An id/text pair shown in a combo box.
	/// </summary>
	public class ComboItem
	{
		private int id;
		private string text;

		public ComboItem()
		{
		}

		public ComboItem(int id, string text)
		{
			this.id = id;
			this.text = text;
		}

		public void A(int value) { id = value; }

		public void A(string value) { text = value; }

		public void SetBoardName(string value) { text = value; }

		/// <summary>The id as text (an IO board's address).</summary>
		public string B() { return id.ToString(); }

		public override string ToString()
		{
			return text;
		}
	}
}
