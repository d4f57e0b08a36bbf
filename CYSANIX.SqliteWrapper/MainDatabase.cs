/*
 * Wraps one SQLite file, opening a new connection for each call from a connection string fixed in
 * the constructor. CreateCommand opens that connection and binds each dictionary entry as a
 * parameter named @ plus its key. The caller then owns the connection: ExecuteInsert and
 * ExecuteNonQuery dispose it, and ExecuteSelect hands it to the reader. InitDatabase turns table
 * descriptions found by reflection into CREATE TABLE statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;

namespace CYSANIX.SqliteWrapper
{
    /// <summary>
    /// SQLite database file; each call opens its own connection with the settings given
    /// </summary>
    public class MainDatabase
    {
        private readonly string ConnectionString;

        public MainDatabase(string path, string name, SynchronousType synchronous, JournalMode mode, bool vacuum)
        {
            // For example, path data, name app.db, Normal and WAL give Data Source= followed by
            // the combined path, then ;Synchronous=Normal;Journal Mode=WAL, with the enum names
            // written as they are.
            ConnectionString = "Data Source=" + System.IO.Path.Combine(path, name) +
                               ";Synchronous=" + synchronous + ";Journal Mode=" + mode;
            // On an existing database, auto_vacuum FULL takes effect only after a VACUUM, so both
            // run whenever vacuum is set. The boolean result here is ignored.
            if (vacuum)
                ExecuteNonQuery("PRAGMA auto_vacuum = FULL; VACUUM", null);
        }

        private SQLiteCommand CreateCommand(string sql, Dictionary<string, object> values)
        {
            var connection = new SQLiteConnection(ConnectionString);
            connection.Open();
            var command = new SQLiteCommand(sql, connection);
            if (values != null)
                foreach (var value in values)
                    command.Parameters.AddWithValue("@" + value.Key, value.Value);
            return command;
        }

        public void InitDatabase(List<DatabaseStructure> tables)
        {
            foreach (var table in tables)
            {
                // Columns are the derived type's public static DatabaseColumn properties. For
                // example, new DatabaseColumn("id", ColumnType.INTEGER, true) gives "id" INTEGER
                // PRIMARY KEY, and a default of 0 adds DEFAULT '0'.
                var columns = table.GetType().GetProperties(BindingFlags.Public | BindingFlags.Static)
                    .Where(o => o.PropertyType == typeof(DatabaseColumn))
                    .Select(o => (DatabaseColumn)o.GetValue(null))
                    .Select(o => "\"" + o.ColumnName + "\" " + o.Type +
                                 (o.IsPrimaryKey ? " PRIMARY KEY" : "") +
                                 (o.DefaultValue != null ? " DEFAULT '" + o.DefaultValue + "'" : ""));
                // IF NOT EXISTS leaves an existing table untouched, so columns added to a
                // description later are not added to the table.
                ExecuteNonQuery("CREATE TABLE IF NOT EXISTS \"" + table.TableName + "\" (" + string.Join(", ", columns) + ")", null);
            }
        }

        public SQLiteDataReader ExecuteSelect(string sql, Dictionary<string, object> values = null)
        {
            // CloseConnection makes disposing the reader close its connection, so the caller must
            // dispose the reader.
            return CreateCommand(sql, values).ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Inserts a row, gives its id (-1 on failure)
        /// </summary>
        public int ExecuteInsert(string table, Dictionary<string, object> values)
        {
            // Keys serve as both column names and parameter names: keys name and age give INSERT
            // INTO "t" ("name", "age") VALUES (@name, @age). The following last_insert_rowid() on
            // the same connection returns the new row's id. A null dictionary throws here, before
            // the try.
            string sql = "INSERT INTO \"" + table + "\" (" + string.Join(", ", values.Keys.Select(o => "\"" + o + "\"")) +
                         ") VALUES (" + string.Join(", ", values.Keys.Select(o => "@" + o)) + "); SELECT last_insert_rowid()";
            try
            {
                using (var command = CreateCommand(sql, values))
                using (command.Connection)
                    return Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception)
            {
                // Any exception gives -1, for example an empty dictionary producing invalid SQL,
                // or an id beyond the int range in Convert.ToInt32.
                return -1;
            }
        }

        /// <summary>
        /// Runs a command, true when it changed a row
        /// </summary>
        public bool ExecuteNonQuery(string sql, Dictionary<string, object> values)
        {
            try
            {
                using (var command = CreateCommand(sql, values))
                using (command.Connection)
                    return command.ExecuteNonQuery() > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
