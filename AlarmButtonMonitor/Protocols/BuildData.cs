/*
 * Static helpers that build the CallbackAPI payload objects (auth, phone, button, alarm, company)
 * from plain arguments, so each payload is made with one call. DataCompany is declared here, and
 * its three strings start empty rather than null.
 */
using AlarmButtonMonitor.CallbackAPI;

namespace AlarmButtonMonitor.Protocols
{
    public static class BuildData
    {
        /// <summary>
        /// The uid goes into the companu_uid property; key and version are copied as given, with no
        /// checks.
        /// </summary>
        public static DataAuth Auth(int uid, string key, int version)
        {
            return new DataAuth()
            {
                companu_uid = uid,
                software_key = key,
                version = version
            };
        }

        public static DataPhone Phone(string phone)
        {
            return new DataPhone()
            {
                alarm_phone = phone
            };
        }

        public static DataButton Button(string id)
        {
            return new DataButton()
            {
                button_id = id
            };
        }

        /// <summary>
        /// Both index and id are copied unchanged into the alarm payload.
        /// </summary>
        public static DataAlarm Alarm(int index, string id)
        {
            return new DataAlarm()
            {
                index = index,
                button_id = id
            };
        }

        public static DataCompany Company(string name, string phone_contact, string phone_alarm)
        {
            return new DataCompany()
            {
                name = name,
                phone_contact = phone_contact,
                phone_alarm = phone_alarm
            };
        }
    }

    public class DataCompany
    {
        /// <summary>
        /// Because these default to string.Empty, a company whose fields were never set reads back
        /// as empty text, not null.
        /// </summary>
        public string name { get; set; } = string.Empty;
        public string phone_contact { get; set; } = string.Empty;
        public string phone_alarm { get; set; } = string.Empty;
    }
}
