/*
 * Stores alarm events in one SQLite table and converts rows to ItemEvent objects and back. The
 * constructor hands the TableEvents schema to the base class before any query runs. The read
 * methods build SQL from the static table and column names in TableEvents and parse each column's
 * text into a typed field. Reads swallow every exception and return what they have gathered, while
 * Insert and Delete pass the base class results straight back.
 */
namespace AlarmButtonMonitor.Database
{
    using System;
    using System.Collections.Generic;
    using AlarmButtonMonitor.Events;
    using CYSANIX.SqliteWrapper;
    using System.Runtime.CompilerServices;

    public partial class DatabaseEvents : MainDatabase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatabaseEvents(string path, string name, SynchronousType sync, JournalMode journal, bool vacuum)
            : base(path, name, sync, journal, vacuum)
        {
            // Registers the events table structure with the base class; every query below relies
            // on the names it defines.
            InitDatabase(new List<DatabaseStructure>() { new TableEvents() });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ItemEvent> GetTable()
        {
            List<ItemEvent> result = new List<ItemEvent>();

            // Any exception, including a parse failure on a single row, ends the loop and is
            // discarded, so the caller gets only the rows read before it; an empty list can mean
            // no events or an early failure.
            try
            {
                string CommandText = "SELECT * FROM " + TableEvents.TName;
                using (var reader = ExecuteSelect(CommandText))
                {
                    while (reader.Read())
                    {
                        // Every column is read as text and parsed; Time goes through
                        // DateTime.Parse with the current culture, so it must match the text
                        // Insert wrote with DateTime.ToString.
                        ItemEvent value = new ItemEvent
                        {
                            Index = int.Parse(reader[TableEvents.Index.ColumnName].ToString()),
                            Type = EnumFromString.Parse<KnowEventsType>(reader[TableEvents.EventType.ColumnName].ToString(), KnowEventsType.Default),
                            Time = DateTime.Parse(reader[TableEvents.Time.ColumnName].ToString()),
                            Description = reader[TableEvents.Description.ColumnName].ToString(),
                            ObjectName = reader[TableEvents.ObjectName.ColumnName].ToString(),
                        };
                        result.Add(value);

                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemEvent GetSingle(int index)
        {
            ItemEvent result = null;

            try
            {
                // The index is bound as the @id parameter rather than spliced into the SQL; the
                // dictionary key omits the @ prefix.
                var comandText = "SELECT * FROM " + TableEvents.TName + " WHERE " + TableEvents.Index.ColumnName + " = @" + TableEvents.Index.ColumnName;
                var parameters = new Dictionary<string, object>()
                {
                    { TableEvents.Index.ColumnName, index.ToString() },
                };

                using (var reader = ExecuteSelect(comandText, parameters))
                {
                    // Only the first matching row is used, so result stays null when no row
                    // matches or reading fails.
                    while (reader.Read())
                    {
                        var eventItem = new ItemEvent();
                        eventItem.Index = int.Parse(reader[TableEvents.Index.ColumnName].ToString());
                        eventItem.Type = EnumFromString.Parse<KnowEventsType>(reader[TableEvents.EventType.ColumnName].ToString(), KnowEventsType.Default);
                        eventItem.Time = DateTime.Parse(reader[TableEvents.Time.ColumnName].ToString());
                        eventItem.Description = reader[TableEvents.Description.ColumnName].ToString();
                        eventItem.ObjectName = reader[TableEvents.ObjectName.ColumnName].ToString();
                        result = eventItem;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Insert(ItemEvent value)
        {
            // No Index entry is sent, so the id is left to the database; Description and
            // ObjectName must be non-null because ToString is called on them before the insert.
            var parameters = new Dictionary<string, object>()
            {
                { TableEvents.EventType.ColumnName, value.Type.ToString() },
                { TableEvents.Time.ColumnName, value.Time.ToString() },
                { TableEvents.Description.ColumnName, value.Description.ToString() },
                { TableEvents.ObjectName.ColumnName, value.ObjectName.ToString() },
            };

            return ExecuteInsert(TableEvents.TName, parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Delete(int index)
        {
            var parameters = new Dictionary<string, object>()
            {
                { TableEvents.Index.ColumnName, index.ToString() },
            };

            var comandText = "DELETE FROM " + TableEvents.TName + " WHERE " + TableEvents.Index.ColumnName + " = @" + TableEvents.Index.ColumnName;
            // Errors are not caught here, unlike the reads; the bool comes straight from
            // ExecuteNonQuery.
            return ExecuteNonQuery(comandText, parameters);
        }
    }
}
