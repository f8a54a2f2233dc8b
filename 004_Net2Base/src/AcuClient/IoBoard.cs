using System.Collections.Generic;

namespace AcuClient
{
	/// <summary>
	/// A Net2 IO board with the states of its inputs and outputs (relays).
	/// </summary>
	public class IoBoard
	{
		public class IoPoint
		{
			public int Index;
			public string Description;
			public bool State;
			public int RawState;
		}

		private int id;
		private string name;
		private string macAddress;
		private readonly List<IoPoint> inputs = new List<IoPoint>();
		private readonly List<IoPoint> outputs = new List<IoPoint>();

		public int A() { return id; }
		public void A(int value) { id = value; }

		public string B() { return name; }
		public void a(string value) { name = value; }

		public string a() { return macAddress; }
		public void A(string value) { macAddress = value; }

		public void A(int index, string description, bool state, int rawState)
		{
			inputs.Add(new IoPoint { Index = index, Description = description, State = state, RawState = rawState });
		}

		public void a(int index, string description, bool state, int rawState)
		{
			outputs.Add(new IoPoint { Index = index, Description = description, State = state, RawState = rawState });
		}

		/// <summary>Number of relays (outputs).</summary>
		public int C() { return outputs.Count; }

		/// <summary>State of the relay at the given position.</summary>
		public bool e(int relay) { return outputs[relay].State; }
	}
}
