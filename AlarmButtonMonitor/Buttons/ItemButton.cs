/*
 * Holds the settings of one alarm button or mobile-app device and converts them between a database
 * row (DataButton, via build), a transfer object (ButtonDto, via ToDto and FromDto) and a
 * localized text summary (GetTextData). LastCheck drives TimeToCheck, which decides when a
 * periodic check is due. Every conversion catches any exception and returns null, so callers must
 * check the result before use.
 */
using AlarmButtonMonitor.Buttons.Database;
using AlarmButtonMonitor.Protocols;
using CYSANIX.Sockets;
using EVBEBEX.AlarmButtonMonitorApi;
using GMap.NET;
using System;

namespace AlarmButtonMonitor.Buttons
{
    public class ItemButton
    {
        #region Properties

        public int Index { get; set; }

        public bool IsMobileApp { get; set; } = true;

        /// <summary>
        /// DeviceID and ButtonID share one value: reading or writing either one changes both, so
        /// the DTO's DeviceID ends up in ButtonID.
        /// </summary>
        public string DeviceID
        {
            get => ButtonID;
            set => ButtonID = value;
        }

        public string ButtonID { get; set; } = string.Empty;

        public string Phone1 { get; set; } = string.Empty;

        public string Phone2 { get; set; } = string.Empty;

        public bool Enabled { get; set; } = true;
        public string Number { get; set; } = string.Empty;
        public string Zone { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string City { get; set; } = string.Empty;
        public string Adds { get; set; } = string.Empty;

        public bool SendEvents { get; set; }

        public bool FirstCheck { get; set; } = true;

        public bool PointReport { get; set; } = false;

        /// <summary>
        /// LastCheck starts at creation time, so TimeToCheck stays false for a new item until more
        /// than 900 units have passed or a caller resets LastCheck.
        /// </summary>
        public DateTime LastCheck { get; set; } = DateTime.Now;

        #endregion

        #region Constructors

        public ItemButton()
        {
            ButtonID = string.Empty;
            Enabled = true;
            // Both constructors set Index to -1; only FromDto or a caller assigns any other value.
            Index = -1;
            Phone1 = string.Empty;
            Phone2 = string.Empty;
            Name = string.Empty;
            City = string.Empty;
            Adds = string.Empty;
            LastCheck = DateTime.Now;
            Zone = string.Empty;
            Number = string.Empty;
            IsMobileApp = true;
            FirstCheck = true;
        }

        public ItemButton(string devid, bool enab, string num, string zn,
            string nm, string city, string ads, bool send)
        {

            ButtonID = devid;
            Enabled = enab;
            Number = num;
            Zone = zn;
            Name = nm;
            City = city;
            Adds = ads;
            SendEvents = send;
            Index = -1;
            Phone1 = string.Empty;
            Phone2 = string.Empty;
            LastCheck = DateTime.Now;
            IsMobileApp = true;
            FirstCheck = true;
        }

        /// <summary>
        /// Builds an item from a database row with Enabled true, empty Number and Zone, and
        /// SendEvents false; phones are set after construction. A null row throws inside the try
        /// and yields null.
        /// </summary>
        public static ItemButton build(DataButton value)
        {
            try
            {
                ItemButton info = new ItemButton(
                    devid: value.button_id,
                    enab: true, num: "", zn: "",
                    nm: value.name,
                    city: value.city,
                    ads: value.adds,
                    send: false);

                info.Phone1 = value.phone;
                info.Phone2 = value.phone2;

                return info;

            }
            catch { return null; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The comparison is strict: a difference of exactly 900 still returns false.
        /// </summary>
        public bool TimeToCheck()
        {
            if (DateTimeExtensions.DifferenceSeconds(LastCheck) > 900)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null, empty or whitespace-only Zone is replaced by a localized fallback string, so the
        /// summary never shows a blank zone.
        /// </summary>
        public string GetCurrentZone()
        {
            if (string.IsNullOrWhiteSpace(Zone)) return Strings.Get(25312);
            return Zone;
        }

        /// <summary>
        /// Label text comes from Strings.Get by numeric key. App devices get a header with ButtonID
        /// and both phones, while other devices show only Phone1. Both kinds then get the same tail
        /// of details.
        /// </summary>
        public string GetTextData()
        {
            string data = string.Empty;

            if (IsMobileApp)
            {
                data = string.Concat(data,
                Strings.Get(25322),
                ButtonID,
                Strings.Get(25412),
                Phone1,
                Strings.Get(25442),
                Phone2,
                Strings.Get(25472));
            }
            else
            {
                data = Strings.Get(25484) + Phone1 + Strings.Get(25472);
            }



            // string.Concat treats null fields as empty text, so a missing Name or City leaves its
            // label with no value.
            data = string.Concat(data,
              Strings.Get(25558),
                Number,
                Strings.Get(25596),
                GetCurrentZone(),
                Strings.Get(25628),
                Name,
                Strings.Get(25668),
                City,
                Strings.Get(25690),
                Adds);

            return data;
        }

        #endregion

        #region Dto

        /// <summary>
        /// Copies every property except FirstCheck and LastCheck, so those two are not carried into
        /// the DTO; IsMobileApp maps to IsApp.
        /// </summary>
        public ButtonDto ToDto()
        {
            try
            {
                var dto = new ButtonDto();

                dto.Index = Index;
                dto.IsApp = IsMobileApp;
                dto.DeviceID = DeviceID;

                dto.Phone1 = Phone1;
                dto.Phone2 = Phone2;

                dto.Enabled = Enabled;
                dto.Number = Number;
                dto.Zone = Zone;
                dto.Name = Name;
                dto.City = City;
                dto.Adds = Adds;

                dto.SendEvents = SendEvents;

                dto.PointReport = PointReport;

                return dto;
            }
            catch { return null; }
        }

        /// <summary>
        /// Starts from the default constructor, so FirstCheck is true and LastCheck is the current
        /// time on every restored item. A null DTO throws and yields null.
        /// </summary>
        public static ItemButton FromDto(ButtonDto value)
        {
            try
            {
                var dto = new ItemButton();

                dto.Index = value.Index;
                dto.IsMobileApp = value.IsApp;
                dto.DeviceID = value.DeviceID;

                dto.Phone1 = value.Phone1;
                dto.Phone2 = value.Phone2;

                dto.Enabled = value.Enabled;
                dto.Number = value.Number;
                dto.Zone = value.Zone;
                dto.Name = value.Name;
                dto.City = value.City;
                dto.Adds = value.Adds;

                dto.SendEvents = value.SendEvents;

                dto.PointReport = value.PointReport;

                return dto;
            }
            catch { return null; }
        }

        #endregion
    }
}
