/*
 * The enum names are written verbatim into SQL and the connection string by MainDatabase.
 */
namespace CYSANIX.SqliteWrapper
{
    public enum ColumnType
    {
        INTEGER,
        TEXT,
        BOOLEAN
    }

    public enum SynchronousType
    {
        Off,
        Normal
    }

    public enum JournalMode
    {
        MEMORY,
        WAL
    }
}
