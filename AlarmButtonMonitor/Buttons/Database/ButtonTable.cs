/*
 * Describes the AppUsers table for SqlTableAssistant to create; column names must stay in step
 * with ButtonMap, which maps ButtonDto onto the same columns.
 */
using SqlTableAssistant;

namespace AlarmButtonMonitor.Buttons.Database
{
    public class ButtonTable : SchemasTable
    {
        public ButtonTable ()
        {
            // add columns for building database table
            AddColumn("Phone_index_number").SetType("integer").IsKey();
            AddColumn("Phone1").SetType("text").SetDefault("");
            AddColumn("Phone2").SetType("text").SetDefault("");
            AddColumn("Number").SetType("text").SetDefault("");
            AddColumn("Device_name").SetType("text");
            AddColumn("City").SetType("text");
            AddColumn("Device_number").SetType("text");
            // Rows inserted without a zone fall into the group named Default.
            AddColumn("Group_index_number").SetType("text").SetDefault("Default");
            // Integer flags default to 1 here, at Event_type and at IsOpen, so new rows are app
            // users, send events and are enabled unless set otherwise.
            AddColumn("isAPP").SetType("integer").SetDefault("1");
            AddColumn("Event_type").SetType("integer").SetDefault("1");
            AddColumn("PointReport").SetType("integer").SetDefault("0");
            AddColumn("Device_Tips").SetType("text");
            AddColumn("IsOpen").SetType("integer").SetDefault("1");
            
            // map database table name
            SetTableName("AppUsers");
        }
    }
}
