// Stands in for the central station's Surgard receiver: the protocols library's Surgard TcpServer acknowledges and prints each record
using System;
using EVBEBEX.Protocols.Surgard;

namespace SurgardReceiver
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var server = new TcpServer(args.Length > 0 ? int.Parse(args[0]) : 1060);
            server.ReceiveData += (s, p) => Console.WriteLine($"{DateTime.Now:T} {p.Number} {p.Code} {p.Section} {p.Zone}");
            server.Start();
            Console.WriteLine($"Surgard receiver on port {server.ServerPort}; Enter stops it");
            Console.ReadLine();
            server.Stop();
        }
    }
}
