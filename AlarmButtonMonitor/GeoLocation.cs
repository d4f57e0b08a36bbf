/*
 * Holds a latitude and longitude as two strings, set directly or by splitting one text on a
 * separator, and joins them back with ToString. The splitting constructor and ToString both fetch
 * the separator through string id 17866, so joined text parses back into the same pair when
 * neither part contains the separator. When either part is null or empty, the pair counts as empty
 * and ToString yields an empty string.
 */
using System.Runtime.CompilerServices;
using System;
using System.Linq;

namespace AlarmButtonMonitor
{
    public struct GeoLocation
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeoLocation(string lat, string lon) : this()
        {
            Latitude = lat;
            Longitude = lon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeoLocation(string location) : this()
        {
            // A null location throws here because Split is called on it; empty pieces are dropped,
            // so doubled separators still give two parts.
            string[] array = location.Split(new string[]
            {
                GetString(17866)
            }, StringSplitOptions.RemoveEmptyEntries);
            // Any count but two, such as three for text with two separated separators, leaves both
            // coordinates empty, so IsEmpty is true.
            if (array.Length != 2)
            {
                Latitude = "";
                Longitude = "";
                return;
            }
            Latitude = array[0];
            Longitude = array[1];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            string result;
            if (!this.IsEmpty)
            {
                result = string.Concat(this.Latitude, GetString(17866), this.Longitude);
            }
            else
            {
                result = "";
            }
            return result;
        }

        public static GeoLocation Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Both coordinates come from the same lookup id, 17856.
                return new GeoLocation(GetString(17856), GetString(17856));
            }
        }

        public string Latitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.latitude;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.latitude = value;
            }
        }

        public string Longitude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.longitude;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.longitude = value;
            }
        }

        public bool IsEmpty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A default-constructed GeoLocation has null fields, so it counts as empty too and
                // ToString returns an empty string.
                return string.IsNullOrEmpty(this.Latitude) || string.IsNullOrEmpty(this.Longitude);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int e)
        {
            return Strings.Get(e);
        }

        private string latitude;

        private string longitude;
    }
}
