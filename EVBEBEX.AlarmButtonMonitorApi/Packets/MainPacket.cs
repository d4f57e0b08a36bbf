using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EVBEBEX.AlarmButtonMonitorApi.Packets
{
    /// <summary>
    /// Основной пакет
    /// </summary>
    public class  MainPacket
    {
        /// <summary>
        /// Тип пакета
        /// </summary>
        [JsonProperty("type")]
        public PacketType type      { get; set; }
        
        /// <summary>
        /// - Сериализированный json-объект
        /// </summary>
        public JToken data          { get; set; }
        
        /// <summary>
        /// - Сериализированный json-объект с деталями об ошибке
        /// </summary>
        public string message       { get; set; }
    }
}
