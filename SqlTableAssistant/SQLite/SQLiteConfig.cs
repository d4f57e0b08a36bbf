/*
 * Holds a SQLite connection string built from a folder and a file name, plus journal mode and
 * auto-vacuum names that default to DELETE and NONE. The setters return the instance for chaining
 * and store the strings without checking them.
 */
using System.IO;

namespace SqlTableAssistant.SQLite
{
    public class SQLiteConfig
    {
        public string ConnectionString { get; private set; }
        public string JournalMode { get; private set; } = "DELETE";
        public string AutoVacuum { get; private set; } = "NONE";

        public SQLiteConfig(string path, string file)
        {
            ConnectionString = "Data Source=" + Path.Combine(path, file);
        }

        public SQLiteConfig SetJournalMode(string mode)
        {
            JournalMode = mode;
            return this;
        }

        public SQLiteConfig SetAutoVacuum(string mode)
        {
            AutoVacuum = mode;
            return this;
        }
    }
}
