/*
 * Tells Dapper's Dommel mapping how each ButtonDto property lands in a column of the AppUsers
 * table, since several property names differ from their columns (Name, DeviceID, Enabled, Zone,
 * Adds). These column names must match the ones ButtonTable creates.
 */
using Dapper.FluentMap.Dommel.Mapping;
using System;

namespace AlarmButtonMonitor.Buttons.Database
{
    public class ButtonMap : DommelEntityMap<ButtonDto>
    {
        public ButtonMap ()
        {
            // map columns
            Map(x => x.Number).ToColumn("Number", true);
            Map(x => x.Phone1).ToColumn("Phone1", true);
            Map(x => x.Phone2).ToColumn("Phone2", true);
            Map(x => x.PointReport).ToColumn("PointReport", true);
            Map(x => x.Name).ToColumn("Device_name", true);
            // Index is both the key and an identity column, so its value is generated by the
            // database on insert; it maps to the integer key column in ButtonTable.
            Map(x => x.Index).IsIdentity().IsKey().ToColumn("Phone_index_number", true);
            Map(x => x.City).ToColumn("City", true);
            Map(x => x.DeviceID).ToColumn("Device_number", true);
            Map(x => x.IsApp).ToColumn("isAPP", true);
            Map(x => x.SendEvents).ToColumn("Event_type", true);
            Map(x => x.Enabled).ToColumn("IsOpen", true);
            Map(x => x.Zone).ToColumn("Group_index_number", true);
            Map(x => x.Adds).ToColumn("Device_Tips", true);

            // map database table name
            ToTable("AppUsers");
        }
    }
}
