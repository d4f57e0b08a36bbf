// Stands in for the maker's cloud server that the program's cloud client (MonitorClient) connects to.
// It speaks the program's own format with the program's packet classes: it accepts a monitor's connection,
// answers Ping, logs what a monitor sends and refuses every Auth, so the company's licence stays in force
// and a refused monitor is served nothing.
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

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 2020;
            server.ClientConnect += (s, e) => Console.WriteLine($"monitor {e.ClientID} connected from {e.ClientIP}:{e.ClientPort}");
            server.ClientDisconnect += (s, e) => Console.WriteLine($"monitor {e.ClientID} disconnected");
            server.ReceiveMessage += Receive;
            server.Start(port);
            Console.WriteLine($"cloud on port {port}; Enter stops it");
            Console.ReadLine();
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

        static void Send(IntPtr client, MonitorPacketType type, bool success, object data, string message = "")
        {
            var packet = new PacketServer { success = success, querytype = type.ToString(), data = data == null ? null : JToken.FromObject(data), message = message };
            server.Send(client, PacketHelper.PacketEncrypt(PacketHelper.SerializeData(packet)));
        }
    }
}
