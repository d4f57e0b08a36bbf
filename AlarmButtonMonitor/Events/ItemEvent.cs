/*
 * Builds log-event records for an alarm-button monitoring program, each holding a category, a
 * timestamp, a description and the name of the object it concerns. Callers mostly use the static
 * factory methods rather than the constructors. Each factory picks a fixed category and
 * description text and stamps the record with the current local time. Where a button or phone is
 * involved, the factory first formats its display name through ParseNameButton or ParseNamePhone,
 * so every button and phone label comes out in the same style.
 */
using System;

namespace AlarmButtonMonitor.Events
{
    public class ItemEvent
    {
        /// <summary>
        /// Starts at -1 in both constructors, and nothing in this class sets it to any other value.
        /// </summary>
        public int Index { get; set; }
        public KnowEventsType Type { get; set; }
        public DateTime Time { get; set; }
        public string Description { get; set; }
        public string ObjectName { get; set; }

        /// <summary>
        /// Type is not assigned here, so it keeps the zero value of KnowEventsType. Time is taken
        /// from the local clock at the moment of construction.
        /// </summary>
        public ItemEvent()
        {
            Index = -1;
            Time = DateTime.Now;
            Description = string.Empty;
            ObjectName = string.Empty;
        }

        /// <summary>
        /// The empty-string defaults are overwritten by desc and objname as given, so a null
        /// argument leaves the property null.
        /// </summary>
        public ItemEvent(KnowEventsType tp, DateTime tm, string desc, string objname)
        {
            Index = -1;
            Description = string.Empty;
            ObjectName = string.Empty;
            Type = tp;
            Time = tm;
            Description = desc;
            ObjectName = objname;
        }

        // Запуск программы
        public static ItemEvent StartApp()
        {
            // Program-level events all use the fixed object label passed here and the System
            // category.
            return new ItemEvent(KnowEventsType.System, DateTime.Now, "Запуск программы", "Диспетчер");
        }

        // Резервное копирование
        public static ItemEvent Backup()
        {
            return new ItemEvent(KnowEventsType.System, DateTime.Now, "Сформирован отчет резервного копирования", "Диспетчер");
        }

        // Конфигурирование СМС/Ethernet
        public static ItemEvent ConfigCloud()
        {
            return new ItemEvent(KnowEventsType.System, DateTime.Now, "Изменение настроек Ethernet", "Диспетчер");
        }

        public static ItemEvent ConfigSurgard()
        {
            return new ItemEvent(KnowEventsType.System, DateTime.Now, "Изменение настроек СМС", "Диспетчер");
        }

        // Изменение статуса кнопки
        public static ItemEvent ButtonAdd(string button_id, string name)
        {
            // An empty or whitespace name still yields a readable label built from the button id
            // alone.
            var new_name = ParseNameButton(button_id, name);
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, "Регистрация новой кнопки", new_name);
        }

        public static ItemEvent PhoneAdd(string phone, string name)
        {
            var new_phone = ParseNamePhone(phone, name);
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, "Регистрация нового номера", new_phone);
        }

        public static ItemEvent ButtonEdit(string button_id, string name)
        {
            var new_name = ParseNameButton(button_id, name);
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, "Редактирование кнопки", new_name);
        }

        public static ItemEvent PhoneEdit(string phone, string name)
        {
            var new_phone = ParseNamePhone(phone, name);
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, "Редактирование номера", new_phone);
        }

        public static ItemEvent ButtonDelete(string button_id, string name)
        {
            var new_name = ParseNameButton(button_id, name);
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, "Удаление кнопки", new_name);
        }

        // Кнопка пропала  удалена окончательно
        public static ItemEvent ButtonDeleteNow(string button_id, string name)
        {
            var new_name = ParseNameButton(button_id, name);
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, "Кнопка удалена окончательно", new_name);
        }

        public static ItemEvent PhoneDelete(string phone, string name)
        {
            var new_phone = ParseNamePhone(phone, name);
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, "Удаление номера", new_phone);
        }

        // Тревожная кнопка
        public static ItemEvent Alarm(string button_id, string name)
        {
            var new_name = ParseNameButton(button_id, name);
            // Only the alarm factories (Alarm, AlarmCall, AlarmSms) use the Alarm category. Point
            // calls and SMS use Point, and PointFail has its own category.
            return new ItemEvent(KnowEventsType.Alarm, DateTime.Now, "Тревожная кнопка", new_name);
        }

        // Звонок на пульт
        public static ItemEvent AlarmCall(string phone, string name)
        {
            var new_phone = ParseNamePhone(phone, name);
            return new ItemEvent(KnowEventsType.Alarm, DateTime.Now, "Звонок на СМС-ПУЛЬТ", new_phone);
        }

        // Отправка SMS на пульт
        public static ItemEvent AlarmSms(string phone, string name)
        {
            var new_phone = ParseNamePhone(phone, name);
            return new ItemEvent(KnowEventsType.Alarm, DateTime.Now, "SMS на СМС-ПУЛЬТ", new_phone);
        }

        // Звонок по телефонной точке
        public static ItemEvent PointCall(string phone, string name)
        {
            var new_phone = ParseNamePhone(phone, name);
            return new ItemEvent(KnowEventsType.Point, DateTime.Now, "Звонок по контрольной точке", new_phone);
        }

        public static ItemEvent PointSms(string phone, string name)
        {
            var new_phone = ParseNamePhone(phone, name);
            return new ItemEvent(KnowEventsType.Point, DateTime.Now, "SMS по контрольной точке", new_phone);
        }

        public static ItemEvent PointFail(string phone, string name)
        {
            var new_phone = ParseNamePhone(phone, name);
            return new ItemEvent(KnowEventsType.PointFail, DateTime.Now, "Оповещение на контрольную точку", new_phone);
        }

        // Пришли координаты с маяка
        public static ItemEvent Location(string location, string button_id, string name)
        {
            // The location string is appended to the description verbatim, with no checking or
            // formatting.
            var new_name = ParseNameButton(button_id, name);
            return new ItemEvent(KnowEventsType.System, DateTime.Now, "Координаты: " + location, new_name);
        }

        public static ItemEvent UnknownPhone(string phone)
        {
            // Builds the same label that ParseNamePhone gives for a blank name, since there is no
            // registered name to show. The phone also appears in the description.
            var new_phone = "Номер: " + phone;
            return new ItemEvent(KnowEventsType.Error, DateTime.Now, "Неизвестный номер: " + phone, new_phone);
        }

        public static ItemEvent UnknownPhoneFromPoint(string phone)
        {
            var new_phone = "Номер: " + phone;
            return new ItemEvent(KnowEventsType.Error, DateTime.Now, "Неизвестный номер телефонной точки", new_phone);
        }

        public static ItemEvent Send(string host, string port, string number, string zone, string button_id, string name)
        {
            var new_name = ParseNameButton(button_id, name);
            // All six values are interpolated as plain strings, so a null host or port shows up as
            // an empty gap in the text.
            return new ItemEvent(KnowEventsType.System, DateTime.Now, $"Отправка события на АРМ: {host} Порт: {port} Number:{number} Zone:{zone}", new_name);
        }

        public static ItemEvent DeleteOldAlarm(int count)
        {
            // The object name is an empty string because this event concerns no single button or
            // phone. The count is rendered with the current culture's number formatting.
            return new ItemEvent(KnowEventsType.System, DateTime.Now, "Удаление старых событий: " + count.ToString(), "");
        }

        // Тревожное приложение стучится
        public static ItemEvent ApiConnect(string ip_adress, string socket_id)
        {
            // The client address and socket id go into the description, while the object name is a
            // fixed label shared with ApiDisconnect.
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, $"Событие от клиента: {ip_adress} ID:{socket_id}", "Тревожное приложение");
        }

        // Тревожное приложение не стучится
        public static ItemEvent ApiDisconnect(string ip_adress, string socket_id)
        {
            return new ItemEvent(KnowEventsType.Default, DateTime.Now, "Таймаут. Нет событий от клиента: " + ip_adress + " ID:" + socket_id, "Тревожное приложение");
        }

        // Подключен модем
        public static ItemEvent ModemConnected(string modemName, string serialPort)
        {
            // Connect is logged as System, but the matching disconnect below is logged as Error.
            // Both use "modemName : serialPort" as the object name.
            return new ItemEvent(KnowEventsType.System, DateTime.Now, "Подключен модем", $"{modemName} : {serialPort}");
        }

        // Отключен модем
        public static ItemEvent ModemDisconnected(string modemName, string serialPort)
        {
            return new ItemEvent(KnowEventsType.Error, DateTime.Now, "Отключен модем", $"{modemName} : {serialPort}");
        }

        public static string ParseNameButton(string button_id, string name)
        {
            // Null, empty and whitespace-only names are all treated as missing and fall back to
            // the fixed prefix plus the id. For example, a name of "  " with id "17" gives the
            // prefix followed by "17".
            if (string.IsNullOrWhiteSpace(name))
            {
                return "Кнопка: " + button_id;
            }
            else
            {
                // A present name comes first, then a colon and the id. For example, name "Hall"
                // with id "17" gives "Hall: 17". The name is not trimmed.
                return string.Format("{0}: {1}", name, button_id);
            }
        }

        public static string ParseNamePhone(string phone, string name)
        {
            // Uses the same blank-name rule as ParseNameButton, falling back to the fixed prefix
            // plus the phone.
            if (string.IsNullOrWhiteSpace(name))
            {
                return "Номер: " + phone;
            }
            else
            {
                // A present name is followed by the phone in parentheses. For example, name
                // "Reception" with phone "100" gives "Reception (100)".
                return string.Format("{0} ({1})", name, phone);
            }
        }
    }
}
