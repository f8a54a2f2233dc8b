/*
 * Fills a pooled SQL format string with a row count and last event id, then runs it through the
 * connection's QueryDb call typed by QueryGetNewEvents.
 */
using System.Data;
using Net2MultiSyncServer.DAO;
using Net2MultiSyncServer.Configuration;
using Net2Connection = AcuClient.AcuManager;
using Strings;

namespace Net2Sync {
public class EventQueryService {
  private ServerSettings settings;
  private Net2Connection connection;
  public EventQueryService(ServerSettings serverSettings, Net2Connection net2Connection) {
    settings = serverSettings;
    connection = net2Connection;
  }

  public DataSet QueryNewEvents(int count, int lastEventId) {
    // The count fills placeholder {0} and lastEventId fills {1}.
    string sql = string.Format(StringPool.GetString41(), count, lastEventId);
    return connection.QueryDb<QueryGetNewEvents>(sql);
  }
}
}
