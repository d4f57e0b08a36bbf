/*
 * Defines the events table schema as static table and column names that DatabaseEvents uses to
 * register the table, build its queries and read columns by name.
 */
namespace AlarmButtonMonitor.Database
{
    using System.Runtime.CompilerServices;
    using CYSANIX.SqliteWrapper;

    public partial class DatabaseEvents
    {
        public class TableEvents : DatabaseStructure
        {
            public static string TName { get; set; } = "events";

            public static DatabaseColumn Index { get; set; } = new DatabaseColumn("id", ColumnType.INTEGER, true);

            public static DatabaseColumn EventType { get; set; } = new DatabaseColumn("type", ColumnType.TEXT);

            public static DatabaseColumn Time { get; set; } = new DatabaseColumn("time", ColumnType.TEXT);

            public static DatabaseColumn Description { get; set; } = new DatabaseColumn("descr", ColumnType.TEXT);

            public static DatabaseColumn ObjectName { get; set; } = new DatabaseColumn("objname", ColumnType.TEXT);

            [MethodImpl(MethodImplOptions.NoInlining)]
            public TableEvents()
            {
                // The name is copied when the instance is built, so reassigning TName later does
                // not change an existing instance's TableName.
                TableName = TName;
            }
        }
    }
}
