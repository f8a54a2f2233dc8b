/*
 * Lazily reads and caches a few Net2 system settings for the lifetime of one instance. Each getter
 * queries the connection only on its first call and returns the stored value afterwards, so
 * server-side changes are not seen until a new instance is created. A null bool marks a flag that
 * has not been loaded, and -1 does the same for the PIN length. Three flags come from application
 * settings that share the same first and third lookup keys; a missing setting counts as false, and
 * otherwise the first byte decides.
 */
using Strings;
using Net2Connection = AcuClient.AcuManager;

namespace Net2Sync {
internal class CachedSettings {
  private Net2Connection connection;
  private int pinLength;
  private bool? advancedPermissionsEnabled;
  private bool? duplicatePinsAllowed;
  private bool? extendedUserModeEnabled;
  private bool? lockDownEnabled;
  public CachedSettings(Net2Connection net2Connection) {
    // A negative value means not yet loaded, so a negative card format would be fetched again on
    // every call.
    this.pinLength = -1;
    connection = net2Connection;
  }

  internal bool IsAdvancedPermissionsEnabled() {
    if (!advancedPermissionsEnabled.HasValue) {
      advancedPermissionsEnabled = new bool?(connection.AdvancedPermissionsEnabled());
    }
    return advancedPermissionsEnabled.Value;
  }

  internal int GetPinLength() {
    if (this.pinLength < 0) {
      this.pinLength = connection.GetCardFormat();
    }
    return this.pinLength;
  }

  internal bool AllowsDuplicatePins() {
    if (!duplicatePinsAllowed.HasValue) {
      byte[] array = connection.GetApplicationSetting(StringPool.GetString69(), StringPool.GetString70(), StringPool.GetString71());
      if (array == null) {
        duplicatePinsAllowed = new bool?(false);
      } else {
        // Any non-zero first byte means enabled, e.g. 1 or 255 give true, 0 gives false.
        duplicatePinsAllowed = new bool?(array[0] != 0);
      }
    }
    return duplicatePinsAllowed.Value;
  }

  internal bool IsExtendedUserModeEnabled() {
    if (!extendedUserModeEnabled.HasValue) {
      byte[] array = connection.GetApplicationSetting(StringPool.GetString69(), StringPool.GetString72(), StringPool.GetString71());
      if (array == null) {
        extendedUserModeEnabled = new bool?(false);
      } else {
        extendedUserModeEnabled = new bool?(array[0] != 0);
      }
    }
    return extendedUserModeEnabled.Value;
  }

  internal bool IsLockDownEnabled() {
    if (!lockDownEnabled.HasValue) {
      byte[] array = connection.GetApplicationSetting(StringPool.GetString69(), StringPool.GetString73(), StringPool.GetString71());
      if (array == null) {
        lockDownEnabled = new bool?(false);
      } else {
        lockDownEnabled = new bool?(array[0] != 0);
      }
    }
    return lockDownEnabled.Value;
  }
}
}
