/*
 * Stores alarm events in a single SQLite table, with helpers that read, insert, update and delete
 * its rows. The nested TableEventBuffer holds the table and column names as static values, and
 * every query here builds its SQL from them. Each read method turns rows back into BufferData
 * objects by column name. The send status is stored as the text of a bool, so reads and filters
 * match that exact text. Times go through DateTime.ToString and DateTime.Parse, so both depend on
 * the current culture being the same when a row is written and read.
 */
using CYSANIX.SqliteWrapper;
using EVBEBEX.Buffers.Surgard;
using System;
using System.Collections.Generic;

namespace EVBEBEX.Buffers.Database
{
    public class DatabaseBufferSurgard : CYSANIX.SqliteWrapper.MainDatabase
    {
        /// <summary>
        /// Passes the connection settings to the base class; by default synchronous writes are off,
        /// the journal is kept in memory and vacuum is on. It then gives InitDatabase a list whose
        /// only entry is the event table's definition.
        /// </summary>
        public DatabaseBufferSurgard(string path,
                                     string name,
                                     SynchronousType synchronous = SynchronousType.Off,
                                     JournalMode mode = JournalMode.MEMORY,
                                     bool vacuum = true) : base(path, name, synchronous, mode, vacuum)
        {
            var creats = new List<CYSANIX.SqliteWrapper.DatabaseStructure> { new TableEventBuffer() };
            InitDatabase(creats);
        }

        /// <summary>
        /// Returns every row in the table. If any exception is thrown, such as a parse failure on
        /// one row, the catch returns only the rows read up to that point, and an empty list if the
        /// query itself fails.
        /// </summary>
        public List<BufferData> GetTable()
        {
            var list = new List<BufferData>();
            try
            {
                // Every column is read by name below, so the order of columns in SELECT * does not
                // matter.
                string command = @"SELECT * FROM " + TableEventBuffer.TName;
                using (var reader = ExecuteSelect(command))
                {
                    while (reader.Read())
                    {
                        // Each value is read as text and parsed back. SendSuccess must hold "True"
                        // or "False" for bool.Parse, and TimeAdd must parse in the current
                        // culture, or the catch ends the loop.
                        var buffer = new BufferData
                        {
                            Index = int.Parse(reader[TableEventBuffer.Index.ColumnName].ToString()),
                            ThreadIndex = int.Parse(reader[TableEventBuffer.ThreadIndex.ColumnName].ToString()),
                            EventIndex = int.Parse(reader[TableEventBuffer.EventIndex.ColumnName].ToString()),
                            Line = reader[TableEventBuffer.Line.ColumnName].ToString(),
                            Receiver = reader[TableEventBuffer.Receiver.ColumnName].ToString(),
                            Number = reader[TableEventBuffer.Number.ColumnName].ToString(),
                            Code = reader[TableEventBuffer.Code.ColumnName].ToString(),
                            Section = reader[TableEventBuffer.Section.ColumnName].ToString(),
                            Zone = reader[TableEventBuffer.Zone.ColumnName].ToString(),
                            IsSendSuccess = bool.Parse(reader[TableEventBuffer.SendSuccess.ColumnName].ToString()),
                            TimeAdd = DateTime.Parse(reader[TableEventBuffer.TimeAdd.ColumnName].ToString())
                        };
                        list.Add(buffer);
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }
        /// <summary>
        /// Returns the rows whose SendSuccess text equals value.ToString(), so true matches "True"
        /// and false matches "False". As in GetTable, an exception returns only the rows read so
        /// far.
        /// </summary>
        public List<BufferData> GetTableWithStatus(bool value)
        {
            var list = new List<BufferData>();
            try
            {
                string command = @"SELECT * FROM " + TableEventBuffer.TName +
                    @" WHERE " + TableEventBuffer.SendSuccess.ColumnName +
                    @" = @" + TableEventBuffer.SendSuccess.ColumnName;
                // The dictionary key is the placeholder name without its "@"; the bool is bound as
                // text so it matches how Insert stores it.
                var par = new Dictionary<string, object> { { TableEventBuffer.SendSuccess.ColumnName, value.ToString() } };
                using (var reader = ExecuteSelect(command, par))
                {
                    while (reader.Read())
                    {
                        var buffer = new BufferData
                        {
                            Index = int.Parse(reader[TableEventBuffer.Index.ColumnName].ToString()),
                            ThreadIndex = int.Parse(reader[TableEventBuffer.ThreadIndex.ColumnName].ToString()),
                            EventIndex = int.Parse(reader[TableEventBuffer.EventIndex.ColumnName].ToString()),
                            Line = reader[TableEventBuffer.Line.ColumnName].ToString(),
                            Receiver = reader[TableEventBuffer.Receiver.ColumnName].ToString(),
                            Number = reader[TableEventBuffer.Number.ColumnName].ToString(),
                            Code = reader[TableEventBuffer.Code.ColumnName].ToString(),
                            Section = reader[TableEventBuffer.Section.ColumnName].ToString(),
                            Zone = reader[TableEventBuffer.Zone.ColumnName].ToString(),
                            IsSendSuccess = bool.Parse(reader[TableEventBuffer.SendSuccess.ColumnName].ToString()),
                            TimeAdd = DateTime.Parse(reader[TableEventBuffer.TimeAdd.ColumnName].ToString())
                        };
                        list.Add(buffer);
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }
       
        /// <summary>
        /// Looks up a row by its id. Returns null when no row matches or when anything throws.
        /// </summary>
        public BufferData GetSingle(int index)
        {
            BufferData buffer = null;
            try
            {
                string command = @"SELECT * FROM " + TableEventBuffer.TName +
                    @" WHERE id = " + @"@id";
                // The id is bound as a string, while the column was declared INTEGER.
                var par = new Dictionary<string, object> { { "id", index.ToString() } };
                using (var reader = ExecuteSelect(command, par))
                {
                    // Only the first row is used; the break stops the loop after it, so a second
                    // matching row is ignored.
                    while (reader.Read())
                    {
                        buffer = new BufferData
                        {
                            Index = int.Parse(reader[TableEventBuffer.Index.ColumnName].ToString()),
                            ThreadIndex = int.Parse(reader[TableEventBuffer.ThreadIndex.ColumnName].ToString()),
                            EventIndex = int.Parse(reader[TableEventBuffer.EventIndex.ColumnName].ToString()),
                            Line = reader[TableEventBuffer.Line.ColumnName].ToString(),
                            Receiver = reader[TableEventBuffer.Receiver.ColumnName].ToString(),
                            Number = reader[TableEventBuffer.Number.ColumnName].ToString(),
                            Code = reader[TableEventBuffer.Code.ColumnName].ToString(),
                            Section = reader[TableEventBuffer.Section.ColumnName].ToString(),
                            Zone = reader[TableEventBuffer.Zone.ColumnName].ToString(),
                            IsSendSuccess = bool.Parse(reader[TableEventBuffer.SendSuccess.ColumnName].ToString()),
                            TimeAdd = DateTime.Parse(reader[TableEventBuffer.TimeAdd.ColumnName].ToString())
                        };
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return buffer;
        }

        /// <summary>
        /// Writes every field except the id. The result of ExecuteInsert is returned unchanged;
        /// BufferManager.Add treats a positive value as the new row's id. AttemptToSend has no
        /// column, so it is not stored.
        /// </summary>
        public int Insert(BufferData value)
        {
            // The bool and the DateTime are converted to strings here, and the read methods parse
            // these same strings back.
            var temp = new Dictionary<string, object>
            {
                {TableEventBuffer.ThreadIndex.ColumnName, value.ThreadIndex},
                {TableEventBuffer.EventIndex.ColumnName, value.EventIndex},
                {TableEventBuffer.Line.ColumnName, value.Line},
                {TableEventBuffer.Receiver.ColumnName, value.Receiver},
                {TableEventBuffer.Number.ColumnName, value.Number},
                {TableEventBuffer.Code.ColumnName, value.Code },
                {TableEventBuffer.Section.ColumnName, value.Section },
                {TableEventBuffer.Zone.ColumnName, value.Zone },
                {TableEventBuffer.SendSuccess.ColumnName, value.IsSendSuccess.ToString()},
                {TableEventBuffer.TimeAdd.ColumnName, value.TimeAdd.ToString()},
            };
            return ExecuteInsert(TableEventBuffer.TName, temp);
        }

        /// <summary>
        /// Sets the SendSuccess text of the row with the given id and returns the result of
        /// ExecuteNonQuery.
        /// </summary>
        public bool UpdateStatus(int index, bool status)
        {
            // The keys match the @id and @SendSuccess placeholders in the command.
            var temp = new Dictionary<string, object>
            {
                {"id", index.ToString()},
                {TableEventBuffer.SendSuccess.ColumnName, status.ToString()},
            };
            string command = @"UPDATE " + TableEventBuffer.TName +
                             @" SET " +
                             TableEventBuffer.SendSuccess.ColumnName + @" = @" + TableEventBuffer.SendSuccess.ColumnName +
                             @" WHERE id = @id";
            return ExecuteNonQuery(command, temp);
        }
        /// <summary>
        /// Deletes the row with the given id.
        /// </summary>
        public bool Delete(int index)
        {
            var temp = new Dictionary<string, object> { { "id", index.ToString() } };
            string command = @"DELETE FROM " + TableEventBuffer.TName +
                             @" WHERE id = @id";
            return ExecuteNonQuery(command, temp);
        }
        /// <summary>
        /// Deletes every row whose SendSuccess text equals status.ToString(); BufferManager calls
        /// it with true to drop rows that were sent.
        /// </summary>
        public bool DeleteWithStatus(bool status)
        {
            var temp = new Dictionary<string, object> { { TableEventBuffer.SendSuccess.ColumnName, status.ToString() } };
            string command = @"DELETE FROM " + TableEventBuffer.TName +
                @" WHERE " + TableEventBuffer.SendSuccess.ColumnName + @" = @" + TableEventBuffer.SendSuccess.ColumnName;
            return ExecuteNonQuery(command, temp);
        }
        /// <summary>
        /// 表定义
        /// </summary>
        public class TableEventBuffer : DatabaseStructure
        {
            /// <summary>
            /// The table name and the column objects are static, so all instances and every query
            /// here share one schema.
            /// </summary>
            public static string TName { get; set; }
            public static DatabaseColumn Index { get; set; }
            public static DatabaseColumn ThreadIndex { get; set; }
            public static DatabaseColumn EventIndex { get; set; }
            public static DatabaseColumn Line { get; set; }
            public static DatabaseColumn Receiver { get; set; }
            public static DatabaseColumn Number { get; set; }
            public static DatabaseColumn Code { get; set; }
            public static DatabaseColumn Section { get; set; }
            public static DatabaseColumn Zone { get; set; }
            public static DatabaseColumn SendSuccess { get; set; }
            public static DatabaseColumn TimeAdd { get; set; }

            /// <summary>
            /// The static constructor has run before this line, so TName is already set when it is
            /// copied into TableName.
            /// </summary>
            public TableEventBuffer()
            {
                base.TableName = TName;
            }

            /// <summary>
            /// Runs once, before the first use of the type, and sets the names that the SQL strings
            /// in the outer class depend on.
            /// </summary>
            static TableEventBuffer()
            {
                TName = "EventBuffer";
                // The id column is the primary key, and Insert supplies no value for it.
                Index = new DatabaseColumn("id", ColumnType.INTEGER, isPrimaryKey: true);
                ThreadIndex = new DatabaseColumn("ThreadIndex", ColumnType.INTEGER);
                EventIndex = new DatabaseColumn("EventIndex", ColumnType.INTEGER);
                Line = new DatabaseColumn("Line", ColumnType.TEXT);
                Receiver = new DatabaseColumn("Receiver", ColumnType.TEXT);
                Number = new DatabaseColumn("Number", ColumnType.TEXT);
                Code = new DatabaseColumn("Code", ColumnType.TEXT);
                Section = new DatabaseColumn("Section", ColumnType.TEXT);
                Zone = new DatabaseColumn("Zone", ColumnType.TEXT);
                // SendSuccess is a TEXT column and holds bool.ToString() values, not numbers.
                SendSuccess = new DatabaseColumn("SendSuccess", ColumnType.TEXT);
                TimeAdd = new DatabaseColumn("TimeAdd", ColumnType.TEXT);
            }
        }
    }
}
