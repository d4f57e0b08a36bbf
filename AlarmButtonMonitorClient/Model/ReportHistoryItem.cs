/*
 * Holds one report history entry, builds it from report event data, and maps its failure flag to a
 * status text looked up by key.
 */
using System;

namespace AlarmButtonMonitorClient.Model
{
    public class ReportHistoryItem
    {
        public int Index { get; set; }
        public bool IsFail { get; set; }
        public DateTime TimeReport { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }
        public string Description
        {
            get
            {
                // Description is computed on each read from IsFail, so it follows later changes to
                // that flag.
                if(IsFail)
                    return Gui.Helper.GuiHelper.GetGeneral("report_msg_device_fail");
                else
                    return Gui.Helper.GuiHelper.GetGeneral("report_msg_device_success");
            }
        }

        public ReportHistoryItem()
        {
            Index = -1;
            // Defaults to failure; Build overwrites it with the event's flag.
            IsFail = true;
            TimeReport = DateTime.Now;
            Phone = string.Empty;
            Name = string.Empty;
        }

        public static ReportHistoryItem Build(ClientApi.DataReportArgs data)
        {
            ReportHistoryItem item = null;
            try
            {
                ReportHistoryItem createdItem = new ReportHistoryItem();
                createdItem.IsFail = data.IsFail;
                createdItem.Phone = data.Phone;
                createdItem.Name = data.Name;

                item = createdItem;
            }
            catch{ }

            return item;
        }
    }
}
