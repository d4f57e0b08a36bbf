/*
 * Maps each ReportStatus property to a column of the report table for Dommel. The table and column
 * names come from Strings.Get lookups that ReportStatusTable also uses.
 */
using System;
using System.Linq;

namespace AlarmButtonMonitor.Database
{
    public class ReportStatusMap : Dapper.FluentMap.Dommel.Mapping.DommelEntityMap<ReportStatus>
    {
        public ReportStatusMap()
        {
            this.ToTable(GetString(24982));
            // Index is the identity key, so inserts let the database generate its value.
            this.Map(e => e.Index).ToColumn(GetString(25018), true).IsKey().IsIdentity();
            this.Map(e => e.Phone).ToColumn(GetString(25026), true);
            this.Map(e => e.IsFail).ToColumn(GetString(25040), true);
            this.Map(e => e.TimeAdd).ToColumn(GetString(25058), true);
        }

        static string GetString(int id)
        {
            return Strings.Get(id);
        }
    }
}
