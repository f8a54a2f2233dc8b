/*
 * Throws unless both flags are true, using one pooled message when absent and another when
 * invalid.
 */
using System;
using Strings;

namespace Net2Sync {
internal class Guard {
  internal static void Require(bool hasValue, bool isValid) {
    if (hasValue) {
      if (!isValid) {
        throw new Exception(StringPool.GetString34());
      }
    } else {
      throw new Exception(StringPool.GetString35());
    }
  }
}
}
