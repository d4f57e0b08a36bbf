// Stands in for the maker's cloud server that the program's cloud client (MonitorClient) connects to.
// It speaks the program's own format with the program's packet classes, keeps the connected monitors,
// answers Ping, logs what a monitor sends, and sends them what is typed on its input.
// It refuses every Auth: the company's licence stays in force.
using System;
using AlarmButtonMonitor;
using AlarmButtonMonitor.CloudClient;
using AlarmButtonMonitor.Protocols;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Tcp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    class Program
    {
        static readonly TcpServer server = new TcpServer();
        static int alarmIndex;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 2020;
            server.ClientConnect += (s, e) => Console.WriteLine($"monitor {e.ClientID} connected from {e.ClientIP}:{e.ClientPort}");
            server.ClientDisconnect += (s, e) => Console.WriteLine($"monitor {e.ClientID} disconnected");
            server.ReceiveMessage += Receive;
            server.Start(port);
            Console.WriteLine($"cloud on port {port}. Commands: alarm ID [LAT, LON] | add ID [NAME] | update ID PHONE [PHONE2] | delete ID | location ID LAT, LON | result AddSuccess|AddError|NotExist|AnotherCompany|UsedMaxLimit");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 2)
                    continue;
                string id = words[1], rest = words.Length > 2 ? words[2] : string.Empty;
                switch (words[0])
                {
                    case "alarm": SendAll(MonitorPacketType.Alarm, new DataAlarm { index = ++alarmIndex, button_id = id, geo_location = rest }); break;
                    case "add": SendAll(MonitorPacketType.ButtonAdd, new DataButton { button_id = id, name = rest }); break;
                    // the cloud's answer to ButtonSend: the button's phones
                    case "update":
                        string[] phones = (rest + " ").Split(' ');
                        SendAll(MonitorPacketType.ButtonSend, new DataButton { button_id = id, phone = phones[0], phone2 = phones[1] });
                        break;
                    case "delete": SendAll(MonitorPacketType.ButtonDelete, new DataButton { button_id = id }); break;
                    case "location": SendAll(MonitorPacketType.LocationUpdate, new DataLocation { button_id = id, geo_location = rest }); break;
                    case "result": SendAll(MonitorPacketType.ButtonAddResult, null, id); break;
                }
            }
            server.Stop();
        }

        static void Receive(object sender, ReceiveServerArgs e)
        {
            foreach (string hex in PacketHelper.GetPacketsList(e.MessageString))
            {
                PacketClient packet = JsonConvert.DeserializeObject<PacketClient>(PacketHelper.PacketDecrypt(hex));
                if (packet == null)
                    continue;
                if (packet.query == nameof(MonitorPacketType.Ping))
                {
                    Send(e.ClientID, MonitorPacketType.Ping, true, packet.data);
                    continue;
                }
                Console.WriteLine($"monitor {e.ClientID}: {packet.query} {JsonConvert.SerializeObject(packet.data)}");
                if (packet.query == nameof(MonitorPacketType.Auth))
                    Send(e.ClientID, MonitorPacketType.Auth, false, packet.data, "licence refused");
            }
        }

        static void SendAll(MonitorPacketType type, object data, string message = "")
        {
            foreach (var client in server.ConnectionList)
                Send(client.SocketID, type, true, data, message);
            Console.WriteLine($"{type} sent to {server.ClientCount} monitor(s)");
        }

        static void Send(IntPtr client, MonitorPacketType type, bool success, object data, string message = "")
        {
            var packet = new PacketServer { success = success, querytype = type.ToString(), data = data == null ? null : JToken.FromObject(data), message = message };
            server.Send(client, PacketHelper.PacketEncrypt(PacketHelper.SerializeData(packet)));
        }
    }
}
