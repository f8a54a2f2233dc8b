/*
 * Door status bits whose values are powers of two, so several can be combined with bitwise OR.
 */
namespace Net2Base.DAO
{
  public enum DoorStatusFlags
  {
    NoFlagSet = 0,
    IntruderAlarm = 1,
    PSUIsOK = 2,
    TamperStatusGood = 4,
    DoorContactClosed = 8,
    AlarmTripped = 16,
    DoorRelayEnergized = 32,
  }
}
