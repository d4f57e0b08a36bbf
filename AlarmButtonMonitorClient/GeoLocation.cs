/*
 * Holds a latitude and longitude as strings, parsed from or formatted to text of the form "lat,
 * lon"; if either part is missing the location counts as empty and formats as "".
 */
using System;

namespace AlarmButtonMonitorClient {
    public struct GeoLocation {
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        
        public bool IsEmpty {
            get {
                return string.IsNullOrEmpty(Latitude) || string.IsNullOrEmpty(Longitude);
            }
        }

        public GeoLocation(string location) {
            // For example, "52.1, 4.3" gives two parts, but "52.1,4.3" has no ", " separator,
            // gives one part and so an empty location.
            var parts = location.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length != 2) {
                Latitude = "";
                Longitude = "";
                return;
            }

            Latitude = parts[0];
            Longitude = parts[1];
        }

        public GeoLocation(string lat, string lon) {
            Latitude = lat;
            Longitude = lon;
        }

        public override string ToString() {
            if (!IsEmpty)
                return Latitude + ", " + Longitude;

            return "";
        }
    }
} 
