/*
 * Payload of an alarm packet: subscriber and button details as strings plus the is_app flag. No
 * JsonProperty attributes are applied, so the JSON names equal the property names.
 */
using Newtonsoft.Json;

namespace EVBEBEX.AlarmButtonMonitorApi.Packets
{
    /// <summary>
    /// Пакет сигнала тревоги
    /// </summary>
    public class Alarm
    {
        public bool is_app                  { get; set; }
        public string button_id             { get; set; }
        public string number                { get; set; }
        public string zone                  { get; set; }
        public string name                  { get; set; }
        public string city                  { get; set; }
        public string adds                  { get; set; }
        public string phone1                { get; set; }
        public string phone2                { get; set; }
        public string location              { get; set; }
        
        public Alarm()
        {
            // is_app defaults to true, so JSON read into an Alarm without an is_app field still
            // reports true.
            is_app = true;
        }
    }
}
