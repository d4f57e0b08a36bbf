/*
 * Pairs a button ID with a GeoLocation under an Index that both constructors set to -1.
 */
using System;

namespace AlarmButtonMonitor.Buttons
{
    public class ItemButtonLocation
    {
        public int Index { get; set; }
        public string ButtonID { get; set; }
        public GeoLocation Location { get; set; }
        public ItemButtonLocation()
        {
            Index = -1;
            ButtonID = String.Empty;
            Location = GeoLocation.Default;
        }

        /// <summary>
        /// The location string is passed unchanged to the GeoLocation constructor.
        /// </summary>
        public ItemButtonLocation(string button_id, string location)
        {
            Index = -1;
            ButtonID = button_id;
            Location = new GeoLocation(location);
        }
    }
}
