/*
 * Static date and time helpers: inclusive range checks, seconds since 1970-01-01, the next
 * occurrence of a day of the month, and whole-second or whole-day differences. The methods share
 * no state; only CreatNextProvisional and the one-argument overloads read DateTime.Now, so only
 * their results depend on when they are called.
 */
using System;


namespace AlarmButtonMonitor
{
    
    public static class DateTimeExtensions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsInRangeDate(DateTime check, DateTime start, DateTime end)
        {
                // Both bounds are inclusive, so if start is later than end the result is false.
                return check >= start && check <= end;
        }

        /// <summary>
        /// 時間が時間範囲内にあるか
        /// </summary>
        /// <param name="check">チェック対象の時間</param>
        /// <param name="start">始点時間</param>
        /// <param name="end">終点時間</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsInRangeTime(TimeSpan check, TimeSpan start, TimeSpan end)
        {
                return check >= start && check <= end;
        }

        /// <summary>
        /// DateTimeをUnixTimeに変換する
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static long ToUnixTimestamp(DateTime date)
        {
            // The date's Kind is ignored, so a local time yields local seconds since 1970, not UTC
            // seconds.
            var SINCE = new DateTime(1970, 1, 1, 0, 0, 0);
            return (long)(date - SINCE).TotalSeconds;
        }

        /// <summary>
        /// 指定日の次回の日時を算出する
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static DateTime CreatNextProvisional(int month_day, bool end_day = false)
        {
            var temptime = DateTime.Now;
            // Clamps to the month's length, e.g. month_day 31 in April gives 30.
            var day = Math.Min(month_day, DateTime.DaysInMonth(temptime.Year, temptime.Month));
            // With end_day the target is the last second of that day instead of midnight.
            var nexttime = end_day == false ? new DateTime(temptime.Year, temptime.Month, day) : new DateTime(temptime.Year, temptime.Month, day, 23, 59, 59);

            if (nexttime < temptime)
            {
                nexttime = nexttime.AddMonths(1);
                // AddMonths keeps the clamped day, so the day is widened again for a longer month:
                // from 28 February 2023 with month_day 31 it gives 28 March, then adds 3 days for
                // 31 March.
                return nexttime.AddDays(Math.Min(month_day, DateTime.DaysInMonth(nexttime.Year, nexttime.Month)) - nexttime.Day);
            }
            else return nexttime;
        }

        /// <summary>
        /// 現在時刻と入力時刻の差秒数を返す
        /// 入力時刻が過去であれば正の値
        /// 入力時刻が未来であれば負の値
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int DifferenceSeconds(DateTime time_now, DateTime time_last)
        {
            // Integer division truncates toward zero, so 1.9 s gives 1 and -1.9 s gives -1.
            return (int)((time_now.Ticks - time_last.Ticks) / TimeSpan.TicksPerSecond);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int DifferenceSeconds(this DateTime time_last)
        {
            return (int)((DateTime.Now.Ticks - time_last.Ticks) / TimeSpan.TicksPerSecond);
        }

        /// <summary>
        /// 現在時刻と入力時刻の差日数を返す
        /// 入力時刻が過去であれば正の値
        /// 入力時刻が未来であれば負の値
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int DifferenceDays(DateTime time_now, DateTime time_last)
        {
            // The cast truncates fractional days, so 1.9 days gives 1.
            return (int)(time_now - time_last).TotalDays;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int DifferenceDays(this DateTime time_last)
        {
            return (int)(DateTime.Now - time_last).TotalDays;
        }
    }
}
