using System;
using System.IO;
using System.Linq;
using AlarmButtonMonitorClient;
using AlarmButtonMonitorClient.Model;
using CYSANIX.SqliteWrapper;
using Xunit;

namespace AlarmButtonMonitor.Tests
{
    public class ClientTests
    {
        [Fact]
        public void DatabaseKeepsAlarmsAndReports()
        {
            var db = new DatabaseAlarm(Path.GetTempPath(), Guid.NewGuid() + ".db", SynchronousType.Normal, JournalMode.WAL, true);
            int index = db.InsertAlarm(new AlarmHistoryItem { DeviceID = "7", Name = "Shop", Location = new AlarmButtonMonitorClient.GeoLocation("55.75, 37.61") });
            db.InsertReport(new ReportHistoryItem { Phone = "79001234567", IsFail = false });
            db.InsertReport(new ReportHistoryItem { Phone = "79001234568" });
            var alarm = db.GetSingleAlarm(index);
            Assert.Equal("37.61", alarm.Location.Longitude);
            Assert.Equal(new[] { false, true }, db.GetTableReport().Select(o => o.IsFail));
            Assert.True(db.DeleteAlarm(index));
            Assert.Empty(db.GetTableAlarm());
        }
    }
}
