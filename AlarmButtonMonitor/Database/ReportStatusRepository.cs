/*
 * Opens the SQLite report database under PathHelper.PathData and makes sure the report table
 * exists. It then reads and inserts ReportStatus rows through the Dommel mapping.
 */
using AlarmButtonMonitor.Utils;
using SqlTableAssistant.Dommel;
using SqlTableAssistant.Interface;
using SqlTableAssistant.SQLite;
using System;
using System.Collections.Generic;

namespace AlarmButtonMonitor.Database
{
    public class ReportStatusRepository : DatabaseSqlite
    {
        public ReportStatusRepository()
        {
            // The fluent mapping is initialised before the table is set up or queried.
            FluentMapperConfig.Initialize();
            var config = new SQLiteConfig(PathHelper.PathData, GetString(25078))
                .SetJournalMode(GetString(25096))
                .SetAutoVacuum(GetString(25112));
            this.SetConfig(config);
            InitTables(new[] { new ReportStatusTable() });
        }

        public IEnumerable<ReportStatus> GetReports()
        {
            return this.GetAll<ReportStatus>();
        }

        public ReportStatus AddReport(ReportStatus value)
        {
            long index = this.InsertAsIndex(value);
            // A non-positive id counts as a failed insert. The caller gets null, and value is left
            // unchanged.
            if (index <= 0)
            {
                return null;
            }
            // The long row id is narrowed to int to fit the Index property.
            value.Index = (int)index;
            return value;
        }

        static string GetString(int id)
        {
            return Strings.Get(id);
        }
    }
}
