/*
 * Converts objects to and from JSON with Newtonsoft and swallows every exception. Both methods
 * return null on failure, so callers must check for null.
 */
using Newtonsoft.Json;
using EVBEBEX.AlarmButtonMonitorApi.Packets;

namespace EVBEBEX.AlarmButtonMonitorApi
{
    public class Parser
    {
        public static string ToJson(object data)
        {
            try
            {
                return JsonConvert.SerializeObject(data, Formatting.Indented);
            }
            catch
            {
                return null;
            }
        }

        public static MainPacket FromJson(string json)
        {
            MainPacket packet = null;
            try
            {
                // Invalid or null input throws inside the call and is caught, leaving packet null.
                packet = JsonConvert.DeserializeObject<MainPacket>(json);
            }
            catch
            {
            }
            return packet;
        }
    }
}
