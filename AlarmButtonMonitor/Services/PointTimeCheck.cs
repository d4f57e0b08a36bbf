/*
 * Periodically checks the scheduled reporting windows of alarm buttons and raises a failure event
 * when a button has not reported within the expected slot. Each pass, ExecuteAsync lines up with
 * second 50 of a minute and calls FetchQueue. FetchQueue filters point times by button, control
 * flag and weekday, then asks CalculateTime whether the current slot's deadline has passed without
 * a report. Times are minutes from midnight, and a window may end past 1440 so that it runs into
 * the next day. CalcInterval, CalcTimeInterval and CalcTimeFinish convert between times of day,
 * slot indexes and slot bounds. Each check stores the next deadline in TimeToCheck through
 * EditPointTime, so this state carries over between passes.
 */
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Buttons.Database;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Setting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TinyFactory.Background;

namespace AlarmButtonMonitor.Services
{
    public class PointTimeCheck : LoopService
    {
        readonly ButtonsManager m_Buttons;
        readonly EventsManager m_Events;
        readonly ReportStatusManager m_Status;
        protected override TimeSpan LoopDelay { get; set; }
        /// <summary>
        /// Minutes in a day, 1440; a TimeStop above this value means the window runs past midnight.
        /// </summary>
        readonly int m_MinDayTime;
        readonly AppConfig m_Config;

        public PointTimeCheck(ButtonsManager buttons, EventsManager events, ReportStatusManager manager)
        {
            m_Events = events;
            m_Buttons = buttons;
            m_Status = manager;
            m_Config = AppConfig.Instance();
            m_MinDayTime = (int)TimeSpan.FromDays(1).TotalMinutes;
            LoopDelay = TimeSpan.FromSeconds(60);
        }

        protected override async Task<bool> ExecuteAsync(CancellationToken stoppingToken)
        {
            var nextTime = DateTime.Now.TimeOfDay;
            if (nextTime.Minutes != 29 &&
                nextTime.Minutes != 59)
            {
                // Outside minutes 29 and 59, waits until second 50. At 12:10:20 the wait is 30 s;
                // at 12:10:55 it is -5, which wraps to 55 s so that second 50 of the next minute
                // is reached.
                var wait = 50 - nextTime.Seconds;
                if (wait < 0) { wait += 60; }
                if (wait != 0)
                {
                    await Task.Delay(wait * 1000);
                }
            }

            await FetchQueue();
            return true;
        }

        private async Task FetchQueue()
        {
            var plist = new List<PointTime>();
            var cur = (int)DateTime.Now.TimeOfDay.TotalMinutes;
            var day = (int)DateTime.Now.DayOfWeek;
            foreach (var p in m_Buttons.PointTimes)
            {
                var button = m_Buttons.GetButton(p.ButtonID);
                if (button == null || !button.PointReport) { continue; }
                if (!p.IsControl) { continue; }

                // The window crosses midnight, so d is yesterday's weekday, with Sunday (0)
                // wrapping to Saturday (6), because the after-midnight tail belongs to the
                // previous day's schedule.
                if (p.TimeStop > m_MinDayTime)
                {
                    var d = day - 1;
                    if (d < 0) { d = 6; }
                    // In the tail, where cur is at most TimeStop minus 1440, the point is skipped
                    // unless yesterday is scheduled. Otherwise it needs today or yesterday in its
                    // day list.
                    var skip = cur <= (p.TimeStop - m_MinDayTime) && !p.GetDayArray().Contains(d);
                    var today = p.GetDayArray().Contains(day);
                    var yesterday = cur <= p.TimeStop && p.GetDayArray().Contains(d);
                    if (skip) { continue; }
                    if (!today && !yesterday) { continue; }
                }
                else if (!p.GetDayArray().Contains(day))
                { continue; }

                // A true result means no failure at this moment: the time is outside the window,
                // the deadline has not passed, or a report came inside the slot.
                if (CheckPointTime(p)) { continue; }
                plist.Add(p);
            }

            if (plist.Count > 0)
            {
                // Failures are raised 15 seconds after the check, one at a time, with 50 ms
                // between them.
                await Task.Delay(TimeSpan.FromSeconds(15));
                foreach (var p in plist)
                {
                    ExecuteEvent(p);
                    await Task.Delay(50);
                }
            }
        }

        private bool CheckPointTime(PointTime e)
        {
            return CalculateTime(e);
        }

        /// <summary>
        /// Returns false only when today's stored deadline has passed and LastReport is missing, is
        /// from another weekday, or falls outside the slot the deadline belongs to. Every other
        /// path returns true. Except when the time is outside the window or before an existing
        /// deadline, it also reschedules TimeToCheck.
        /// </summary>
        private bool CalculateTime(PointTime e)
        {
            var now = DateTime.Now;
            int cur = CalcInterval(now.TimeOfDay, e.TimeStart, e.TimeStop, e.Interval);
            if (cur == -1)
            { return true; }

            if (e.TimeToCheck is null || !(now > (DateTime)e.TimeToCheck))
            {
                if (e.TimeToCheck is null)
                {
                    CalculateHandleEvent(e, cur);
                }
                return true;
            }

            var checkTime = (DateTime)e.TimeToCheck;
            // A deadline left over from another weekday is not judged; the schedule restarts at
            // slot 0.
            if (checkTime.DayOfWeek != DateTime.Now.DayOfWeek)
            {
                CalculateHandleEvent(e, 0);
                return true;
            }

            var checkId = CalcInterval(checkTime.TimeOfDay, e.TimeStart, e.TimeStop, e.Interval);
            if (e.LastReport is null || ((DateTime)e.LastReport).DayOfWeek != now.DayOfWeek)
            {
                CalculateHandleEvent(e, cur);
                return false;
            }

            // The report must fall in the deadline's slot. For example, slot 1 of a window
            // starting at 08:00 with a 60-minute interval spans 09:00 to 09:59.
            var res = CalcTimeInterval(checkId, e.TimeStart, e.TimeStop, e.Interval);
            var report = (DateTime)e.LastReport;
            var result = report.TimeOfDay >= res.Item1 && report.TimeOfDay <= res.Item2;
            CalculateHandleEvent(e, cur);
            return result;
        }

        private bool CalculateTimeNow(PointTime e)
        {
            var start = DateTime.Now;
            int cur = CalcInterval(start.TimeOfDay, e.TimeStart, e.TimeStop, e.Interval);
            if (cur == -1)
            { return true; }

            var pending = !(e.TimeToCheck is null) && DateTime.Now > (DateTime)e.TimeToCheck;
            if (!pending)
            {
                if (e.TimeToCheck is null)
                {
                    CalculateHandleEvent(e, cur);
                }
                return true;
            }

            if (((DateTime)e.TimeToCheck).DayOfWeek != DateTime.Now.DayOfWeek)
            {
                CalculateHandleEvent(e, 0);
                return true;
            }

            var checkId = CalcInterval(((DateTime)e.TimeToCheck).TimeOfDay, e.TimeStart, e.TimeStop, e.Interval);
            var sameDay = !(e.LastReport is null) && ((DateTime)e.LastReport).DayOfWeek == start.DayOfWeek;
            if (!sameDay)
            {
                CalculateHandleEvent(e, cur);
                return false;
            }

            var chk = CalcTimeInterval(checkId, e.TimeStart, e.TimeStop, e.Interval);
            var reportTime = ((DateTime)e.LastReport).TimeOfDay;
            var inside = reportTime >= chk.Item1 && reportTime <= chk.Item2;
            CalculateHandleEvent(e, cur);
            return inside;
        }

        /// <summary>
        /// While id is below the slot count, sets the deadline to the end of slot id. Past the last
        /// slot, it points to the end of slot 0, a day later for windows that end before midnight.
        /// It then saves the point time.
        /// </summary>
        private void CalculateHandleEvent(PointTime e, int id)
        {
            var count = (e.TimeStop - e.TimeStart) / e.Interval;
            if (id < count)
            {
                e.TimeToCheck = CalcTimeFinish(id, e.TimeStart, e.TimeStop, e.Interval);
            }
            else
            {
                var finish = CalcTimeFinish(0, e.TimeStart, e.TimeStop, e.Interval);
                e.TimeToCheck = e.TimeStop < m_MinDayTime ? finish.AddDays(1) : finish;
            }
            m_Buttons.EditPointTime(e);
        }

        public DateTime CalcTimeFinish(int id, int m_start, int m_stop, int m_interval)
        {
            // Last minute of slot id: a start of 480, interval 60 and id 0 give 539, which is
            // 08:59.
            var first = TimeSpan.FromMinutes(m_start + m_interval * (id + 1) - 1);
            var now = DateTime.Now;
            var time = now.TimeOfDay;

            var res = 0;
            // For a window past midnight checked after its start, the deadline's day overflow
            // moves the date. A start of 1320 with id 2 gives 1499 minutes, which is 1 day 00:59,
            // so the deadline is tomorrow at 00:59. Otherwise the Days part is dropped.
            if (m_stop > m_MinDayTime && time.TotalMinutes < m_MinDayTime && time.TotalMinutes > m_start)
            {
                res = first.Days;
            }

            var date = now.Date.AddDays(res);
            return new DateTime(date.Year, date.Month, date.Day,
                first.Hours, first.Minutes, first.Seconds);
        }

        /// <summary>
        /// Bounds of slot id as times of day, wrapped past midnight: a start of 1320, interval 60
        /// and id 2 give 00:00 to 00:59.
        /// </summary>
        public (TimeSpan, TimeSpan) CalcTimeInterval(int id, int m_start, int m_stop, int m_interval)
        {
            var min = TimeSpan.FromDays(1).TotalMinutes;
            var inv = m_start + id * m_interval;
            var start = TimeSpan.FromMinutes(inv >= min ? inv - min : inv);
            inv = m_start + (id + 1) * m_interval - 1;
            var finish = TimeSpan.FromMinutes(inv > min ? inv - min : inv);
            return (start, finish);
        }

        public int CalcInterval(TimeSpan time, int m_start, int m_stop, int m_interval)
        {
            var fMin = (int)TimeSpan.FromDays(1).TotalMinutes;
            // Minutes are rounded up, so 09:15:20 counts as 556.
            var cur = (int)Math.Ceiling(time.TotalMinutes);
            // Before the end of a midnight-crossing window, the time is moved into the next-day
            // range. With start 1320 and stop 1560, 01:30 becomes 1530, which is slot
            // (1530-1320)/60 = 3.
            if (m_stop > fMin && cur <= (m_stop - fMin))
            {
                cur += fMin;
            }

            if (cur < m_start)
            {
                return -1;
            }

            // A return of -1 marks a time outside the window; index may equal max, the slot that
            // starts at stop.
            var max = (m_stop - m_start) / m_interval;
            var index = (cur - m_start) / m_interval;
            if (max < index || index < 0)
            {
                return -1;
            }

            return index;
        }

        private void ExecuteEvent(PointTime p)
        {
            ItemButton button = m_Buttons.GetButton(p.ButtonID);
            if (button == null)
            { return; }

            // Records a point failure for the button's first phone and flags that phone's report
            // status.
            m_Events.Add(ItemEvent.PointFail(button.Phone1, button.Name));
            m_Status.AddReport(button.Phone1, true);
        }
    }
}
