namespace Net2Reporter.DAOs
{
	public enum Period
	{
		Yesterday,
		LastWeek,
		LastMonth,
		MatchingSchedule
	}
}
