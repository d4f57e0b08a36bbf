/*
 * Payload of a report packet: a subset of Alarm's subscriber fields plus is_fail, with property
 * names used as JSON names.
 */
using Newtonsoft.Json;

namespace EVBEBEX.AlarmButtonMonitorApi.Packets
{
    /// <summary>
    /// Пакет обратной связи
    /// </summary>
    public class Report
    {
        public bool is_fail             { get; set; }
        public string number            { get; set; }
        public string zone              { get; set; }
        public string name              { get; set; }
        public string city              { get; set; }
        public string adds              { get; set; }
        public string phone1            { get; set; }

        public Report()
        {
            // is_fail defaults to true, so JSON lacking is_fail reads as a failure.
            is_fail = true;
        }
    }
}
