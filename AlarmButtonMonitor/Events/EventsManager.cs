/*
 * Stores alarm events in an SQLite events database and keeps the stored rows in an in-memory list,
 * raising EventNew for each one. Add inserts the event, rereads it by its new id, appends it under
 * a lock on the list, then notifies subscribers. The list starts empty rather than loaded from the
 * database.
 */
using System.Collections.Generic;
using AlarmButtonMonitor.Database;
using CYSANIX.SqliteWrapper;

namespace AlarmButtonMonitor.Events
{
    public class EventsManager
    {
        public delegate void EventChangeHandler(ItemEvent evnt);

        public event EventChangeHandler EventNew;

        private List<ItemEvent> _events;

        private DatabaseEvents Database { get; set; }

        public List<ItemEvent> Events { get { return _events; } private set { _events = value; } }

        public EventsManager()
        {
            this.Database = new DatabaseEvents(Utils.PathHelper.PathData, "events", SynchronousType.Off, JournalMode.WAL, true);
            this.Events = new List<ItemEvent>();
        }

        public void Add(ItemEvent value)
        {
            int id = this.Database.Insert(value);
			if(id > 0){
				// The caller's object is replaced by the stored copy. If rereading finds nothing,
				// the list and subscribers are left untouched.
				value = this.Database.GetSingle(id);
				if(value == null)
					return;
				lock(this.Events){
					this.Events.Add(value);
				}
				var event1 = this.EventNew;
				if(event1 != null)
					event1(value);
			}
		}
    }
}
