/*
 * Holds one alarm button's settings as plain mutable properties and converts them to an ItemButton
 * through ToButton, which hands the whole object to ItemButton.FromDto.
 */
using System;

namespace AlarmButtonMonitor.Buttons.Database
{
    public class ButtonDto
    {
        public int Index { get; set; }

        public bool IsApp { get; set; }

        public string DeviceID { get; set; }

        public string Phone1 { get; set; }

        public string Phone2 { get; set; }

        public bool Enabled { get; set; }

        public string Number { get; set; }

        public string Zone { get; set; }

        public string Name { get; set; }

        public string City { get; set; }

        public string Adds { get; set; }

        public bool SendEvents { get; set; }

        public bool PointReport { get; set; }

        public ItemButton ToButton()
        {
            return ItemButton.FromDto(this);
        }

        /// <summary>
        /// Index starts at -1 and every string starts empty rather than null; IsApp defaults to
        /// true, while Enabled, SendEvents and PointReport keep the bool default false.
        /// </summary>
        public ButtonDto()
        {
            Index = -1;
            IsApp = true;
            DeviceID = String.Empty;
            Phone1 = String.Empty;
            Phone2 = String.Empty;
            Number = String.Empty;
            Zone = String.Empty;
            Name = String.Empty;
            City = String.Empty;
            Adds = String.Empty;
        }
    }
}
