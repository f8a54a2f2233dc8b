/*
 * Eight channel states, numbered 0 to 7 from Idle through Done.
 */
namespace CertificateTools
{
	public enum ChannelStatus
	{
		Idle = 0,
		Busy = 1,
		Paused = 2,
		Stopped = 3,
		Waiting = 4,
		Ready = 5,
		Failed = 6,
		Done = 7
	}
}
