/*
 * Holds one stored report: a phone, when it was added, whether it failed, and its database index.
 */
using System;

namespace AlarmButtonMonitor.Database
{
    public class ReportStatus
    {
        public int Index { get; set; }

        public string Phone { get; set; }

        public DateTime TimeAdd { get; set; }

        public bool IsFail { get; set; }

        public ReportStatus()
        {
            // -1 marks a record not yet inserted; AddReport overwrites it with the new row id.
            this.Index = -1;
            this.Phone = string.Empty;
            this.TimeAdd = DateTime.Now;
            this.IsFail = true;
        }
    }
}
