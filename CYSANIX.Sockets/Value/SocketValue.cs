/*
 * Captures, at construction only, a connected socket with its handle as id and its remote IP and
 * port. The cast needs an IP endpoint; if RemoteEndPoint is null, reading point.Address throws.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace CYSANIX.Sockets.Value
{
    /// <summary>
    /// Подключение к серверу
    /// </summary>
    public class SocketValue
    {
        public IntPtr SocketID { get; }
        public string RemoteIP { get; }
        internal int RemotePort { get; }
        internal Socket Socket { get; }

        internal SocketValue(Socket socket)
        {
            IPEndPoint point = (IPEndPoint)socket.RemoteEndPoint;
            Socket = socket;
            SocketID = socket.Handle;
            RemoteIP = point.Address.ToString();
            RemotePort = point.Port;
        }
    }
}
