namespace B
{
	// Created at start by ServiceLogic, which keeps no state in it
	public class StateStore
	{
	}
}
