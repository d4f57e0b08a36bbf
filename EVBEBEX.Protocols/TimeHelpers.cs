/*
 * Static date and time helpers, where DuplicateFilter relies on SecondsAgo for both its duplicate
 * window and its purge.
 */
using System;

namespace EVBEBEX.Protocols
{
    internal class TimeHelpers
    {
        public static bool IsBetween(DateTime value, DateTime start, DateTime end)
        {
            // Both bounds are inclusive.
            return value >= start && value <= end;
        }

        public static bool IsTimeSpanBetween(TimeSpan value, TimeSpan start, TimeSpan end)
        {
            return value >= start && value <= end;
        }

        public static long ToUnixSeconds(DateTime value)
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
            // The epoch has unspecified Kind and subtraction ignores Kind, so value is not
            // converted to UTC, and the cast drops fractional seconds.
            return (long)(value - epoch).TotalSeconds;
        }

        public static int SecondsAgo(DateTime value)
        {
            // Measures against local DateTime.Now and truncates toward zero, and a future value
            // gives a negative count.
            return (int)(DateTime.Now - value).TotalSeconds;
        }
    }
}
