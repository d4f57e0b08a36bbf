/*
 * Holds plain data records for packet payloads, each with public settable properties and a
 * constructor that sets every string to empty, so a new instance carries no null strings. Each
 * numeric field starts at -1, except version, which starts at 2.
 */
using Newtonsoft.Json.Linq;

namespace AlarmButtonMonitor.Protocols
{
    /// <summary>
    /// class middleware data to server or client.
    /// </summary>
    public class DataLocation
    {
        public string button_id { get; set; }
        public string geo_location { get; set; }

        public DataLocation()
        {
            button_id = string.Empty;
            geo_location = string.Empty;
        }
    }

    public class DataPhone
    {
        public string alarm_phone { get; set; }

        public DataPhone()
        {
            alarm_phone = string.Empty;
        }
    }

    public class DataAlarm
    {
        public int index { get; set; }
        public string button_id { get; set; }
        public string geo_location { get; set; }

        public DataAlarm()
        {
            // Starts at -1 rather than int's default 0, so an index that was never assigned is not
            // mistaken for 0.
            index = -1;
            button_id = string.Empty;
            geo_location = string.Empty;
        }
    }

    public class DataAuth
    {
        public int companu_uid { get; set; }
        public string software_key { get; set; }
        public int device_limit { get; set; }
        public int phone_limit { get; set; }

        public int version { get; set; }

        public DataAuth()
        {
            // The uid and both limits start at -1 instead of 0, so a limit deliberately set to 0
            // can be told apart from one never assigned.
            companu_uid = -1;
            software_key = string.Empty;
            device_limit = -1;
            phone_limit = -1;
            // Unlike the other numbers, version starts at 2, so a new instance already carries 2
            // unless it is overwritten.
            version = 2;
        }
    }

    public class DataButton
    {
        public string button_id { get; set; }

        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string phone2 { get; set; }
        public string city { get; set; }
        public string adds { get; set; }

        /// <summary>
        /// Both times are kept as plain text, and nothing here parses or checks their format.
        /// </summary>
        public string time_reg { get; set; }
        public string time_last { get; set; }

        public DataButton()
        {
            button_id = string.Empty;
            name = string.Empty;
            email = string.Empty;
            phone = string.Empty;
            phone2 = string.Empty;
            city = string.Empty;
            adds = string.Empty;
            time_reg = string.Empty;
            time_last = string.Empty;
        }
    }
}
