/*
 * Listens for TCP connections on one port and hands each client's bytes to subscribers unchanged.
 * Start closes any previous listener, then runs an accept loop on the thread pool. Each accepted
 * socket is added to a locked client list, announced with ClientConnect and given its own read
 * loop, which ends in Kick. Kick is the only place a client leaves the list, so Stop, a failed
 * Send and a finished read all disconnect through it. Events raised from the accept and read loops
 * fire on pool threads.
 */
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Value;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace CYSANIX.Sockets.Tcp
{
    /// <summary>
    /// TCP сервер: принимает подключения и отдаёт прочитанные данные как есть
    /// </summary>
    public class TcpServer
    {
        public event EventHandler<ClientConnectionArgs> ClientConnect;
        public event EventHandler<ClientConnectionArgs> ClientDisconnect;
        public event EventHandler<ReceiveServerArgs> ReceiveMessage;
        public event EventHandler<ErrorServerArgs> ServerErrors;
        public event ServerStatusHandler ListenerStatus;

        private readonly List<SocketValue> clients = new List<SocketValue>();
        private TcpListener listener;

        public bool IsListen { get; private set; }

        public int ClientCount
        {
            get { lock (clients) return clients.Count; }
        }

        /// <summary>
        /// Копия списка подключений
        /// </summary>
        public List<SocketValue> ConnectionList
        {
            get { lock (clients) return new List<SocketValue>(clients); }
        }

        public void Start(int port)
        {
            // Calling Stop first means a second Start closes the old listener and its clients
            // instead of leaving two accept loops running.
            Stop();
            TcpListener current = new TcpListener(IPAddress.Any, port);
            try
            {
                current.Start();
            }
            catch (Exception ex)
            {
                ServerErrors?.Invoke(this, new ErrorServerArgs(ServerErrorType.FailListen, ex.Message));
                return;
            }
            // The field is set only after a successful Start. The accept loop compares it with its
            // own listener to tell a deliberate Stop from a failure.
            listener = current;
            IsListen = true;
            ListenerStatus?.Invoke(this, ServerStatus.ServerStart);
            // Циклы приёма идут в пуле потоков, без контекста синхронизации вызывающего
            Task.Run(() => Accept(current));
        }

        public void Stop()
        {
            TcpListener current = listener;
            // Clearing the field before current.Stop lets the accept loop's catch see listener !=
            // current and exit without reporting an error.
            listener = null;
            if (current == null)
                return;
            current.Stop();
            IsListen = false;
            // This iterates a copy because Kick removes entries from clients.
            foreach (SocketValue client in ConnectionList)
                Kick(client.SocketID);
            ListenerStatus?.Invoke(this, ServerStatus.ServerStop);
        }

        private async Task Accept(TcpListener current)
        {
            try
            {
                while (true)
                {
                    SocketValue client = new SocketValue(await current.AcceptSocketAsync());
                    lock (clients)
                        clients.Add(client);
                    ClientConnect?.Invoke(this, new ClientConnectionArgs(client.SocketID, client.RemoteIP, client.RemotePort));
                    // Receive is not awaited, so the loop goes straight back to accepting while
                    // this client is read concurrently.
                    Receive(client);
                }
            }
            catch (Exception ex)
            {
                // Остановлен через Stop
                if (listener != current)
                    return;
                current.Stop();
                listener = null;
                IsListen = false;
                ServerErrors?.Invoke(this, new ErrorServerArgs(ServerErrorType.ServerNotListen, ex.Message));
                ListenerStatus?.Invoke(this, ServerStatus.ServerStop);
            }
        }

        private async Task Receive(SocketValue client)
        {
            await TcpClient.Read(client.Socket, data => ReceiveMessage?.Invoke(this, new ReceiveServerArgs(client.SocketID, data)));
            // Runs once the read task completes. If Stop or Send already removed the client, this
            // Kick finds nothing and returns.
            Kick(client.SocketID);
        }

        /// <summary>
        /// Отключить клиента
        /// </summary>
        public void Kick(IntPtr socket_id)
        {
            SocketValue client;
            lock (clients)
            {
                client = clients.Find(c => c.SocketID == socket_id);
                // Unknown or already removed ids return here. When Stop, Send and Receive all kick
                // the same client, only the first closes it and raises ClientDisconnect.
                if (client == null)
                    return;
                clients.Remove(client);
            }
            client.Socket.Close();
            ClientDisconnect?.Invoke(this, new ClientConnectionArgs(client.SocketID, client.RemoteIP, client.RemotePort));
        }

        public void Send(IntPtr socket_id, byte[] data)
        {
            SocketValue client;
            lock (clients)
                client = clients.Find(c => c.SocketID == socket_id);
            if (client == null)
                return;
            try
            {
                // Locking on the client object serializes Sends to the same socket. Any exception
                // kicks the client.
                lock (client)
                    client.Socket.Send(data);
            }
            catch (Exception)
            {
                Kick(socket_id);
            }
        }

        public void Send(IntPtr socket_id, string data)
        {
            // The text goes out as UTF-8 bytes with no terminator or length prefix added.
            Send(socket_id, Encoding.UTF8.GetBytes(data));
        }
    }
}
