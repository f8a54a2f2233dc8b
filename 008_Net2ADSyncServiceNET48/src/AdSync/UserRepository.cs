/*
 * Reads and writes access-control users, cards, departments, access levels and time zones through
 * one database client, for a sync process. Read methods build query text from cached strings, run
 * it with QueryDb and map the returned rows into lists or dictionaries. Most of them throw
 * SyncException when the data set or its first table is missing. Most write methods call a client
 * operation that returns bool and turn false into SyncException carrying the client's
 * BuildErrorMessage text. LoadUsersByKey is the central merge step: it loads every user under a
 * logical key, sets sync flags from a stored hash, and purges losing duplicates through
 * ValidateDeviceId.
 */
using System;
using System.Collections.Generic;
using log4net;
using System.Data;
using A;
using StringTables;
using AL_MergeHandling.DAOs;
using System.Drawing;
using Net2ADSyncServer.DAO;
using a;
using System.IO;
using B;
using Net2Base.DAO;
using System.Globalization;
using System.Reflection;
using DatabaseClient = AcuClient.AcuManager;
using RowValues = AcuClient.RowValueReader;
using ZallerenCard = Net2Base.DAO.PaxtonCard;
using SyncException = App.Callbacks.SyncException;

namespace AdSync
{
  public class UserRepository
  {
    private static readonly ILog log = LogManager.GetLogger(StringCache.Bo());

    /// <summary>
    /// Shared query fragment appended by CountUsers, LoadAccessLevelIds and LoadAccessLevelNames,
    /// so all three read the same source.
    /// </summary>
    private static readonly string userTableClause = StringCache.BP();

    private DatabaseClient database;

    private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

    /// <summary>
    /// Feeds NextPlaceholderKey. It starts at 0 and is never reset, so placeholder keys stay
    /// distinct across repeated LoadUsersByKey calls on the same instance.
    /// </summary>
    private int generatedKeyCounter;

    /// <summary>
    /// The client is stored without a null check, so a null client fails at the first call on any
    /// method.
    /// </summary>
    public UserRepository(DatabaseClient client)
    {
      this.database = client;
    }

    /// <summary>
    /// Returns the client's IsDuplicatePinAllowed result unchanged, with no error handling.
    /// </summary>
    public bool IsDatabaseAvailable()
    {
      return this.database.IsDuplicatePinAllowed();
    }

    /// <summary>
    /// Passes the id straight to UserHasTemporaryAccess and returns its result.
    /// </summary>
    public bool IsDeviceValid(int deviceId)
    {
      return this.database.UserHasTemporaryAccess(deviceId);
    }

    /// <summary>
    /// Returns normally when RevokeUserTemporaryAccess succeeds. On false, the exception message
    /// includes both the id and the client's server address.
    /// </summary>
    public void RequireDeviceExists(int deviceId)
    {
      if (!this.database.RevokeUserTemporaryAccess(deviceId))
      {
        throw new SyncException(string.Format(StringCache.c(), deviceId, this.database.ServerAddress));
      }
    }

    /// <summary>
    /// The list is cleared after the query runs. A query that returns no usable table therefore
    /// leaves the list empty before ForEachRow throws.
    /// </summary>
    public void LoadQueuedMessages(List<DeviceMessage> messages)
    {
      string command_text = StringCache.D();
      DataSet data_set = this.database.QueryDb<QueryGetQueuedMessagesPerACU>(command_text);
      string[] names = new string[]
          {
                          StringCache.d(),
                          StringCache.E()
          };
      messages.Clear();
      // Both columns go through ToIntOrDefault, so null or unconvertible values become 0 instead
      // of throwing. Returning true makes ForEachRow visit every row.
      this.ForEachRow((object[] values) =>
      {
        messages.Add(new DeviceMessage
        {
          Serial = this.ToIntOrDefault(values[0], 0),
          NumQueuedMessages = this.ToIntOrDefault(values[1], 0)
        });
        return true;
      }, data_set, names, 0);
    }

    /// <summary>
    /// Groups rows into one time zone per id and adds each row as a day slot. Rows for the same id
    /// must arrive consecutively: an id that reappears after a different id makes result.Add throw,
    /// and the catch then returns null. Any failure, query errors included, is logged and yields
    /// null rather than an exception, so callers must check for null.
    /// </summary>
    public Dictionary<int, Net2TimeZone> LoadTimeZones(string filter)
    {
      Dictionary<int, Net2TimeZone> result = new Dictionary<int, Net2TimeZone>();
      try
      {
        string some_sql_formated = string.Format(StringCache.e(), filter);
        DataSet data_set = this.database.QueryDb<QueryGetNet2ADTimeZones>(some_sql_formated);
        string[] names = new[]
          {
            StringCache.F(),
            StringCache.f(),
            StringCache.G(),
            StringCache.g(),
            StringCache.H()
          };
        // -1 means no zone has been seen yet. ToInt returns -999 for a null id, so such rows still
        // start a zone, under id -999.
        int prevTimeZoneId = -1;
        Net2TimeZone cachedTimeZone = null;
        this.ForEachRow(input =>
          {
            string timeZoneName = this.ToStringOrNull(input[1]);
            int timeZoneId = this.ToInt(input[0]);
            if (timeZoneId != prevTimeZoneId)
            {
              // Example: rows with ids 5, 5, 7 create two zones. Zone 5 gets two slots and zone 7
              // gets one.
              cachedTimeZone = new Net2TimeZone(timeZoneId, timeZoneName);
              result.Add(timeZoneId, cachedTimeZone);
              prevTimeZoneId = timeZoneId;
            }

            // No default is passed, so a null start column becomes DateTime.MinValue. A string
            // column is parsed with the cached exact format.
            DateTime timezoneStartTime = this.ToDateTime(input[2], null);
            // One second is added to the stored end, so an end of 17:59:59 is kept as 18:00:00.
            DateTime timezoneEndTime = this.ToDateTime(input[3], null).AddSeconds(1.0);
            int timezoneDay = this.ToInt(input[4]);

            cachedTimeZone.AddTimeSlotData(timezoneDay, timezoneStartTime, timezoneEndTime);
            return true;
          }, data_set, names, 0);
      }
      catch (Exception ex)
      {
        UserRepository.log.WarnFormat(StringCache.h(), ex.Message);
        result = null;
      }
      return result;
    }

    /// <summary>
    /// Builds one reader-area entry per member of the access level, taking the area id and the
    /// member's time-zone id and leaving the name null. A null level, member list or member time
    /// zone throws NullReferenceException.
    /// </summary>
    private List<ReaderAreaView> BuildReaderAreas(AccessLevel accessLevel)
    {
      List<ReaderAreaView> list = new List<ReaderAreaView>();
      foreach (AccessLevelMember current in accessLevel.AccessLevelMembers)
      {
        ReaderAreaView readerAreaView = new ReaderAreaView
        {
          AreaId = current.AreaId,
          ReaderAreaName = null,
          TimezoneId = current.Timezone.TimeZoneId
        };
        list.Add(readerAreaView);
      }
      return list;
    }

    /// <summary>
    /// Adds a user with reader areas from the personal access level. A photo that cannot be decoded
    /// is logged and the user is still added without it. The client's add result is not checked,
    /// and UserId is then taken from LastCreatedUserId.
    /// </summary>
    public void UploadUser(Net2UserInfoEx user, bool includePhoto)
    {
      List<ReaderAreaView> list = this.BuildReaderAreas(user.DeterminedPersonalAccessLevel);
      if (includePhoto && user.PhotoByteArray != null)
      {
        using (MemoryStream memoryStream = new MemoryStream(user.PhotoByteArray))
        {
          Image photo = null;
          try
          {
            photo = Image.FromStream(memoryStream);
          }
          catch (Exception)
          {
            UserRepository.log.ErrorFormat(StringCache.I(), user.FullUserString);
            photo = null;
          }
          // The call stays inside the using block because an Image from Image.FromStream needs its
          // stream open while the image is used.
          this.database.AddUser(user, list, photo);
        }
      }
      else
      {
        this.database.AddUser(user, list, null);
      }
      user.UserId = this.database.LastCreatedUserId();
    }

    /// <summary>
    /// The card type enum is cast to int for the client. A false result throws with card number,
    /// type, user id and client error text.
    /// </summary>
    public void AddCard(int userId, ZallerenCard card)
    {
      if (!this.database.AddCard(card.CardNumber, (int)card.CardType, userId))
      {
        throw new SyncException(string.Format(StringCache.i(), card.CardNumber, card.CardType, userId, this.database.BuildErrorMessage()));
      }
    }

    /// <summary>
    /// Creates a user record from individual fields and the custom-field array. ActivationDate and
    /// ExpiryDate must both have values, because .Value throws InvalidOperationException on null.
    /// Unlike UploadUser, a photo that fails to decode is ignored silently and the record is
    /// created without it.
    /// </summary>
    public void CreateUser(Net2UserInfoEx user, bool includePhoto)
    {
      string[] array = this.GetCustomFields(user);
      bool flag;
      if (includePhoto && user.PhotoByteArray != null)
      {
        using (MemoryStream memoryStream = new MemoryStream(user.PhotoByteArray))
        {
          Image photo = null;
          try
          {
            photo = Image.FromStream(memoryStream);
          }
          catch (Exception)
          {
          }
          // The photo overload takes an extra null argument after the PIN. It is called inside the
          // using block so the stream outlives the client's use of the image.
          flag = this.database.AddUserRecord(user.AccessLevelId, user.DepartmentId, user.AntiPassbackUser, user.AlarmUser, user.FirstName, user.MiddleName, user.Surname, user.Telephone, user.Extension, user.PinCode, null, user.ActivationDate.Value, user.Active, user.Fax, user.ExpiryDate.Value, array, photo);
        }
      }
      else
      {
        flag = this.database.AddUserRecord(user.AccessLevelId, user.DepartmentId, user.AntiPassbackUser, user.AlarmUser, user.FirstName, user.MiddleName, user.Surname, user.Telephone, user.Extension, user.PinCode, user.ActivationDate.Value, user.Active, user.Fax, user.ExpiryDate.Value, array);
      }
      if (!flag)
      {
        throw new SyncException(string.Format(StringCache.J(), user, this.database.BuildErrorMessage()));
      }
      // Reached only after a successful add, so UserId is never overwritten after a failed create.
      user.UserId = this.database.LastCreatedUserId();
    }

    /// <summary>
    /// Updates an existing user through the client's UpdateUser, using reader areas from the
    /// personal access level. An error text containing the cached marker string becomes
    /// FatalSyncException; any other failure becomes SyncException.
    /// </summary>
    public void AddUser(Net2UserInfoEx user, bool includePhoto)
    {
      string[] otherFields = this.GetCustomFields(user);
      bool success = false;
      List<ReaderAreaView> accessRights = this.BuildReaderAreas(user.DeterminedPersonalAccessLevel);
      if (includePhoto)
      {
        Image newImage = null;
        MemoryStream memoryStream = null;
        try
        {
          // True only when no photo bytes exist. Bytes that fail to decode leave newImage null
          // while this flag stays false.
          bool isPhotoSame = user.PhotoByteArray == null;
          if (!isPhotoSame)
          {
            memoryStream = new MemoryStream(user.PhotoByteArray);
            try
            {
              newImage = Image.FromStream(memoryStream);
            }
            catch (Exception ex)
            {
              UserRepository.log.WarnFormat(StringCache.j(), user, ex.Message);
            }
          }
          // The update runs inside try so that finally disposes the stream only after the client
          // has finished with the image.
          success = this.database.UpdateUser(user, newImage, accessRights, isPhotoSame, false);
        }
        finally
        {
          if (memoryStream != null)
          {
            memoryStream.Dispose();
          }
        }
      }
      else
      {
        success = this.database.UpdateUser(user, accessRights, false);
      }
      if (!success)
      {
        // The client's error text is read again here to decide between the fatal and the ordinary
        // exception.
        if (this.database.BuildErrorMessage().Contains(StringCache.K()))
        {
          throw new FatalSyncException(StringCache.k() + user + StringCache.L() + this.database.BuildErrorMessage() + StringCache.l());
        }
        throw new SyncException(StringCache.k() + user + StringCache.L() + this.database.BuildErrorMessage() + StringCache.l());
      }
    }

    /// <summary>
    /// Updates an existing record field by field, including the custom-field array. A null
    /// ActivationDate is replaced by the client's first date, but ExpiryDate must have a value.
    /// Decode failures, flag handling and the fatal/ordinary exception split follow AddUser.
    /// </summary>
    public void UpdateUser(Net2UserInfoEx user, bool includePhoto)
    {
      string[] otherFields = this.GetCustomFields(user);
      bool isSuccessful = false;
      if (includePhoto)
      {
        Image imageData = null;
        MemoryStream stream = null;
        try
        {
          bool photoCorrupt = user.PhotoByteArray == null;
          if (!photoCorrupt)
          {
            stream = new MemoryStream(user.PhotoByteArray);
            try
            {
              imageData = Image.FromStream(stream);
            }
            catch (Exception ex)
            {
              UserRepository.log.WarnFormat(StringCache.j(), user, ex.Message);
            }
          }
          isSuccessful = this.database.UpdateUserRecord(user.UserId, user.AccessLevelId, user.DepartmentId, user.AntiPassbackUser, user.AlarmUser, user.FirstName, user.MiddleName, user.Surname, user.Telephone, user.Extension, user.PinCode, StringCache.M(), user.ActivationDate ?? DatabaseClient.GetFirstDate, user.Active, user.Fax, user.ExpiryDate.Value, otherFields, imageData, photoCorrupt, false);
        }
        finally
        {
          if (stream != null)
          {
            stream.Dispose();
          }
        }
      }
      else
      {
        isSuccessful = this.database.UpdateUserRecord(user.UserId, user.AccessLevelId, user.DepartmentId, user.AntiPassbackUser, user.AlarmUser, user.FirstName, user.MiddleName, user.Surname, user.Telephone, user.Extension, user.PinCode, user.ActivationDate ?? DatabaseClient.GetFirstDate, user.Active, user.Fax, user.ExpiryDate.Value, otherFields);
      }
      if (!isSuccessful)
      {
        if (this.database.BuildErrorMessage().Contains(StringCache.K()))
        {
          throw new FatalSyncException(StringCache.m() + user + StringCache.L() + this.database.BuildErrorMessage() + StringCache.l());
        }
        throw new SyncException(StringCache.m() + user + StringCache.L() + this.database.BuildErrorMessage() + StringCache.l());
      }
    }

    /// <summary>
    /// Maps column 1 to column 0 for every row, with the three names formatted into the query text.
    /// Rows with an empty column 1 are skipped, and for a duplicate key the first row wins.
    /// </summary>
    public Dictionary<string, string> LoadUserImageHashes(string imageField, string licenceField, string licencePlate)
    {
      Dictionary<string, string> result = new Dictionary<string, string>();
      string command_text = string.Format(StringCache.N(), imageField, licenceField, licencePlate);
      DataSet data_set = this.database.QueryDb<QueryGetUserImageHashes>(command_text);
      if (data_set == null || data_set.Tables.Count < 1)
      {
        throw new SyncException(StringCache.n() + this.database.BuildErrorMessage());
      }
      foreach (DataRow dataRow in data_set.Tables[0].Rows)
      {
        string value = RowValues.GetString(dataRow, 0, StringCache.M());
        string text = RowValues.GetString(dataRow, 1, StringCache.M());
        if (!string.IsNullOrEmpty(text) && !result.ContainsKey(text))
        {
          result.Add(text, value);
        }
      }
      return result;
    }

    /// <summary>
    /// Throws when HasRows fails. Otherwise returns the first column of the first row, or 0 when
    /// that value cannot be read.
    /// </summary>
    public int CountUsers()
    {
      string command_text = StringCache.O() + userTableClause;
      DataSet data_set = this.database.QueryDb<QueryGetCount>(command_text);
      if (!RowValues.HasRows(data_set, false))
      {
        throw new SyncException(StringCache.o() + this.database.BuildErrorMessage());
      }
      return RowValues.GetInt(data_set.Tables[0].Rows[0], 0, 0);
    }

    /// <summary>
    /// Same pattern as CountUsers with a different cached query: it throws on no rows and returns 0
    /// for an unreadable value.
    /// </summary>
    public int GetRecordCount()
    {
      string queryGetCountKeyCards = StringCache.P();
      DataSet qGCKCResultsSet = this.database.QueryDb<QueryGetCount>(queryGetCountKeyCards);
      if (!RowValues.HasRows(qGCKCResultsSet, false))
      {
        throw new SyncException(StringCache.p() + this.database.BuildErrorMessage());
      }
      return RowValues.GetInt(qGCKCResultsSet.Tables[0].Rows[0], 0, 0);
    }

    /// <summary>
    /// The id is formatted into the query. A table with no rows returns the same default string
    /// used for missing values, rather than throwing.
    /// </summary>
    public string GetUserImageHash(int userId)
    {
      string command_text = string.Format(StringCache.Q(), userId);
      DataSet data_set = this.database.QueryDb<QueryGetUserImageHash>(command_text);
      if (data_set == null || data_set.Tables.Count < 1)
      {
        throw new SyncException(StringCache.q() + this.database.BuildErrorMessage());
      }
      if (data_set.Tables[0].Rows.Count > 0)
      {
        return RowValues.GetString(data_set.Tables[0].Rows[0], 0, StringCache.M());
      }
      return StringCache.M();
    }

    /// <summary>
    /// Builds 19 name pairs. The first five (indices 0–4) map a name to itself. The next fourteen
    /// (indices 5–18) carry defaults that database rows can replace.
    /// </summary>
    public Dictionary<string, string> LoadFieldTranslations()
    {
      List<string[]> list = new List<string[]>();
      list.Add(new string[]
      {
                    StringCache.R(),
                    StringCache.R()
      });
      list.Add(new string[]
      {
                    StringCache.r(),
                    StringCache.r()
      });
      list.Add(new string[]
      {
                    StringCache.S(),
                    StringCache.S()
      });
      list.Add(new string[]
      {
                    StringCache.s(),
                    StringCache.s()
      });
      list.Add(new string[]
      {
                    StringCache.T(),
                    StringCache.T()
      });
      list.Add(new string[]
      {
                    StringCache.t(),
                    StringCache.U()
      });
      list.Add(new string[]
      {
                    StringCache.u(),
                    StringCache.V()
      });
      list.Add(new string[]
      {
                    StringCache.v(),
                    StringCache.W()
      });
      list.Add(new string[]
      {
                    StringCache.w(),
                    StringCache.X()
      });
      list.Add(new string[]
      {
                    StringCache.x(),
                    StringCache.Y()
      });
      list.Add(new string[]
      {
                    StringCache.y(),
                    StringCache.Z()
      });
      list.Add(new string[]
      {
                    StringCache.z(),
                    StringCache.aA()
      });
      list.Add(new string[]
      {
                    StringCache.aa(),
                    StringCache.aB()
      });
      list.Add(new string[]
      {
                    StringCache.ab(),
                    StringCache.aC()
      });
      list.Add(new string[]
      {
                    StringCache.ac(),
                    StringCache.aD()
      });
      list.Add(new string[]
      {
                    StringCache.ad(),
                    StringCache.aE()
      });
      list.Add(new string[]
      {
                    StringCache.ae(),
                    StringCache.aF()
      });
      list.Add(new string[]
      {
                    StringCache.af(),
                    StringCache.aG()
      });
      list.Add(new string[]
      {
                    StringCache.ag(),
                    StringCache.aH()
      });
      List<string[]> list2 = list;
      string text = StringCache.ah();
      DataSet data_set = this.database.QueryDb<QueryGetNet2UserFieldTranslations>(text);
      // When the query yields no rows, every default is kept and nothing is reported.
      if (RowValues.HasRows(data_set, false))
      {
        foreach (DataRow dataRow in data_set.Tables[0].Rows)
        {
          int num = RowValues.GetInt(dataRow, 0, 0);
          // Only ids 1 to 14 are used, and id n overwrites index n + 4. For example, id 1 sets
          // index 5 and id 14 sets index 18, which matches the fourteen replaceable entries
          // exactly.
          if (num > 0 && num < 15)
          {
            list2[num + 4][1] = RowValues.GetString(dataRow, 1, StringCache.M());
          }
        }
      }
      Dictionary<string, string> dictionary = new Dictionary<string, string>();
      foreach (string[] array2 in list2)
      {
        // Add throws ArgumentException if two pairs share a first element.
        dictionary.Add(array2[0], array2[1]);
      }
      return dictionary;
    }

    /// <summary>
    /// Purges the user with the given id through PurgeUser and throws SyncException with the client
    /// error when that returns false. LoadUsersByKey relies on this to remove duplicate records.
    /// </summary>
    public void ValidateDeviceId(int id)
    {
      if (!this.database.PurgeUser(id))
      {
        throw new SyncException(string.Format(StringCache.aI(), id, this.database.BuildErrorMessage()));
      }
    }

    /// <summary>
    /// Calls DeleteTimezone for the id and converts a false result into SyncException.
    /// </summary>
    public void ValidateAreaId(int areaId)
    {
      if (!this.database.DeleteTimezone(areaId))
      {
        throw new SyncException(string.Format(StringCache.ai(), areaId, this.database.BuildErrorMessage()));
      }
    }

    /// <summary>
    /// Returns the client's GetAccessLevelName result for the id.
    /// </summary>
    public string GetCardNumber(int id)
    {
      return this.database.GetAccessLevelName(id);
    }

    /// <summary>
    /// Calls DeleteCardOrVehicle with the text and converts a false result into SyncException.
    /// </summary>
    public void ValidateSearchText(string text)
    {
      if (!this.database.DeleteCardOrVehicle(text))
      {
        throw new SyncException(string.Format(StringCache.aJ(), text, this.database.BuildErrorMessage()));
      }
    }

    /// <summary>
    /// Calls UpdateCard with the card type as int and a fixed true flag. The type defaults to
    /// Unspecified when omitted.
    /// </summary>
    public void ValidateCardNumber(string cardNumber, int userId, CardType cardType = CardType.Unspecified)
    {
      if (!this.database.UpdateCard(cardNumber, userId, (int)cardType, true))
      {
        throw new SyncException(string.Format(StringCache.aj(), cardNumber, this.database.BuildErrorMessage()));
      }
    }

    /// <summary>
    /// Calls the client's AddCard with card type 0 and converts a false result into SyncException.
    /// </summary>
    public void ValidateCardOwner(int userId, string cardNumber)
    {
      if (!this.database.AddCard(cardNumber, 0, userId))
      {
        throw new SyncException(string.Format(StringCache.aK(), cardNumber, userId, this.database.BuildErrorMessage()));
      }
    }

    /// <summary>
    /// Adds a department by name, then looks up its id. A failed add throws before the lookup. Any
    /// exception from the lookup is rewrapped as SyncException carrying its message.
    /// </summary>
    public int ResolveUserId(string name)
    {
      if (!this.database.AddDepartment(name))
      {
        throw new SyncException(string.Format(StringCache.ak(), name, this.database.BuildErrorMessage()));
      }
      try
      {
        return this.database.GetDepartmentId(name);
      }
      catch (Exception ex)
      {
        throw new SyncException(string.Format(StringCache.aL(), name, ex.Message));
      }
    }

    /// <summary>
    /// Trims first, so the length limit applies to trimmed text. A null description throws
    /// NullReferenceException.
    /// </summary>
    public string NormalizeDescription(string description)
    {
      description = description.Trim();
      // Example: a 60-character name is reported at debug level and cut to its first 50
      // characters.
      if (description.Length > 50)
      {
        ErrorReporter.A(StringCache.al() + description + StringCache.aM() + description.Substring(0, 50) + StringCache.l(), LogLevel.Debug);
        description = description.Substring(0, 50);
      }
      // Apostrophes are swapped for backticks only when this cached substring is present, and each
      // such change is logged.
      if (description.Contains(StringCache.l()))
      {
        description = description.Replace('\'', '`');
        AppLog.A(StringCache.am() + description, LogLevel.Info);
      }
      return description;
    }

    /// <summary>
    /// Returns an existing department id when one is found. Otherwise the name is normalized and
    /// created through ResolveUserId. A blank name always takes the create path, because
    /// FindDepartmentId returns -1 for it without querying.
    /// </summary>
    public int GetOrCreateDepartmentId(string departmentName)
    {
      int num = -1;
      num = this.FindDepartmentId(departmentName);
      int result;
      if (num >= 0)
      {
        result = num;
      }
      else
      {
        UserRepository.log.InfoFormat(StringCache.aN(), departmentName);
        departmentName = this.NormalizeDescription(departmentName);
        return this.ResolveUserId(departmentName);
      }
      return result;
    }

    /// <summary>
    /// Runs two passes over the query result. The first looks for an exact name match. The second
    /// treats apostrophe and backtick as equal by mapping both to '|', so "O'Neil" matches a stored
    /// "O`Neil". Each pass returns column 0 of the first matching row. With no match, or a blank
    /// name, the result is -1.
    /// </summary>
    private int FindDepartmentId(string departmentName)
    {
      if (!string.IsNullOrWhiteSpace(departmentName))
      {
        // The name is rewritten with cached replacements before it is formatted into the query
        // text. The later comparisons use the unmodified name.
        string correctedDepartment = departmentName.Replace(StringCache.l(), StringCache.an()).Replace(StringCache.aO(), StringCache.an());
        string command_text = string.Format(StringCache.ao(), correctedDepartment);
        DataSet data_set = this.database.QueryDb<QueryGetDepartmentIds>(command_text);
        if (data_set == null || data_set.Tables.Count < 1)
        {
          throw new SyncException(StringCache.aP() + this.database.BuildErrorMessage());
        }
        foreach (DataRow dataRow in data_set.Tables[0].Rows)
        {
          if (RowValues.GetString(dataRow, 1) == departmentName)
          {
            return RowValues.GetInt(dataRow, 0, -1);
          }
        }
        string text = departmentName.Replace('\'', '|').Replace('`', '|');
        foreach (DataRow dataRow2 in data_set.Tables[0].Rows)
        {
          if (RowValues.GetString(dataRow2, 1).Replace('\'', '|').Replace('`', '|') == text)
          {
            return RowValues.GetInt(dataRow2, 0, -1);
          }
        }
      }
      return -1;
    }

    /// <summary>
    /// Keys are trimmed names compared case-insensitively with the invariant culture, so "Sales"
    /// and "SALES " share one entry and the first id read is kept.
    /// </summary>
    public Dictionary<string, int> LoadDepartmentIds()
    {
      Dictionary<string, int> dictionary = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
      string command_text = StringCache.ap();
      DataSet data_set = this.database.QueryDb<QueryGetDepartmentIds>(command_text);
      if (data_set == null || data_set.Tables.Count < 1)
      {
        throw new SyncException(StringCache.aQ() + this.database.BuildErrorMessage());
      }
      foreach (DataRow dataRow in data_set.Tables[0].Rows)
      {
        int num = RowValues.GetInt(dataRow, 0, -1);
        string text = RowValues.GetString(dataRow, 1, StringCache.M()).Trim();
        // A single row with a negative id or an empty name aborts the whole load rather than being
        // skipped.
        if (num < 0 || string.IsNullOrEmpty(text))
        {
          throw new SyncException(StringCache.aq());
        }
        if (!dictionary.ContainsKey(text))
        {
          dictionary.Add(text, num);
        }
      }
      return dictionary;
    }

    /// <summary>
    /// The filter is formatted into the query. Each row becomes an entry with its id from column 0
    /// (default 0) and its name from column 1.
    /// </summary>
    public List<AccessLevelEntry> LoadAccessLevelIds(string filter)
    {
      List<AccessLevelEntry> list = new List<AccessLevelEntry>();
      string command_text = string.Format(StringCache.aR() + UserRepository.userTableClause + StringCache.ar(), filter);
      DataSet data_set = this.database.QueryDb<QueryGetAccessLevelIds>(command_text);
      if (!RowValues.HasRows(data_set, true))
      {
        throw new SyncException(StringCache.aS() + this.database.BuildErrorMessage() + StringCache.@as());
      }
      foreach (DataRow dataRow in data_set.Tables[0].Rows)
      {
        AccessLevelEntry item = new AccessLevelEntry();
        item.SetId(RowValues.GetInt(dataRow, 0, 0));
        item.SetName(RowValues.GetString(dataRow, 1, StringCache.M()));
        list.Add(item);
      }
      return list;
    }

    /// <summary>
    /// Returns the member count from the first row, or -1 when it cannot be read.
    /// </summary>
    public int CountAccessLevelMembers(int accessLevelId)
    {
      string command_text = string.Format(StringCache.aT(), accessLevelId);
      DataSet data_set = this.database.QueryDb<QueryGetCount>(command_text);
      if (!RowValues.HasRows(data_set, true))
      {
        throw new SyncException(StringCache.at() + this.database.BuildErrorMessage() + StringCache.@as());
      }
      return RowValues.GetInt(data_set.Tables[0].Rows[0], 0, -1);
    }

    /// <summary>
    /// Names are trimmed. Any empty name aborts the whole load with SyncException.
    /// </summary>
    public List<string> LoadAccessLevelNames()
    {
      List<string> list2 = new List<string>();
      string command_text = StringCache.aU() + UserRepository.userTableClause + StringCache.au();
      DataSet data_set = this.database.QueryDb<QueryGetAccessLevels>(command_text);
      if (data_set == null || data_set.Tables.Count < 1)
      {
        throw new SyncException(StringCache.aV() + this.database.BuildErrorMessage());
      }
      foreach (DataRow dataRow in data_set.Tables[0].Rows)
      {
        string text = RowValues.GetString(dataRow, 0, StringCache.M()).Trim();
        if (string.IsNullOrEmpty(text))
        {
          throw new SyncException(StringCache.av());
        }
        list2.Add(text);
      }
      return list2;
    }

    /// <summary>
    /// Maps columns 0–29 in fixed order, so each query whose rows pass through here must return
    /// this layout. A null expiry becomes the client's first date, while activation stays nullable.
    /// AccessLevelId is set to -1, and callers that select column 30 overwrite it.
    /// </summary>
    private Net2UserInfoEx ReadUser(DataRow row)
    {
      Net2UserInfoEx net2UserInfoEx = new Net2UserInfoEx(RowValues.GetInt(row, 0, -1));
      net2UserInfoEx.FirstName = RowValues.GetString(row, 1, StringCache.M());
      net2UserInfoEx.MiddleName = RowValues.GetString(row, 2, StringCache.M());
      net2UserInfoEx.Surname = RowValues.GetString(row, 3, StringCache.M());
      net2UserInfoEx.ExpiryDate = new DateTime?(RowValues.GetDateTime(row, 4, DatabaseClient.GetFirstDate, false));
      net2UserInfoEx.ActivationDate = RowValues.GetNullableDateTime(row, 5, false);
      net2UserInfoEx.PinCode = RowValues.GetString(row, 6, null);
      net2UserInfoEx.AccessLevelName = RowValues.GetString(row, 7, StringCache.M());
      net2UserInfoEx.DepartmentId = RowValues.GetInt(row, 8, 0);
      net2UserInfoEx.DepartmentName = RowValues.GetString(row, 9, StringCache.M());
      net2UserInfoEx.Telephone = RowValues.GetString(row, 10, StringCache.M());
      net2UserInfoEx.Extension = RowValues.GetString(row, 11, StringCache.M());
      net2UserInfoEx.Fax = RowValues.GetString(row, 12, StringCache.M());
      net2UserInfoEx.Active = RowValues.GetBool(row, 13, false);
      net2UserInfoEx.Field1_100 = RowValues.GetString(row, 14, StringCache.M());
      net2UserInfoEx.Field2_100 = RowValues.GetString(row, 15, StringCache.M());
      net2UserInfoEx.Field3_50 = RowValues.GetString(row, 16, StringCache.M());
      net2UserInfoEx.Field4_50 = RowValues.GetString(row, 17, StringCache.M());
      net2UserInfoEx.Field5_50 = RowValues.GetString(row, 18, StringCache.M());
      net2UserInfoEx.Field6_50 = RowValues.GetString(row, 19, StringCache.M());
      net2UserInfoEx.Field7_50 = RowValues.GetString(row, 20, StringCache.M());
      net2UserInfoEx.Field8_50 = RowValues.GetString(row, 21, StringCache.M());
      net2UserInfoEx.Field9_50 = RowValues.GetString(row, 22, StringCache.M());
      net2UserInfoEx.Field10_50 = RowValues.GetString(row, 23, StringCache.M());
      net2UserInfoEx.Field11_50 = RowValues.GetString(row, 24, StringCache.M());
      net2UserInfoEx.Field12_50 = RowValues.GetString(row, 25, StringCache.M());
      net2UserInfoEx.Field13_Memo = RowValues.GetString(row, 26, StringCache.M());
      net2UserInfoEx.Field14_50 = RowValues.GetString(row, 27, StringCache.M());
      net2UserInfoEx.AntiPassbackUser = RowValues.GetBool(row, 28, false);
      net2UserInfoEx.AlarmUser = RowValues.GetBool(row, 29, false);
      net2UserInfoEx.AccessLevelId = -1;
      return net2UserInfoEx;
    }

    /// <summary>
    /// Looks up by the normalized card number. Zero rows return null rather than throwing, and with
    /// several rows only the first is used.
    /// </summary>
    public Net2UserInfo FindUserByCard(ZallerenCard card)
    {
      string command_text = string.Format(StringCache.aW(), card.NormalizedCardNumber);
      DataSet data_set = this.database.QueryDb<QueryGetNet2UserInfo>(command_text);
      if (!RowValues.HasRows(data_set, true))
      {
        throw new SyncException(StringCache.aw() + card.NormalizedCardNumber + StringCache.aX() + this.database.BuildErrorMessage() + StringCache.@as());
      }
      if (data_set.Tables[0].Rows.Count == 0)
      {
        return null;
      }
      DataRow row = data_set.Tables[0].Rows[0];
      return this.ReadUser(row);
    }

    /// <summary>
    /// Queries with the raw card number, while the error message shows the normalized number.
    /// </summary>
    public Net2UserInfo FindUserByRawCard(ZallerenCard card)
    {
      string command_text = string.Format(StringCache.ax(), card.CardNumber);
      DataSet data_set = this.database.QueryDb<QueryGetNet2UserInfo>(command_text);
      if (!RowValues.HasRows(data_set, true))
      {
        throw new SyncException(StringCache.aY() + card.NormalizedCardNumber + StringCache.aX() + this.database.BuildErrorMessage() + StringCache.@as());
      }
      if (data_set.Tables[0].Rows.Count == 0)
      {
        return null;
      }
      DataRow row = data_set.Tables[0].Rows[0];
      return this.ReadUser(row);
    }

    /// <summary>
    /// Same lookup as the card searches, but also reads column 30 as the access-level id,
    /// defaulting to 0.
    /// </summary>
    public Net2UserInfo GetUserInfo(int userId)
    {
      string command_text = string.Format(StringCache.ay(), userId);
      DataSet data_set = this.database.QueryDb<QueryGetNet2UserInfo>(command_text);
      if (!RowValues.HasRows(data_set, true))
      {
        throw new SyncException(string.Format(StringCache.aZ(), userId, this.database.BuildErrorMessage()));
      }
      if (data_set.Tables[0].Rows.Count == 0)
      {
        return null;
      }
      DataRow row = data_set.Tables[0].Rows[0];
      Net2UserInfoEx net2UserInfoEx1 = this.ReadUser(row);
      net2UserInfoEx1.AccessLevelId = RowValues.GetInt(row, 30, 0);
      return net2UserInfoEx1;
    }

    /// <summary>
    /// Runs the same count query as CountAccessLevelMembers. An unreadable count reads as -1, which
    /// this treats as no members.
    /// </summary>
    private bool HasAccessLevelMembers(int id)
    {
      string command_text = string.Format(StringCache.aT(), id);
      DataSet data_set = this.database.QueryDb<QueryGetCount>(command_text);
      if (!RowValues.HasRows(data_set, true))
      {
        throw new SyncException(StringCache.az() + this.database.BuildErrorMessage());
      }
      return RowValues.GetInt(data_set.Tables[0].Rows[0], 0, -1) > 0;
    }

    /// <summary>
    /// Returns -1 and deletes nothing when the access level still has members. Otherwise it deletes
    /// the level and returns 1 on success or 0 on failure.
    /// </summary>
    public int GetUserSyncState(int id)
    {
      if (!this.HasAccessLevelMembers(id))
      {
        return (this.database.DeleteAccessLevel(id) ? 1 : 0);
      }
      return -1;
    }

    /// <summary>
    /// Loads all users keyed by the value of the property named by keyField. Each user's sync state
    /// comes from the property named by hashField, compared against currentHash. previewOnly
    /// appends a cached query part and, for duplicate keys, only logs instead of purging records.
    /// </summary>
    public Dictionary<string, Net2UserInfoEx> LoadUsersByKey(string keyField, string hashField, string currentHash, bool hasCombinedHash, bool previewOnly)
    {
      Dictionary<string, Net2UserInfoEx> result =
        new Dictionary<string, Net2UserInfoEx>();
      string command_text = StringCache.BA();
      if (previewOnly)
      {
        command_text += StringCache.Ba();
      }
      // The field names and currentHash are concatenated directly into the query text in this
      // order.
      command_text = command_text + StringCache.BB() + hashField + StringCache.Bb() + currentHash + StringCache.BC() + keyField + StringCache.Bc() + keyField + StringCache.BD();

      DataSet data_set = this.database.QueryDb<QueryGetNet2UserInfo>(command_text);

      if (data_set == null || data_set.Tables.Count < 1)
      {
        throw new SyncException(StringCache.Bd() + this.database.BuildErrorMessage());
      }

      foreach (DataRow row in data_set.Tables[0].Rows)
      {
        RowValues.GetInt(row, 0, -1);
        Net2UserInfoEx net2UserInfoEx = this.ReadUser(row);
        net2UserInfoEx.AccessLevelId = RowValues.GetInt(row, 30, 0);

        // get key value
        string key = this.GetPropertyValue(net2UserInfoEx, keyField);

        // get last ad table hash stored for this user
        string tableHash = this.GetPropertyValue(net2UserInfoEx, hashField);

        // A combined hash is stored as "current;combined". For "abc;xyz" with currentHash "abc",
        // IsSynced becomes true and CombinedHash becomes "xyz". Split always returns at least one
        // element, so the first check always passes. A null stored value throws
        // NullReferenceException.
        if (hasCombinedHash)
        {
          string[] array = tableHash.Split(new char[]
                      {
                          ';'
                      });
          if (array.Length != 0)
          {
            net2UserInfoEx.IsSynced = array[0].Equals(currentHash);
          }
          if (array.Length > 1)
          {
            net2UserInfoEx.CombinedHash = array[1];
          }
        }
        else
        {
          // Prefix match: a stored "abc123" counts as synced for "abc". An empty currentHash
          // matches every stored value.
          net2UserInfoEx.IsSynced = tableHash.StartsWith(currentHash);
        }
        net2UserInfoEx.IsHandled = false;
        // A blank key is replaced with a generated placeholder so the user still enters the
        // dictionary, and a warning is logged.
        if (string.IsNullOrWhiteSpace(key))
        {
          key = NextPlaceholderKey();
          UserRepository.log.WarnFormat(StringCache.BE(), net2UserInfoEx, key);
        }

        // set logical key reference to the net2 entity
        net2UserInfoEx.ADSyncValue = key;
        // Duplicate resolution: in preview the first user is kept and only a warning is logged. An
        // active newcomer replaces an inactive holder, and the holder is purged. When both are
        // active, the newcomer is purged. An inactive newcomer is always purged. A failed purge
        // throws and stops the whole load.
        if (result.ContainsKey(key))
        {
          if (previewOnly)
          {
            UserRepository.log.WarnFormat(StringCache.Be(), result[key].FullUserString, net2UserInfoEx.FullUserString, key);
          }
          else if (net2UserInfoEx.Active)
          {
            if (!result[key].Active)
            {
              ValidateDeviceId(result[key].UserId);
              UserRepository.log.InfoFormat(StringCache.BF(), result[key].FullUserString, net2UserInfoEx.FullUserString, key);
              result[key] = net2UserInfoEx;
            }
            else
            {
              ValidateDeviceId(net2UserInfoEx.UserId);
              UserRepository.log.WarnFormat(StringCache.Bf(), result[key].FullUserString, net2UserInfoEx.FullUserString, key);
            }
          }
          else
          {
            ValidateDeviceId(net2UserInfoEx.UserId);
            UserRepository.log.WarnFormat(StringCache.BG(), net2UserInfoEx.FullUserString);
          }
        }
        else
        {
          result.Add(key, net2UserInfoEx);
        }
      }
      return result;
    }

    /// <summary>
    /// Formats the current counter, then increments it, so successive calls use 0, 1, 2 and so on.
    /// </summary>
    private string NextPlaceholderKey()
    {
      return string.Format(StringCache.Bg(), this.generatedKeyCounter++);
    }

    /// <summary>
    /// Reads a public instance property by name through reflection. A missing or unreadable
    /// property gives null. A property that is not a string throws InvalidCastException at the
    /// cast.
    /// </summary>
    private string GetPropertyValue(Net2UserInfoEx user, string propertyName)
    {
      PropertyInfo property = user.GetType().GetProperty(propertyName, (BindingFlags.Instance | BindingFlags.Public));
      if (null != property && property.CanRead)
      {
        return (string)property.GetValue(user, null);
      }
      return null;
    }

    /// <summary>
    /// Locks on the shared dictionary so concurrent callers using the same map take turns.
    /// License-plate cards are added as plates and all other types as cards. A user with no entry
    /// gets nothing.
    /// </summary>
    private void AttachCards(Net2UserInfoEx user, Dictionary<int, List<ZallerenCard>> cardsByUser)
    {
      lock (cardsByUser)
      {
        if (cardsByUser.ContainsKey(user.UserId))
        {
          foreach (ZallerenCard item in cardsByUser[user.UserId])
          {
            if (item.CardType == CardType.LicensePlate)
            {
              user.AddLicencePlate(item.CardNumber);
            }
            else
            {
              user.AddCard(item);
            }
          }
        }
      }
    }

    /// <summary>
    /// Maps each PIN string to a user id. For a duplicate PIN the first id is kept, and a warning
    /// logs both ids with the PIN masked. When there are no rows, a warning with the client error
    /// is logged and an empty map is returned.
    /// </summary>
    public Dictionary<string, int> LoadUserPincodes()
    {
      Dictionary<string, int> result = new Dictionary<string, int>();
      string text = StringCache.BH();
      DataSet data_set = this.database.QueryDb<QueryGetAllUserPincodes>(text);
      if (RowValues.HasRows(data_set, true))
      {
        foreach (DataRow row in data_set.Tables[0].Rows)
        {
          string text2 = RowValues.GetString(row, 1);
          int num = RowValues.GetInt(row, 0, 0);
          if (!result.ContainsKey(text2))
          {
            result.Add(text2, num);
          }
          else
          {
            UserRepository.log.WarnFormat(StringCache.Bh(), "****", num, result[text2]);
          }
        }
      }
      else
      {
        UserRepository.log.WarnFormat(StringCache.BI(), this.database.BuildErrorMessage());
      }
      return result;
    }

    /// <summary>
    /// Merges license-plate cards into the card map by user id: they are appended to an existing
    /// list, or the plate list itself is stored when the user has no cards.
    /// </summary>
    public Dictionary<int, List<ZallerenCard>> LoadAllCards(bool includeInactive = false, bool includeExpired = false)
    {
      UserCardLoader cardLoader = new UserCardLoader(this.database);
      Dictionary<int, List<ZallerenCard>> dictionary = cardLoader.GetCardsByNumber(includeInactive, includeExpired);
      Dictionary<int, List<ZallerenCard>> dictionary2 = cardLoader.GetLicensePlateCards();
      foreach (KeyValuePair<int, List<ZallerenCard>> keyValuePair in dictionary2)
      {
        if (dictionary.ContainsKey(keyValuePair.Key))
        {
          dictionary[keyValuePair.Key].AddRange(keyValuePair.Value);
        }
        else
        {
          dictionary[keyValuePair.Key] = keyValuePair.Value;
        }
      }
      return dictionary;
    }

    /// <summary>
    /// Returns the client's ServerAddress value.
    /// </summary>
    public string GetConnectionString()
    {
      return this.database.ServerAddress;
    }

    /// <summary>
    /// Throws when there are no rows. Otherwise returns column 0 of the first row.
    /// </summary>
    public string GetFirstDepartmentName()
    {
      string command_text = StringCache.Bi();
      DataSet data_set = this.database.QueryDb<QueryGetDepartments>(command_text);
      if (!RowValues.HasRows(data_set, false))
      {
        throw new SyncException(StringCache.BJ() + this.database.BuildErrorMessage());
      }
      return RowValues.GetString(data_set.Tables[0].Rows[0], 0, StringCache.M());
    }

    /// <summary>
    /// Unlike the other counts, a missing result gives -1 instead of throwing.
    /// </summary>
    public int CountDepartments()
    {
      string command_text = StringCache.Bj();
      DataSet data_set = this.database.QueryDb<QueryGetCount>(command_text);
      int result;
      if (RowValues.HasRows(data_set, false))
      {
        result = RowValues.GetInt(data_set.Tables[0].Rows[0], 0, -1);
      }
      else
      {
        result = -1;
      }
      return result;
    }

    /// <summary>
    /// Slot 0 is null so that index n holds custom field n, for n from 1 to 14. This layout feeds
    /// the record create and update calls.
    /// </summary>
    private string[] GetCustomFields(Net2UserInfoEx user)
    {
      return new string[]
            {
                null,
                user.Field1_100,
                user.Field2_100,
                user.Field3_50,
                user.Field4_50,
                user.Field5_50,
                user.Field6_50,
                user.Field7_50,
                user.Field8_50,
                user.Field9_50,
                user.Field10_50,
                user.Field11_50,
                user.Field12_50,
                user.Field13_Memo,
                user.Field14_50
            };
    }

    /// <summary>
    /// Copies the named columns of each row into one array that is reused for every row, so a
    /// callback must copy any values it keeps. A callback returning false stops the loop. A missing
    /// table throws SyncException, and an unknown column name makes the DataRow indexer throw.
    /// </summary>
    private void ForEachRow(RowCallback callback, DataSet dataSet, string[] columnNames, int tableIndex = 0)
    {
      if (dataSet == null || dataSet.Tables.Count <= tableIndex)
      {
        throw new SyncException(StringCache.BK());
      }
      DataTable dataTable = dataSet.Tables[tableIndex];
      object[] array = new object[columnNames.Length];
      foreach (DataRow dataRow in dataTable.Rows)
      {
        for (int j = 0; j < columnNames.Length; j++)
        {
          array[j] = dataRow[columnNames[j]];
        }
        if (!callback(array))
        {
          break;
        }
      }
    }

    /// <summary>
    /// Null or DBNull gives -999. Unconvertible values let Convert's exception propagate.
    /// </summary>
    private int ToInt(object value)
    {
      if (value != null && value != DBNull.Value)
      {
        return Convert.ToInt32(value);
      }
      return -999;
    }

    /// <summary>
    /// Null or DBNull gives null. Any other value is converted with Convert.ToString.
    /// </summary>
    private string ToStringOrNull(object value)
    {
      if (value != null && value != DBNull.Value)
      {
        return Convert.ToString(value);
      }
      return null;
    }

    /// <summary>
    /// Conversion exceptions are caught and turned into the default, as are null and DBNull.
    /// </summary>
    private string ToStringOrDefault(object value, string defaultValue)
    {
      string result;
      try
      {
        if (value != null && value != DBNull.Value)
        {
          result = Convert.ToString(value);
        }
        else
        {
          result = defaultValue;
        }
      }
      catch (Exception)
      {
        return defaultValue;
      }
      return result;
    }

    /// <summary>
    /// Only string values can yield true. Any other type, such as a boxed int 1 or bool true,
    /// returns false. The first cached token is compared case-sensitively and the rest
    /// case-insensitively.
    /// </summary>
    private bool ToBool(object value)
    {
      if (value == null)
      {
        return false;
      }
      if (value == DBNull.Value)
      {
        return false;
      }
      if (typeof(string) == value.GetType())
      {
        string text = value.ToString();
        if (StringCache.Bk().Equals(text))
        {
          return true;
        }
        if (!StringCache.BL().Equals(text, StringComparison.OrdinalIgnoreCase))
        {
          return StringCache.Bl().Equals(text, StringComparison.OrdinalIgnoreCase) || StringCache.BM().Equals(text, StringComparison.OrdinalIgnoreCase) || StringCache.Bm().Equals(text, StringComparison.OrdinalIgnoreCase) || StringCache.BN().Equals(text, StringComparison.OrdinalIgnoreCase) || StringCache.Bn().Equals(text, StringComparison.OrdinalIgnoreCase);
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Example: "abc" raises FormatException and "9999999999" raises OverflowException; both are
    /// caught and return defaultValue.
    /// </summary>
    private int ToIntOrDefault(object value, int defaultValue)
    {
      int result;
      try
      {
        if (value != null && value != DBNull.Value)
        {
          result = Convert.ToInt32(value);
        }
        else
        {
          result = defaultValue;
        }
      }
      catch (Exception)
      {
        return defaultValue;
      }
      return result;
    }

    /// <summary>
    /// Null or DBNull returns defaultValue, or DateTime.MinValue when none is given. Strings must
    /// match the cached format exactly under the invariant culture, or FormatException is thrown.
    /// DateTime values are unboxed, and other types go through Convert.ToDateTime.
    /// </summary>
    private DateTime ToDateTime(object value, DateTime? defaultValue = null)
    {
      if (value == null || value == DBNull.Value)
      {
        if (defaultValue != null)
        {
          return defaultValue.Value;
        }
        return DateTime.MinValue;
      }
      else
      {
        Type type = value.GetType();
        if (type == typeof(string))
        {
          return DateTime.ParseExact((string)value, StringCache.BO(), CultureInfo.InvariantCulture);
        }
        if (type == typeof(DateTime) || type == typeof(DateTime?))
        {
          return (DateTime)value;
        }
        return Convert.ToDateTime(value);
      }
    }

    /// <summary>
    /// Receives the reused column array for one row. Returning false ends ForEachRow early.
    /// </summary>
    private delegate bool RowCallback(object[] values);
  }
}
