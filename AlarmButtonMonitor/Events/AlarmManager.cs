/*
 * Keeps an in-memory list of alarms in step with a database store and tells subscribers about
 * newly stored alarms. The constructor loads the whole table into the list. Reads search that list
 * under a lock. Add and Delete change the database first and touch the list only when that call
 * succeeds.
 */
using AlarmButtonMonitor.Database;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace AlarmButtonMonitor.Events
{
    public class AlarmManager
    {

        public List<ItemAlarm> Alarms { get; private set; }

        public AlarmManager()
        {
            Alarms = new List<ItemAlarm>();

            DatabaseAlarm = new AlarmButtonMonitor.Database.DatabaseAlarm(Utils.PathHelper.PathData, CYSANIX.ComputerProperties.Medod.localNameComputer(), CYSANIX.SqliteWrapper.SynchronousType.Off, CYSANIX.SqliteWrapper.JournalMode.WAL, true);

            // Parallel.Invoke blocks until its action finishes, so the loaded table replaces the
            // empty list before the constructor returns.
            System.Threading.Tasks.Parallel.Invoke(() =>
            {
                Alarms = DatabaseAlarm.GetTable();
            });
        }

        #region Events AlarmNew

        public delegate void EventChangeHandler(ItemAlarm evnt);
        private EventChangeHandler _AlarmNew;

        public event EventChangeHandler AlarmNew
        {
            add
            {

                EventChangeHandler handler;
                EventChangeHandler newHandler;
                // Lock-free subscribe: build the combined delegate and store it only if the field
                // still holds what was read, otherwise retry with the newer value.
                do
                {
                    handler = _AlarmNew;
                    newHandler = (EventChangeHandler)Delegate.Combine(handler, value);
                } while (Interlocked.CompareExchange(ref _AlarmNew, newHandler, handler) != handler);
            }

            remove
            {

                EventChangeHandler handler;
                EventChangeHandler newHandler;
                // Same compare-and-swap retry as add, using Delegate.Remove.
                do
                {
                    handler = _AlarmNew;
                    newHandler = (EventChangeHandler)Delegate.Remove(handler, value);
                } while (Interlocked.CompareExchange(ref _AlarmNew, newHandler, handler) !=
                         handler);
            }
        }

        #endregion


        /// <summary>
        /// tra ve danh sach alarm theo thiet bi
        /// </summary>
        /// <param name="device_id"></param>
        /// <returns></returns>
        public List<ItemAlarm> GetList(string device_id)
        {

            lock (Alarms)
            {
                // FindAll returns a new list, so callers can enumerate it after the lock is
                // released.
                return Alarms.FindAll(e => e.DeviceID.Equals(device_id));
            }
           
        }

        /// <summary>
        /// tra ve du lieu cua mot alarm
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ItemAlarm Get(int index)
        {

            lock (Alarms)
            {
                // Returns the first alarm with that Index, or the default value when none matches.
                return Alarms.Find(e => e.Index == index);
            }

        }

           /// <summary>
        /// Them vao
        /// </summary>
        /// <param name="value"></param>
        public void Add(ItemAlarm value)
        {

            var id = DatabaseAlarm.Insert(value);

            // Only a positive id counts as a stored row; otherwise nothing is cached and no event
            // is raised.
            if (id > 0)
            {
                // The item is read back so the cache and the event carry the values as stored.
                var value2 = DatabaseAlarm.GetSingle(id);

                if (null != value2)
                {

                    lock (Alarms)
                    {
                        Alarms.Add(value2);
                    }


                    Task.Factory.StartNew(() =>
                    {

                     // The local copy cannot become null between check and call; the task keeps
                     // Add from waiting on handlers.
                     var eventHandler =  _AlarmNew;
                        eventHandler?.Invoke(value2);
                    });
                }
            }


        }
    

    /// <summary>
    /// Xoa theo index
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool Delete(int index)
        {
            if (DatabaseAlarm.Delete(index))
            {
                lock (Alarms)
                {
                    // Drops every cached alarm with that Index.
                    Alarms.RemoveAll(e => e.Index == index);
                }
                return true;
            }

            return false;
        }

        private AlarmButtonMonitor.Database.DatabaseAlarm DatabaseAlarm { get; set; }
    }
}
