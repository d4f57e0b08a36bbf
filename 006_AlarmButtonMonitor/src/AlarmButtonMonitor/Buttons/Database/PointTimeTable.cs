using SqlTableAssistant;
using System;

namespace AlarmButtonMonitor.Buttons.Database
{
    public class PointTimeTable : SchemasTable
    {
        public PointTimeTable()
        {
            this.SetTableName(nameof(PointTimeTable));

            this.AddColumn(nameof(PointTime.DeviceId)).SetType(Types.Text).IsKey();
            this.AddColumn(nameof(PointTime.Client)).SetType(Types.Integer);
            this.AddColumn(nameof(PointTime.DateTimestamp)).SetType(Types.DateTime);
            this.AddColumn(nameof(PointTime.PointIndex)).SetType(Types.Integer);
            this.AddColumn(nameof(PointTime.Description)).SetType(Types.Text);

        }
    }
}
