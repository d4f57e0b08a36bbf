/*
 * Holds one alarm history entry and builds it from alarm event data, returning null rather than
 * throwing if copying fails.
 */
using System;

namespace AlarmButtonMonitorClient.Model
{
    public class AlarmHistoryItem
    {
        public int Index { get; set; }
        public bool IsApp { get; set; }
        public DateTime TimeAlarm { get; set; }
        public string DeviceID { get; set; }
        public string Name { get; set; }
        public GeoLocation Location { get; set; }

        public AlarmHistoryItem()
        {
            Index = -1;
            IsApp = true;
            // Build keeps this default, so the entry's time is the local time the entry was
            // created.
            TimeAlarm = DateTime.Now;
            DeviceID = string.Empty;
            Name = string.Empty;
        }

        public static AlarmHistoryItem Build(ClientApi.DataAlarmArgs data)
        {
            AlarmHistoryItem item = null;
            try
            {
                AlarmHistoryItem createdItem = new AlarmHistoryItem();
                createdItem.IsApp = data.IsApp;
                createdItem.DeviceID = data.DeviceID;
                createdItem.Name = data.Name;
                // A null location becomes an empty string before reaching GeoLocation.
                createdItem.Location = new GeoLocation(data.Location ?? string.Empty);

                item = createdItem;
            }
            catch { }

            return item;
        }
    }
}
