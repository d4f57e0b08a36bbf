/*
 * Caches DateTime.Now and refreshes it at most once every MsUpdate milliseconds (100 by default),
 * timed with Environment.TickCount, so frequent expiry checks skip reading the system clock.
 */
using System;

namespace SimpleMemCache
{
    /// <summary>
    /// Время обновляется периодически, не каждый вызов
    /// </summary>
    internal class TimeServices
    {
        DateTime Now;
        int MaxTickCount;
        object locker = new object();

        int MsUpdate = 100;

        public TimeServices(int ms_to_update = 100)
        {
            MsUpdate = ms_to_update;
            Now = DateTime.Now;
            MaxTickCount = Environment.TickCount + MsUpdate;
        }

        private void UpdateTimeNow()
        {
            var curr = Environment.TickCount;
            // Comparing the difference survives TickCount wrapping: with MaxTickCount =
            // int.MaxValue - 10 and curr = int.MinValue + 5, curr - MaxTickCount wraps to 16, so
            // the refresh still happens.
            if (unchecked(curr - MaxTickCount) > 0)
                lock (locker)
                {
                    Now = DateTime.Now;
                    MaxTickCount = curr + MsUpdate;
                }
        }

        public DateTime GetNow()
        {
            UpdateTimeNow();
            return Now;
        }

        public bool CheckAlive(DateTime value, TimeSpan life)
        {
            UpdateTimeNow();
            // Alive only while the age is strictly under life; as Now may trail by about MsUpdate,
            // an entry can pass slightly beyond its limit.
            return (Now - value).TotalMilliseconds < life.TotalMilliseconds;
        }
    }
}
