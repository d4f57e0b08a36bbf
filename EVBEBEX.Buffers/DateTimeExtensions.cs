/*
 * Static helpers for date ranges, elapsed seconds or days, Unix seconds and the next date for a
 * given day of the month. BufferManager uses DifferenceSeconds to measure how long an event has
 * waited.
 */
using System;

namespace EVBEBEX.Buffers
{
    class DateTimeExtensions
    {
        public static bool IsInRangeDate(DateTime check, DateTime start, DateTime end)
        {
            return check >= start && check <= end;
        }
        public static bool IsInRangeTime(TimeSpan check, TimeSpan start, TimeSpan end)
        {
            return check >= start && check <= end;
        }
        //获取时间戳  
        public static Int64 ToUnixTimestamp(DateTime date)
        {
            // The epoch has an unspecified Kind, and subtraction ignores Kind, so a local date
            // gives seconds counted from local midnight; the cast drops fractions, so 00:01:30.9
            // gives 90.
            DateTime time19700101 = new DateTime(1970, 1, 1, 0, 0, 0);
            Int64 unixTimeStamp = (Int64)(date - time19700101).TotalSeconds;
            return unixTimeStamp;
        }
        /// <summary>
        /// Clamps the day to the month's length. If that moment has passed, it moves a month on and
        /// fixes the day again: on 30 April at noon with month_day 31, temp is 30 April, next is 30
        /// May, and adding 31 - 30 gives 31 May.
        /// </summary>
        public static DateTime CreatNextProvisional(int month_day, bool end_day = false)
        {
            DateTime time_now = DateTime.Now;
            int day = Math.Min(month_day, DateTime.DaysInMonth(time_now.Year, time_now.Month));
            DateTime temp = end_day ? new DateTime(time_now.Year, time_now.Month, day, 23, 59, 59) : new DateTime(time_now.Year, time_now.Month, day);
            DateTime next = temp.AddMonths(1);
            return temp >= time_now ? temp : next.AddDays(Math.Min(month_day, DateTime.DaysInMonth(next.Year, next.Month)) - next.Day);
        }
        //获取秒的差距
        public static int DifferenceSeconds(DateTime time_now, DateTime time_last)
        {
            // Integer division truncates toward zero, and the result is negative when time_last is
            // later.
            return (int)((time_now.Ticks - time_last.Ticks) / TimeSpan.TicksPerSecond);
        }
        public static int DifferenceSeconds(DateTime time_last)
        {
            return (int)((DateTime.Now.Ticks - time_last.Ticks) / TimeSpan.TicksPerSecond);
        }
        //获取天的差距 
        public static int DifferenceDays(DateTime time_now, DateTime time_last)
        {
            return (int)(time_now - time_last).TotalDays;
        }
        public static int DifferenceDays(DateTime time_last)
        {
            // Counts from midnight today, not from the current time.
            return (int)(DateTime.Now.Date - time_last).TotalDays;
        }
    }
}
