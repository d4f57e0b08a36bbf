using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using SqlTableAssistant.Interface;

namespace SqlTableAssistant.SQLite
{
    /// <summary>
    /// SQLite database file; each call opens its own connection
    /// </summary>
    public class DatabaseSqlite : IDatabaseConnection
    {
        private SQLiteConfig Config;

        /// <summary>
        /// The caller owns the open connection and must dispose it.
        /// </summary>
        public IDbConnection GetConnection()
        {
            // SetConfig must run first: Config is null until then.
            var connection = new SQLiteConnection(Config.ConnectionString + ";Journal Mode=" + Config.JournalMode);
            connection.Open();
            return connection;
        }

        public void SetConfig(SQLiteConfig config)
        {
            Config = config;
            // auto_vacuum takes effect only before the first table is created and before the file is in WAL mode,
            // so this connection opens without the journal mode that GetConnection gives
            using (var connection = new SQLiteConnection(config.ConnectionString))
            {
                connection.Open();
                connection.Execute("PRAGMA auto_vacuum = " + config.AutoVacuum + "; PRAGMA journal_mode = " + config.JournalMode);
            }
        }

        /// <summary>
        /// CREATE TABLE IF NOT EXISTS leaves an existing table as it is, so columns added to a
        /// schema later are not added to it.
        /// </summary>
        public void InitTables(IEnumerable<SchemasTable> tables)
        {
            using (var connection = GetConnection())
                foreach (var table in tables)
                    connection.Execute("CREATE TABLE IF NOT EXISTS \"" + table.TableName + "\" (" + string.Join(", ", table.Columns) + ")");
        }
    }
}
