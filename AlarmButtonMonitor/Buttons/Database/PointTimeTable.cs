/*
 * Declares the SQL table that stores PointTime records, with one column per property and Index as
 * the key.
 */
using SqlTableAssistant;
using System;

namespace AlarmButtonMonitor.Buttons.Database
{
    public class PointTimeTable : SchemasTable
    {
        public PointTimeTable()
        {
            this.SetTableName("PointTimes");

            // Column names come from nameof, so renaming a PointTime property changes the column
            // name this schema expects.
            this.AddColumn(nameof(PointTime.Index)).SetType(Types.Integer).IsKey();
            this.AddColumn(nameof(PointTime.ButtonID)).SetType(Types.Integer);
            this.AddColumn(nameof(PointTime.IsControl)).SetType(Types.Integer);
            // Days is the only text column; the two DateTime columns below hold timestamps, and
            // the other values are integers.
            this.AddColumn(nameof(PointTime.Days)).SetType(Types.Text);
            this.AddColumn(nameof(PointTime.TimeStart)).SetType(Types.Integer);
            this.AddColumn(nameof(PointTime.TimeStop)).SetType(Types.Integer);
            this.AddColumn(nameof(PointTime.Interval)).SetType(Types.Integer);
            this.AddColumn(nameof(PointTime.TimeToCheck)).SetType(Types.DateTime);
            this.AddColumn(nameof(PointTime.LastReport)).SetType(Types.DateTime);
        }
    }
}
