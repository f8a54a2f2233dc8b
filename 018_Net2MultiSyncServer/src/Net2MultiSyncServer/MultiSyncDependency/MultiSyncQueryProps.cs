/*
 * Computes scheduling instants from ServerSettings relative to the local clock at the moment of
 * each call: the next blacklist reset, the next interval sync, and whether a given reset time has
 * passed while reset is enabled.
 */
using System;
using Net2MultiSyncServer.Configuration;

namespace Net2Sync {
public class ResetScheduler {
  private ServerSettings settings;
  public ResetScheduler(ServerSettings serverSettings) {
    settings = serverSettings;
  }

  internal DateTime GetResetTime() {
    DateTime dateTime = DateTime.Now;
    dateTime = dateTime.AddHours(settings.GetBlacklistResetHours());
    // Hours and minutes add up, e.g. 1 and 30 at 10:00 give 11:30.
    return dateTime.AddMinutes(settings.GetBlacklistResetMinutes());
  }

  internal DateTime GetNextSyncTime() {
    return DateTime.Now.AddSeconds(settings.GetSyncIntervalSeconds());
  }

  internal bool IsResetDue(DateTime resetTime) {
    return settings.HasBlacklistReset() && DateTime.Now > resetTime;
  }
}
}
