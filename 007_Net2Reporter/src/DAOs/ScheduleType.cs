namespace Net2Reporter.DAOs
{
	public enum ScheduleType
	{
		Daily,
		Weekly,
		Monthly
	}
}
