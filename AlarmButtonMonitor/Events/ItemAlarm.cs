using System;

namespace AlarmButtonMonitor.Events
{
    /// <summary>
    /// Объект тревоги для оповещения клиентских приложений (а именно для отображения на карте)
    /// </summary>
    public partial class ItemAlarm
    {
        #region Параметры/Мутаторы

        /// <summary>
        /// Порядковый номер обработанной посылки из потока данных
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Время посылки в устройтве
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// Событие сриггернутой тревоги исходит от приложения
        /// </summary>
        public bool AppAlarm { get; set; }

        /// <summary>
        /// Идентификатор устройства или телефон
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// Координаты нахождения устройства в момент оповещения о тревоге
        /// </summary>
        public GeoLocation Location { get; set; }

        #endregion

        partial void InitializeEvent();

        public ItemAlarm()
        {
            Index = -1;
            Time = DateTime.Now;
            AppAlarm = true;
            DeviceID = string.Empty;

            InitializeEvent();
        }

        public ItemAlarm(string device_id, string location) : this()
        {
            DeviceID = device_id;
            Location = new GeoLocation(location);
            AppAlarm = true;
        }

        public ItemAlarm(string phone) : this()
        {
            DeviceID = phone;
            Location = GeoLocation.Default;
            AppAlarm = false;
        }
    }
}
