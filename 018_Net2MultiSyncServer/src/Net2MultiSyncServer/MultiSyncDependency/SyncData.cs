/*
 * Reads access levels from the Net2 connection and reshapes them into lookups for sync.
 * LoadAccessLevels turns the access-level data set into Department values, lowercasing names
 * unless asked to keep case; each lookup method calls it afresh, so every call queries the
 * connection again. The per-user methods read a user's access levels or advanced areas directly
 * from the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Strings;
using A;
using Net2Connection = AcuClient.AcuManager;
using AcuClient;
using Net2Base.Net2Proxy;

namespace Net2Sync {
internal class AccessLevelLoader {
  private Net2Connection connection;
  public AccessLevelLoader(Net2Connection net2Connection) {
    connection = net2Connection;
  }

  internal Dictionary<int, string> GetAccessLevelNamesById() {
    Dictionary<int, string> result = new Dictionary<int, string>();
    foreach (Department current in this.LoadAccessLevels(false)) {
      // When two rows share an id, the first one enumerated wins; names here are lowercased.
      if (!result.ContainsKey(current.A())) {
        result.Add(current.A(), current.a());
      }
    }
    return result;
  }

  internal Dictionary<string, int> GetAccessLevelIdsByName() {
    Dictionary<string, int> result = new Dictionary<string, int>();
    foreach (Department current in this.LoadAccessLevels(false)) {
      // Keys are lowercased names, so lookups must use lowercase text; a repeated name keeps the
      // first id enumerated.
      if (!result.ContainsKey(current.a())) {
        result.Add(current.a(), current.A());
      }
    }
    return result;
  }

  internal List<string> GetDistinctAccessLevelNames() {
    List<string> list = new List<string>();
    List<string> list2 = new List<string>();
    // Case is kept here so the returned names show their stored spelling.
    foreach (Department current in this.LoadAccessLevels(true)) {
      string item = current.a().ToLower();
      // Duplicates are detected case-insensitively through the lowercase list, while the
      // first-seen spelling is returned, e.g. "Admin" then "ADMIN" yields only "Admin".
      if (!list2.Contains(item)) {
        list.Add(current.a());
        list2.Add(item);
      }
    }
    return list;
  }

  internal string[] GetAccessLevelNames(int userId) {
    Dictionary<int, string> dictionary = connection.GetUserAccessLevels(userId).AccessLevelsDictionary();
    List<string> list = new List<string>();
    foreach (string current in dictionary.Values) {
      list.Add(current.ToLower());
    }
    // Names are lowercased before Distinct, so entries differing only in case collapse into one.
    return list.Distinct<string>().ToArray<string>();
  }

  private HashSet<Department> LoadAccessLevels(bool keepCase = false) {
    DataSet dataSet = connection.GetAccessLevelsData();
    if (!RowValueReader.HasRows(dataSet, true)) {
      throw new a.DataException(StringPool.GetString60());
    }
    HashSet<Department> hashSet = new HashSet<Department>();
    foreach (DataRow dataRow in dataSet.Tables[0].Rows) {
      int? num = RowValueReader.GetNullableInt(dataRow, 0);
      if (!num.HasValue) {
        throw new Exception(StringPool.GetString61());
      }
      string text = RowValueReader.GetString(dataRow, 1);
      hashSet.Add(new Department(num.Value, keepCase ? text : text.ToLower()));
    }
    return hashSet;
  }

  public AccessLevelsSet BuildAccessLevelsSet(int userId) {
    // Only the access level ids are used; the names from the dictionary are dropped.
    int[] ids = connection.GetUserAccessLevels(userId).AccessLevelsDictionary().Select(pair => pair.Key).ToArray();
    AccessLevelsSet accessLevelsSet = new AccessLevelsSet();
    foreach (int id in ids) {
      // Each row stores the id with the same pooled string as its second value.
      accessLevelsSet.AccessLevel.AddAccessLevelRow(id, StringPool.GetString23());
    }
    return accessLevelsSet;
  }

  public IIndividualReaderAreas GetReaderAreas(int userId) {
    return connection.GetUserAdvancedAreas(userId);
  }
}
}
