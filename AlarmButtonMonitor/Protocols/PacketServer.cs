/*
 * Holds a server reply, made of a success flag, a query type name, a raw JSON payload and a
 * message.
 */
using Newtonsoft.Json.Linq;

namespace AlarmButtonMonitor.Protocols
{
    /// <summary>
    /// class middleware data from server.
    /// </summary>
    public class PacketServer
    {
        public bool success { get; set; }
        public string querytype { get; set; }
        public JToken data { get; set; }
        public string message { get; set; }

        public PacketServer()
        {
            // nameof gives the member's name as a string, so querytype starts as "NN", success
            // stays false and data stays null until assigned.
            querytype = nameof(Client2ServerQueryType.NN);
            message = string.Empty;
        }
    }
}
