/*
 * Maps alarm and report history records to two SQLite tables through the MainDatabase base class.
 * The nested TableAlarm and TableReport classes hold the table names and column definitions as
 * static properties, and every query, parameter key and reader lookup here takes its column name
 * from them. Alarm rows can be listed, fetched by index, inserted and deleted, while report rows
 * can be listed, inserted and deleted. The insert methods supply no _Index value and write times,
 * locations and the fail flag as text. The read methods parse these strings back, so reads depend
 * on the forms the inserts write.
 */
using AlarmButtonMonitorClient.Model;
using CYSANIX.SqliteWrapper;
using System;
using System.Data.SQLite;
using System.Collections.Generic;

namespace AlarmButtonMonitorClient
{
    public class DatabaseAlarm : MainDatabase
    {
        /// <summary>
        /// Passes the connection settings to MainDatabase, then hands both table definitions to
        /// InitDatabase; every method below builds SQL against the Alarm and Report tables these
        /// definitions name.
        /// </summary>
        public DatabaseAlarm(string path, string name, SynchronousType sync, JournalMode journal, bool vacuum)
            : base(path, name, sync, journal, vacuum)
        {
            InitDatabase(new List<DatabaseStructure>() { new TableAlarm(), new TableReport() });
        }

        /// <summary>
        /// Column set for the Alarm table. The properties are static, so they are shared by every
        /// DatabaseAlarm object in the process and a change to one is seen by all.
        /// </summary>
        public class TableAlarm : DatabaseStructure
        {
            /// <summary>
            /// Tên của Table alarm
            /// </summary>
            public static string TName { get; set; } = "Alarm";

            /// <summary>
            /// Index Column Structure
            /// </summary>
            public static DatabaseColumn Index { get; set; } = new DatabaseColumn("_Index", ColumnType.INTEGER, true);

            /// <summary>
            /// TimeAlarm Column Structure
            /// </summary>
            public static DatabaseColumn Time { get; set; } = new DatabaseColumn("Time", ColumnType.TEXT);

            /// <summary>
            /// DeviceID Column Structure
            /// </summary>
            public static DatabaseColumn DeviceID { get; set; } = new DatabaseColumn("DeviceID", ColumnType.TEXT);

            /// <summary>
            /// Name Column Structure
            /// </summary>
            public static DatabaseColumn Name { get; set; } = new DatabaseColumn("Name", ColumnType.TEXT);

            /// <summary>
            /// Location Column Structure
            /// </summary>
            public static DatabaseColumn Location { get; set; } = new DatabaseColumn("Location", ColumnType.TEXT);

            /// <summary>
            /// TableName is set from the static TName, so the structure given to InitDatabase and
            /// the SQL text built in the methods below use the same name.
            /// </summary>
            public TableAlarm() : base()
            {
                // Thiết lập tên bảng
                TableName = TName;
            }
        }
        /// <summary>
        /// Column set for the Report table, laid out like Alarm but with a BOOLEAN IsFail column
        /// instead of Location; its DeviceID column holds a report's Phone value.
        /// </summary>
        public class TableReport : DatabaseStructure
        {
            /// <summary>
            /// Tên của Table report
            /// </summary>
            public static string TName { get; set; } = "Report";

            /// <summary>
            /// Index Column Structure
            /// </summary>
            public static DatabaseColumn Index { get; set; } = new DatabaseColumn("_Index", ColumnType.INTEGER, true);

            /// <summary>
            /// TimeReport Column Structure
            /// </summary>
            public static DatabaseColumn Time { get; set; } = new DatabaseColumn("Time", ColumnType.TEXT);

            /// <summary>
            /// DeviceID Column Structure
            /// </summary>
            public static DatabaseColumn DeviceID { get; set; } = new DatabaseColumn("DeviceID", ColumnType.TEXT);

            /// <summary>
            /// Name Column Structure
            /// </summary>
            public static DatabaseColumn Name { get; set; } = new DatabaseColumn("Name", ColumnType.TEXT);

            /// <summary>
            /// IsFail Column Structure
            /// </summary>
            public static DatabaseColumn IsFail { get; set; } = new DatabaseColumn("IsFail", ColumnType.BOOLEAN);

            public TableReport() : base()
            {
                // Thiết lập tên bảng
                TableName = TName;
            }
        }
        /// <summary>
        /// Lấy tất cả nội dung trong Table alarm
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<AlarmHistoryItem> GetTableAlarm()
        {
            // The list is created before the try, so the caller gets an empty list rather than
            // null when the query fails before any row is read.
            var temp = new List<AlarmHistoryItem>();
            try
            {
                // Viết câu lệnh truy vấn
                string querry = "SELECT * from " + TableAlarm.TName;
                // Thực hiện lấy dữ liệu ở đây
                using (var cursor = ExecuteSelect(querry))
                {
                    // Rows are converted one at a time; if a parse throws, the empty catch ends
                    // the loop and the rows already added are still returned.
                    while (cursor.Read())
                    {
                        // _Index is parsed from its text form. Time goes through DateTime.Parse
                        // under the current culture, which is the same culture InsertAlarm uses
                        // when it writes TimeAlarm.ToString(). Location is rebuilt from the text
                        // InsertAlarm stored with Location.ToString().
                        var item = new AlarmHistoryItem()
                        {
                            Index = int.Parse(cursor[TableAlarm.Index.ColumnName].ToString()),
                            TimeAlarm = DateTime.Parse(cursor[TableAlarm.Time.ColumnName].ToString()),
                            DeviceID = cursor[TableAlarm.DeviceID.ColumnName].ToString(),
                            Name = cursor[TableAlarm.Name.ColumnName].ToString(),
                            Location = new GeoLocation(cursor[TableAlarm.Location.ColumnName].ToString())
                        };
                        temp.Add(item);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Empty when the table has no rows or the first row fails to convert.
            return temp;
        }

        /// <summary>
        /// Lấy thông tin ở dòng index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AlarmHistoryItem GetSingleAlarm(int index)
        {
            // Stays null when no row matches the index or when any step inside the try throws.
            AlarmHistoryItem temp = null;
            try
            {
            // Lấy dữ liệu
                string querry = "SELECT * from " + TableAlarm.TName + " where " + TableAlarm.Index.ColumnName + "=@" + TableAlarm.Index.ColumnName;
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // The key has no @ prefix while the SQL uses @_Index; for index 5 the query text
                // is "SELECT * from Alarm where _Index=@_Index" with the string "5" stored under
                // the key "_Index".
                parameters.Add(TableAlarm.Index.ColumnName, index.ToString());
                // The using block disposes the cursor even when the break below or an exception
                // leaves the loop early.
                using (var cursor = ExecuteSelect(querry, parameters))
                {
                    // Only the first matching row is converted; the break leaves the loop after
                    // it.
                    while (cursor.Read())
                    {   
                        var item = new AlarmHistoryItem();
                        item.Index = int.Parse(cursor[TableAlarm.Index.ColumnName].ToString());
                        item.TimeAlarm = DateTime.Parse(cursor[TableAlarm.Time.ColumnName].ToString());
                        item.DeviceID = cursor[TableAlarm.DeviceID.ColumnName].ToString();
                        item.Name = cursor[TableAlarm.Name.ColumnName].ToString();
                        item.Location = new GeoLocation(cursor[TableAlarm.Location.ColumnName].ToString());
                        temp = item;                  
                        break;
                    }
                }
            }
            catch
            {
            }
            // Callers must check for null, which stands for both "not found" and "failed to read".
            return temp;
        }

        /// <summary>
        /// Thêm một kết quả vào báo thức
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int InsertAlarm(AlarmHistoryItem value)
        {
            // Tạo giá trị insert
            var parameters = new Dictionary<string, object>()
            {
                { TableAlarm.Time.ColumnName, value.TimeAlarm.ToString() },
                { TableAlarm.DeviceID.ColumnName, value.DeviceID},
                { TableAlarm.Name.ColumnName, value.Name },
                { TableAlarm.Location.ColumnName, value.Location.ToString() }
            };
            // Trả về kết quả
            return ExecuteInsert(TableAlarm.TName, parameters);
        }

        /// <summary>
        /// Xóa dòng có index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DeleteAlarm(int index)
        {
            // The index goes in as text under the bare column name, matching the @_Index
            // placeholder in the statement below.
            var parameters = new Dictionary<string, object>()
            {
                { TableAlarm.Index.ColumnName, index.ToString() }
            };
            string querry = "Delete from " + TableAlarm.TName + " where " + TableAlarm.Index.ColumnName + "=@" + TableAlarm.Index.ColumnName;
            // Returns ExecuteNonQuery's result unchanged; unlike the read methods this has no
            // try/catch, so any exception reaches the caller.
            return ExecuteNonQuery(querry, parameters);
        }

        /// <summary>
        /// Lấy tất cả nội dung trong Table report
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ReportHistoryItem> GetTableReport()
        {
            // As in GetTableAlarm, an empty list rather than null comes back when the query fails.
            List<ReportHistoryItem> temp = new List<ReportHistoryItem>();
            try
            {
                // Viết câu lệnh truy vấn
                string querry = "SELECT * from " + TableReport.TName;
                // Thực hiện lấy dữ liệu ở đây
                using (var cursor = ExecuteSelect(querry))
                {
                    // Any exception while reading a row stops the loop, and the catch below lets
                    // the rows gathered so far be returned.
                    while (cursor.Read())
                    {
                        // Phone is read from the DeviceID column. IsFail is cast straight to bool,
                        // so the reader must hand back a boolean for that column; InsertReport
                        // writes true as "1" and false as "0". If this cast or a parse throws, the
                        // rows read before it are still returned.
                        var item = new ReportHistoryItem()
                        {
                            Index = int.Parse(cursor[TableReport.Index.ColumnName].ToString()),
                            TimeReport = DateTime.Parse(cursor[TableReport.Time.ColumnName].ToString()),
                            Phone = cursor[TableReport.DeviceID.ColumnName].ToString(),
                            Name = cursor[TableReport.Name.ColumnName].ToString(),
                            IsFail = (bool)cursor[TableReport.IsFail.ColumnName],
                        };
                        // Rows are added in the order the reader returns them; no ORDER BY is
                        // given in the query.
                        temp.Add(item);
                    }
                }
            }
            catch
            {
            }
            // Empty when the Report table has no rows or its first row fails to convert.
            return temp;
        }
        /// <summary>
        /// Thêm một kết quả vào báo cáo
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int InsertReport(ReportHistoryItem value)
        {
            // Tạo giá trị insert
            var parameters = new Dictionary<string, object>()
            {
                { TableReport.Time.ColumnName, value.TimeReport.ToString() },
                { TableReport.DeviceID.ColumnName, value.Phone},
                { TableReport.Name.ColumnName, value.Name },
                { TableReport.IsFail.ColumnName, value.IsFail?"1":"0" },
            };
            // Trả về kết quả
            return ExecuteInsert(TableReport.TName, parameters);
        }

        /// <summary>
        /// Xóa dòng có index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DeleteReport(int index)
        {
            // Same parameter form as DeleteAlarm: the index as text under the key "_Index".
            var parameters = new Dictionary<string, object>()
            {
                { TableReport.Index.ColumnName, index.ToString() }
            };
            // For index 3 this is "Delete from Report where _Index=@_Index" with "3" stored under
            // the key "_Index"; the Alarm table is not touched.
            string querry = "Delete from " + TableReport.TName + " where " + TableReport.Index.ColumnName + "=@" + TableReport.Index.ColumnName;
            // ExecuteNonQuery's result is returned as is, and exceptions are not caught here.
            return ExecuteNonQuery(querry, parameters);
        }
    }
}
