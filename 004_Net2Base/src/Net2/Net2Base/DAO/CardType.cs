/*
 * Credential kinds numbered 0 to 10, with Unspecified as the default zero value.
 */
namespace Net2Base.DAO
{
  public enum CardType
  {
    Unspecified = 0,
    ProximityCard = 1,
    ProximityISOCard = 2,
    Keyfob = 3,
    HandsfreeToken = 4,
    WatchProx = 5,
    ProximityISONoMagCard = 6,
    LicensePlate = 7,
    HandsfreeKeyCard = 8,
    FingerprintCard = 9,
    TelephoneNumber = 10,
  }
}
