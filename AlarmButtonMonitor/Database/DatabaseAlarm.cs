/*
 * Stores and reads alarm records in one SQLite table through the base database class. The
 * constructor registers the nested table definition. Its static columns supply the table and
 * column names that every query here is built from. GetTable and GetSingle turn rows back into
 * ItemAlarm objects by parsing each column's text. Insert and Delete write or remove rows, passing
 * values to the base class as a dictionary keyed by column name.
 */
using System;
using System.Data.SQLite;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AlarmButtonMonitor.Events;
using CYSANIX.SqliteWrapper;


namespace AlarmButtonMonitor.Database
{
    public class DatabaseAlarm : MainDatabase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatabaseAlarm(string path, string name, SynchronousType sync, JournalMode journal, bool vacuum)
            : base(path, name, sync, journal, vacuum)
        {
            // The base constructor has already run with the path, sync, journal and vacuum
            // settings. Only then is the single table definition handed to InitDatabase.
            InitDatabase(new List<DatabaseStructure>() { new TableAlarm() });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<ItemAlarm> GetTable()
        {
            var return_l = new System.Collections.Generic.List<ItemAlarm>();

            // If any read or parse below throws, the exception is caught and the rows collected so
            // far are returned. An empty table gives an empty list, not null.
            try
            {
                string query = "select * from " + 
                    TableAlarm.TName;

                using (var reader = ExecuteSelect(query))
                {
                    while (reader.Read())
                    {
                        // Every column is read as text and then parsed, so stored values must be
                        // in a form these parsers accept. For example, AppAlarm must read as True
                        // or False, and Time must be text that DateTime.Parse understands.
                        // Location is rebuilt from its text by the GeoLocation constructor.
                        ItemAlarm temp = new ItemAlarm()
                        {
                            Index = int.Parse(
                                reader[TableAlarm.Index.ColumnName].ToString()),
                            Time = DateTime.Parse(
                                reader[TableAlarm.Time.ColumnName].ToString()),
                            AppAlarm = bool.Parse(
                                reader[TableAlarm.AppAlarm.ColumnName].ToString()),
                            DeviceID = 
                                reader[TableAlarm.DeviceID.ColumnName].ToString(),
                            Location = new GeoLocation(
                                reader[TableAlarm.Location.ColumnName].ToString()),
                        };

                        return_l.Add(temp);
                    }
                }
            }
            catch (Exception xd)
            {
            }

            return return_l;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemAlarm GetSingle(int index)
        {
            ItemAlarm return_v = null;

            try
            {
                // Index is wrapped in double quotes because INDEX is a keyword in SQLite. The
                // value is bound through the @Index parameter, not written into the SQL. For index
                // 7 the query ends in where "Index"=@Index, with the dictionary mapping Index to
                // the text 7.
                string query = "select * from " + TableAlarm.TName + " where \"" +
                    TableAlarm.Index.ColumnName + "\"=@" + TableAlarm.Index.ColumnName;

                var dict = new Dictionary<string, object>()
                {
                    { TableAlarm.Index.ColumnName, index.ToString() },
                };

                using (var reader = ExecuteSelect(query, dict))
                {
                    // Only the first matching row is used, since the loop breaks after it. If no
                    // row matches or reading throws, null is returned.
                    while (reader.Read())
                    {
                        ItemAlarm temp = new ItemAlarm();

                        temp.Index = int.Parse(
                            reader[TableAlarm.Index.ColumnName].ToString());
                        temp.Time = DateTime.Parse(
                            reader[TableAlarm.Time.ColumnName].ToString());
                        temp.AppAlarm = bool.Parse(
                            reader[TableAlarm.AppAlarm.ColumnName].ToString());
                        temp.DeviceID = 
                            reader[TableAlarm.DeviceID.ColumnName].ToString();
                        temp.Location = new GeoLocation(
                            reader[TableAlarm.Location.ColumnName].ToString());

                        return_v = temp;
                        break;
                    }
                }

            }
            catch (Exception xd)
            {
            }




            return return_v;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Insert(ItemAlarm value)
        {
            // Index is not in the column set, so the item's own Index value is never written. Time
            // and AppAlarm are stored as their ToString text, which GetTable and GetSingle later
            // parse back.
            var dictInsert = new Dictionary<string, object>()
            {
                { 
                    TableAlarm.Time.ColumnName, 
                    value.Time.ToString() 
                },

                { 
                    TableAlarm.DeviceID.ColumnName, 
                    value.DeviceID 
                },

                {
                    TableAlarm.AppAlarm.ColumnName, 
                    value.AppAlarm.ToString() 
                },

                {
                    TableAlarm.Location.ColumnName, 
                    value.Location.ToString() 
                },
            };

            // The int result is passed back unchanged from the base ExecuteInsert.
            return base.ExecuteInsert(TableAlarm.TName, dictInsert);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Delete(int index)
        {
            // The dictionary key must equal the name after @ in the query below, as in GetSingle.
            var dict = new Dictionary<string, object>()
            {
                { TableAlarm.Index.ColumnName, index.ToString() }
            };

            string query = "delete from " + TableAlarm.TName + " where \"" +
                    TableAlarm.Index.ColumnName + "\"=@" + TableAlarm.Index.ColumnName;

            // The boolean result comes directly from the base ExecuteNonQuery.
            return base.ExecuteNonQuery(query, dict);
        }


        /// <summary>
        /// Holds the table schema as static members shared by all instances, and DatabaseAlarm
        /// reads its table and column names from these statics. The setters are public, so a
        /// reassignment changes the SQL of every later query.
        /// </summary>
        public class TableAlarm : DatabaseStructure
        {
            public static string TName
            { [MethodImpl(MethodImplOptions.NoInlining)] get; 
              [MethodImpl(MethodImplOptions.NoInlining)] set;
            }

            public static DatabaseColumn Index 
            { [MethodImpl(MethodImplOptions.NoInlining)] get; 
              [MethodImpl(MethodImplOptions.NoInlining)] set; 
            }

            public static DatabaseColumn Time 
            { [MethodImpl(MethodImplOptions.NoInlining)] get; 
              [MethodImpl(MethodImplOptions.NoInlining)] set; 
            }                              

            public static DatabaseColumn AppAlarm 
            { [MethodImpl(MethodImplOptions.NoInlining)] get; 
              [MethodImpl(MethodImplOptions.NoInlining)] set; 
            }

            public static DatabaseColumn DeviceID 
            { [MethodImpl(MethodImplOptions.NoInlining)] get; 
              [MethodImpl(MethodImplOptions.NoInlining)] set; 
            }

            public static DatabaseColumn Location 
            { [MethodImpl(MethodImplOptions.NoInlining)] get; 
              [MethodImpl(MethodImplOptions.NoInlining)] set; 
            }



            [MethodImpl(MethodImplOptions.NoInlining)]
            public TableAlarm()
            {
                // The static constructor runs before this one, so TableName takes whatever TName
                // holds at construction time.
                TableName = TName;
            }


            [MethodImpl(MethodImplOptions.NoInlining)]
            static TableAlarm()
            {
                TName = "Events"; 

                // Index is the primary key that GetSingle and Delete match on. The other columns
                // are plain TEXT, apart from AppAlarm, which has a default value.
                Index = new DatabaseColumn("Index", ColumnType.INTEGER, isPrimaryKey: true);

                Time = new DatabaseColumn("Time", ColumnType.TEXT);

                AppAlarm = new DatabaseColumn("AppAlarm", ColumnType.BOOLEAN, defaultVal: "0");

                DeviceID = new DatabaseColumn("DeviceID", ColumnType.TEXT);

                Location = new DatabaseColumn("Location", ColumnType.TEXT);
            }
        }
    }
}
