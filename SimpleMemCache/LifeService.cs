/*
 * Base for the caches: holds the LifeTime used for expiry, the clock (timeServices) that
 * subclasses read, and an optional timer that hands AutoRemove to the thread pool. Without the
 * timer, expired entries leave only through lookups that delete them or explicit removal.
 */
using System;
using System.Threading.Tasks;

namespace SimpleMemCache
{
    public abstract class LifeService
    {
        public TimeSpan LifeTime;
        private System.Timers.Timer watchTimer;

        /// <summary>
        /// Удаление просроченных
        /// </summary>
        protected abstract void AutoRemove();

        internal TimeServices timeServices = new TimeServices();

        public LifeService()
        {
            LifeTime = TimeSpan.FromMinutes(5);
        }

        public LifeService(TimeSpan life_time, bool timer = false)
        {
            LifeTime = life_time;

            if (timer)
            {
                watchTimer = new System.Timers.Timer();
                // Sweeps once a minute whatever LifeTime is, so an expired entry can linger up to
                // about a minute.
                watchTimer.Interval = TimeSpan.FromMinutes(1).TotalMilliseconds;
                watchTimer.Elapsed += WatchTimer_Elapsed;
                watchTimer.Enabled = true;
            }
        }

        private void WatchTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Task.Run(() =>
            {
                AutoRemove();
            });
        }
    }
}
