/*
 * Maps each of the four Stage values to display text from the string pool; any other value,
 * including an undefined cast, gets a separate fallback string.
 */
using Strings;

namespace Net2Sync {
public static class SyncActionExtensions {
  public static string ToDisplayText(this Stage stage) {
    switch (stage) {
      case Stage.First:
        return StringPool.GetString36();
      case Stage.Second:
        return StringPool.GetString37();
      case Stage.Third:
        return StringPool.GetString38();
      case Stage.Fourth:
        return StringPool.GetString39();
      default:
        return StringPool.GetString40();
    }
  }
}
}
