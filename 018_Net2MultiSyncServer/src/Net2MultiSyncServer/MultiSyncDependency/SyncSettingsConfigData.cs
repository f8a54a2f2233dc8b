using Strings;
using Net2Connection = AcuClient.AcuManager;

namespace Net2Sync {
internal class CachedSettings {
  private Net2Connection connection;
  private int count;
  private bool? isEnabled;
  private bool? flagOne;
  private bool? flagTwo;
  private bool? flagThree;
  public CachedSettings(Net2Connection net2Connection) {
    this.count = -1;
    connection = net2Connection;
  }

  internal bool IsEnabled() {
    if (!isEnabled.HasValue) {
      isEnabled = new bool?(connection.AdvancedPermissionsEnabled());
    }
    return isEnabled.Value;
  }

  internal int GetCount() {
    if (this.count < 0) {
      this.count = connection.GetCardFormat();
    }
    return this.count;
  }

  internal bool IsFlagOneSet() {
    if (!flagOne.HasValue) {
      byte[] array = connection.GetApplicationSetting(StringPool.GetString69(), StringPool.GetString70(), StringPool.GetString71());
      if (array == null) {
        flagOne = new bool?(false);
      } else {
        flagOne = new bool?(array[0] != 0);
      }
    }
    return flagOne.Value;
  }

  internal bool IsFlagTwoSet() {
    if (!flagTwo.HasValue) {
      byte[] array = connection.GetApplicationSetting(StringPool.GetString69(), StringPool.GetString72(), StringPool.GetString71());
      if (array == null) {
        flagTwo = new bool?(false);
      } else {
        flagTwo = new bool?(array[0] != 0);
      }
    }
    return flagTwo.Value;
  }

  internal bool IsFlagThreeSet() {
    if (!flagThree.HasValue) {
      byte[] array = connection.GetApplicationSetting(StringPool.GetString69(), StringPool.GetString73(), StringPool.GetString71());
      if (array == null) {
        flagThree = new bool?(false);
      } else {
        flagThree = new bool?(array[0] != 0);
      }
    }
    return flagThree.Value;
  }
}
}
