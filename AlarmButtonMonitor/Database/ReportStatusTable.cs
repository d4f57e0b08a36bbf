/*
 * Describes the report table's schema for SqlTableAssistant, giving each column its type. It uses
 * the same table and column name lookups as ReportStatusMap, with the index column as key.
 */
using SqlTableAssistant;
using SqlTableAssistant.SQLite;

namespace AlarmButtonMonitor.Database
{
    public class ReportStatusTable : SchemasTable
    {
        public ReportStatusTable()
        {
            this.SetTableName(GetString(24982));
            this.AddColumn(GetString(25018)).SetType(GetString(25124)).IsKey();
            this.AddColumn(GetString(25026)).SetType(GetString(25142));
            this.AddColumn(GetString(25040)).SetType(GetString(25154));
            this.AddColumn(GetString(25058)).SetType(GetString(25172));
        }

        static string GetString(int id)
        {
            return Strings.Get(id);
        }
    }
}
