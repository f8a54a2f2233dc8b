/*
 * Runs MySQL statements for entity objects and reports failures through a stored last-error
 * message. Methods that run SQL open their own connection from the string built in the constructor
 * and first reset the last error to a fixed table string. Entity objects supply their SQL and
 * parameter dictionaries through interface methods, and ReadRecords copies result rows into
 * properties tagged with ColumnAttribute. TranslateError turns a MySqlException into a message.
 * After that, TestConnection and ReadStringList return false or null, while the other methods
 * throw DatabaseException, and in those methods any other exception is recorded and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using MySql.Data.MySqlClient;
using App.Strings;

namespace CertificateTools
{
    public class MySqlDatabase
    {
        /// <summary>
        /// Built once in the constructor and used for every new connection.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Each database method resets this before it starts, and TranslateError or a catch block
        /// overwrites it on failure, so it describes only the most recent call.
        /// </summary>
        private string lastError;

        public string GetLastError()
        {
            return this.lastError;
        }

        private void SetLastError(string value)
        {
            this.lastError = value;
        }

        /// <summary>
        /// A null or empty password selects the template without a password slot, filled with
        /// server, database and user; otherwise the second template gets server, password, database
        /// and user.
        /// </summary>
        public MySqlDatabase(string cPsServer, string cPsPassword, string cPsDatabaseName, string cPsUserId) 
        {
            if (string.IsNullOrEmpty(cPsPassword))
            {
                this.connectionString = string.Format(StringTable.GetString193(), cPsServer, cPsDatabaseName, cPsUserId);
            }
            else
            {
                this.connectionString = string.Format(StringTable.GetString194(), new object[] { cPsServer, cPsPassword, cPsDatabaseName, cPsUserId });
            }
        }

        /// <summary>
        /// Returns true only after the connection opens and one scalar query from the table runs.
        /// Only MySqlException is caught, giving false with a translated last error; other
        /// exceptions propagate.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                this.SetLastError(StringTable.GetString56());
                using (MySqlConnection conn = new MySqlConnection(this.connectionString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(StringTable.GetString195(), conn))
                    {
                        cmd.ExecuteScalar();
                        return true;
                    };
                }
            }
            catch (MySqlException ex)
            {
                this.TranslateError(ex); return false;
            }
        }

        public List<string> GetDatabases()
        {
            return this.ReadStringList(StringTable.GetString196());
        }

        public List<string> GetTables()
        {
            return this.ReadStringList(StringTable.GetString197());
        }

        /// <summary>
        /// Appends psObjectKind to a fixed statement prefix and collects the first column of each
        /// row as a string, skipping DBNull. No rows gives an empty list while a MySqlException
        /// gives null, so callers have to tell the two apart.
        /// </summary>
        private List<string> ReadStringList(string psObjectKind)
        {
            try
            {
                var names = new List<string>();

                this.SetLastError(StringTable.GetString56());
                using (MySqlConnection conn = new MySqlConnection(this.connectionString))
                {
                    conn.Open();
                    using (MySqlCommand cmd_e = new MySqlCommand(StringTable.GetString198() + psObjectKind, conn))
                    {
                        using (MySqlDataReader rdr = cmd_e.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                var dbObject = rdr[0];
                                if (dbObject != DBNull.Value)
                                {
                                    names.Add((string)dbObject);
                                }
                            }
                        }
                    }
                };

                return names;
            }
            catch (MySqlException ex)
            {
                this.TranslateError(ex); return null;
            }
        }

        /// <summary>
        /// When IsComplete() is true the statement runs as an insert and the generated id goes to
        /// HasCode, and an id of zero or less throws DatabaseException with the current last error;
        /// otherwise the same SQL and parameters run as a plain command.
        /// </summary>
        public void Insert<T>(T ps) where T : IRequestContext
        {
            string sql = ps.Description();
            Dictionary<string, object> parameters = ps.Properties();

            if (ps.IsComplete())
            {
                int id = this.ExecuteInsert(sql, parameters);

                if (id > 0)
                {
                    ps.HasCode(id);
                }
                else
                {
                    throw new DatabaseException(this.GetLastError()); 
                }
            }
            else
            {
                this.ExecuteCommand(sql, parameters);
            }
        }

        public void Update<T>(T ps) where T : IColumnSource
        {
            string sql = ps.G();
            Dictionary<string, object> parameters = ps.g();
            this.ExecuteCommand(sql, parameters);
        }

        /// <summary>
        /// Name() supplies the SQL and Options() the bound values; both pass unchanged to
        /// ExecuteCommand.
        /// </summary>
        public void ExecuteStatement<T>(T ps) where T : IMetadataProvider
        {
            string sql = ps.Name();
            Dictionary<string, object> parameters = ps.Options();
            this.ExecuteCommand(sql, parameters);
        }

        /// <summary>
        /// Kind() and Extras() supply the SQL and values, which run through ExecuteCommand as in
        /// ExecuteStatement.
        /// </summary>
        public void ExecuteStatementAndReturn<T>(T ps) where T : IMetadataProvider
        {
            string sql = ps.Kind();
            Dictionary<string, object> parameters = ps.Extras();
            this.ExecuteCommand(sql, parameters);
        }

        /// <summary>
        /// The three load methods differ only in which entity members supply the SQL and
        /// parameters; all fill the entity through ReadRecords.
        /// </summary>
        public void LoadEntity<T>(T ps) where T : IRowLoader
        {
            string sql = ps.E();
            Dictionary<string, object> parameters = ps.B();
            this.ReadRecords<T>(ps, sql, parameters);
        }

        public void LoadEntityByQuery<T>(T ps) where T : IRowLoader
        {
            string sql = ps.e();
            Dictionary<string, object> parameters = ps.b();
            this.ReadRecords<T>(ps, sql, parameters);
        }

        /// <summary>
        /// Passes no parameter dictionary; ReadRecords skips binding when it gets null.
        /// </summary>
        public void LoadAllEntities<T>(T ps) where T : IRowLoader
        {
            string sql = ps.d();
            this.ReadRecords<T>(ps, sql, null);
        }

        /// <summary>
        /// Runs the query and, for every row, writes column values into the matching properties of
        /// ps through reflection.
        /// </summary>
        protected void ReadRecords<T>(T ps, string psSql, Dictionary<string, object> psQueryVariables) where T : IRowLoader
        {
            try
            {
                this.SetLastError(StringTable.GetString56());
                using (MySqlConnection conn = new MySqlConnection(this.connectionString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(psSql, conn))
                    {
                        if (psQueryVariables != null)
                        {
                            foreach (var pair in psQueryVariables)
                            {
                                cmd.Parameters.AddWithValue(pair.Key, pair.Value);
                            }
                        }
                        cmd.Prepare();


                        using (MySqlDataReader rdr = cmd.ExecuteReader())
                        {
                            // F() is called once after the reader opens, and f() once per row
                            // before that row's properties are written.
                            ps.F();

                            while (rdr.Read())
                            {
                                ps.f();

                                PropertyInfo[] properties = ps.GetType().GetProperties();

                                foreach (PropertyInfo prop in properties)
                                {
                                    var att = prop.GetCustomAttributes(false);

                                    if (att != null && att.Length > 0)
                                    {
                                        // A property is filled only when its first custom
                                        // attribute is ColumnAttribute or a subclass and it is
                                        // writable; the column named by DbColumnName is read and
                                        // passed with the property type through the attribute's B
                                        // before SetValue.
                                        if (att[0].GetType() == typeof(ColumnAttribute) || att[0].GetType().IsSubclassOf(typeof(ColumnAttribute)))
                                        {
                                            if (prop.CanWrite)
                                            {
                                                var name = ((ColumnAttribute)att[0]).DbColumnName;
                                                Type propType = prop.PropertyType;
                                                object psDbObj = rdr[name];
                                                prop.SetValue(ps, ((ColumnAttribute)att[0]).B(psDbObj, propType), null);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                };
            }
            catch (MySqlException ex)
            {
                // The translated text becomes the DatabaseException message; other exceptions,
                // e.g. from SetValue, keep their type and only have their message recorded.
                throw new DatabaseException(this.TranslateError(ex)); 
            }
            catch (Exception ex)
            {
                this.SetLastError(ex.Message); throw;
            }
        }

        /// <summary>
        /// Scripts run in list order on one connection; the first failure ends the loop, so later
        /// scripts are not run.
        /// </summary>
        public void ExecuteScripts(List<string> psCmd)
        {
            try
            {
                this.SetLastError(StringTable.GetString56());
                using (MySqlConnection conn = new MySqlConnection(this.connectionString))
                {
                    conn.Open();
                    foreach (string query in psCmd)
                    {
                        using (MySqlCommand cmd = new MySqlCommand(query, conn))
                        {
                            cmd.Prepare();
                            cmd.ExecuteNonQuery();
                        }
                    }
                };
            }
            catch (MySqlException ex)
            {
                throw new DatabaseException(this.TranslateError(ex)); 
            }
            catch (Exception ex)
            {
                this.SetLastError(ex.Message); throw;
            }
        }

        /// <summary>
        /// Each dictionary key is used as written as the parameter name, with its value bound
        /// through AddWithValue.
        /// </summary>
        protected void ExecuteCommand(string psSql, Dictionary<string, object> psQueryVariables) 
        {
            try
            {
                this.SetLastError(StringTable.GetString56());
                using (MySqlConnection conn = new MySqlConnection(this.connectionString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(psSql, conn))
                    {
                        foreach (var pair in psQueryVariables)
                        {
                            cmd.Parameters.AddWithValue(pair.Key, pair.Value);
                        }
                        cmd.Prepare();
                        cmd.ExecuteNonQuery();
                    }
                };
            }
            catch (MySqlException ex)
            {
                throw new DatabaseException(this.TranslateError(ex)); 
            }
            catch (Exception ex)
            {
                this.SetLastError(ex.Message); throw;
            }
        }

        /// <summary>
        /// Same steps as ExecuteCommand, then returns the command's LastInsertedId narrowed to int;
        /// Insert treats zero or less as failure.
        /// </summary>
        protected int ExecuteInsert(string psSql, Dictionary<string, object> psQueryVariables)
        {
            try
            {
                this.SetLastError(StringTable.GetString56());
                using (MySqlConnection conn = new MySqlConnection(this.connectionString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand(psSql, conn))
                    {
                        foreach (var pair in psQueryVariables)
                        {
                            cmd.Parameters.AddWithValue(pair.Key, pair.Value);
                        }
                        cmd.Prepare();
                        cmd.ExecuteNonQuery();
                        return (int)cmd.LastInsertedId;
                    }
                };
            }
            catch (MySqlException ex)
            {
                throw new DatabaseException(this.TranslateError(ex)); 
            }
            catch (Exception ex)
            {
                this.SetLastError(ex.Message); throw;
            }
        }

        /// <summary>
        /// Copies the columns named in psNames, in that order and with DBNull turned into null,
        /// into a fresh array per row for psFunc; e.g. names {id, name} give two elements per row.
        /// A false return stops reading, and the reader is left open for the caller.
        /// </summary>
        protected void ReadRows(MySqlDatabase.RowCallback psFunc, MySqlDataReader psReader, string[] psNames)
        {
            while (psReader.Read())
            {
                object[] objs = new object[psNames.Length];

                for (int j = 0; j < psNames.Length; j++)
                {
                    var dbObject = psReader[psNames[j]];
                    objs[j] = dbObject == DBNull.Value ? null : dbObject;
                }

                if (!psFunc(objs)) { break; }
            }
        }

        protected char BoolToChar(bool psValue)
        {
            return psValue ? 'y' : 'n';
        }

        /// <summary>
        /// Lowercases the input, so the match against the four table strings ignores the input's
        /// case; anything else gives false.
        /// </summary>
        protected bool IsTrueValue(string psValue)
        {
            string value = psValue.ToLower();

            if (value == StringTable.GetString199() || value == StringTable.GetString200() || value == StringTable.GetString201() || value == StringTable.GetString202()) { return true; }

            return false;
        }

        /// <summary>
        /// Any failure, including bytes that are not an image, gives null. The stream stays open
        /// because System.Drawing needs it for the life of an Image loaded from it.
        /// </summary>
        protected Image BytesToImage(byte[] psImageAsArray)
        {
            try
            {
                MemoryStream ms = new MemoryStream(psImageAsArray);
                return Image.FromStream(ms);
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// A null image gives an empty array; any other image is copied into a Bitmap and saved as
        /// JPEG whatever its original format.
        /// </summary>
        protected byte[] ImageToBytes(Image psImage)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                if (psImage != null)
                {
                    Bitmap i = new Bitmap(psImage);
                    i.Save(memoryStream, ImageFormat.Jpeg);
                }
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Maps the server error number to a fixed table message, stores it as the last error and
        /// returns it; an unlisted number, e.g. 2013, gives the generic prefix followed by 2013.
        /// </summary>
        protected string TranslateError(MySqlException psEx)
        {
            int num = psEx.Number;
            switch (num)
            {
                case 0:
                    this.SetLastError(StringTable.GetString203()); break;
                case 1042:
                    this.SetLastError(StringTable.GetString204()); break;
                case 1045:
                    this.SetLastError(StringTable.GetString205()); break;
                case 1049:
                    this.SetLastError(StringTable.GetString206()); break;
                case 1046:
                    this.SetLastError(StringTable.GetString207()); break;
                case 1048:
                    this.SetLastError(StringTable.GetString208()); break;
                case 1054:
                    this.SetLastError(StringTable.GetString209()); break;
                case 1062:
                    this.SetLastError(StringTable.GetString210()); break;
                case 1064:
                    this.SetLastError(StringTable.GetString211()); break;
                case 1146:
                    this.SetLastError(StringTable.GetString212()); break;
                default:
                    this.SetLastError(StringTable.GetString213() + psEx.Number); break;
            }

            return this.GetLastError();
        }

        /// <summary>
        /// Receives one row's values in psNames order; returning false ends ReadRows.
        /// </summary>
        protected delegate bool RowCallback(object[] values);

        protected delegate void CommandPreparer(MySqlCommand command);
    }
}
