namespace AlarmButtonMonitor.Buttons.Database
{
    using Dapper.FluentMap.Dommel.Mapping;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class PointTime
    {
        public PointTime()
        {
            Index = -1;
            ButtonID = -1;
            Days = string.Empty;
            // Defaults to 1440 (24 h × 60 min), so with TimeStart left at 0 the window spans a
            // whole day, assuming both values are minutes.
            TimeStop = (int)(new TimeSpan(24, 0, 0).TotalMinutes);
            Interval = 30;
        }

        /// <summary>
        /// Results are lazy: Days is split and parsed again on each enumeration.
        /// </summary>
        public IEnumerable<int> GetDayArray()
        {
            // Empty entries are dropped and unparsable ones become -1; for example, "1,,3,x"
            // yields 1, 3, -1, and an empty Days yields nothing.
            return Days.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(e => { int m; return (int.TryParse(e, out m)) ? m : -1; });
        }

        public int Index { get; set; }

        public int ButtonID { get; set; }

        public bool IsControl { get; set; }

        public string Days { get; set; }

        public int TimeStart { get; set; }

        public int TimeStop { get; set; }

        public int Interval { get; set; }

        public DateTime? TimeToCheck { get; set; }

        public DateTime? LastReport { get; set; }
    }

    /// <summary>
    /// Binds PointTime to the "PointTimes" table for Dommel, with every column name matched
    /// case-sensitively (the true argument).
    /// </summary>
    public class PointTimeMap : DommelEntityMap<PointTime>
    {
        public PointTimeMap()
        {
            ToTable("PointTimes");
            // Index is the key and an identity column, so its value is assigned by the database.
            Map(e => e.Index).ToColumn("Index", true).IsKey().IsIdentity();
            Map(e => e.ButtonID).ToColumn("ButtonID", true);
            Map(e => e.IsControl).ToColumn("IsControl", true);
            Map(e => e.Days).ToColumn("Days", true);
            Map(e => e.TimeStart).ToColumn("TimeStart", true);
            Map(e => e.TimeStop).ToColumn("TimeStop", true);
            Map(e => e.Interval).ToColumn("Interval", true);
            Map(e => e.TimeToCheck).ToColumn("TimeToCheck", true);
            Map(e => e.LastReport).ToColumn("LastReport", true);
        }
    }
}
