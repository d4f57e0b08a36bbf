/*
 * Base for protocol servers that wraps a socket-library TCP server and re-raises its connect,
 * disconnect, receive, status and error notifications as this library's events. Start and Stop arm
 * two timers under a shared lock: a five-second watchdog that restarts listening while a start is
 * still wanted, and a heartbeat that sends one byte to every connection. Derived classes override
 * the socket handlers and feature properties, and raise events through the protected Call helpers.
 * The ServerStart flag links Stop to the watchdog: once cleared, the watchdog no longer restarts
 * the server.
 */
using CYSANIX.Sockets;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Tcp;
using CYSANIX.Sockets.Value;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.Interfaces;
using EVBEBEX.Protocols.Filtering;
using System;
using System.Threading.Tasks;
using System.Timers;

namespace EVBEBEX.Protocols.BaseClasses
{
    public abstract class MainTcpServer : IProtocol, ISettingTcpServer
    {
        public event ConnectionStatusHandler ClientConnected;

        public event ConnectionStatusHandler ClientDisconnected;

        public event ReceiveEventHadler ReceiveData = null;

        public event ReceiveEventHadler ReceiveDataDouble = null;

        public event ServerStatusHandler ServerStatus = null;

        public event CommandStatusHadler StatusData = null;

        public event EventHandler<DataErrorArgs> ErrorMessage = null;

        public event EventHandler<DataStreamArgs> DataStream;

        /// <summary>
        /// Plain stored setting with no use in this class; derived servers read it through the
        /// virtual FilterTimeout property.
        /// </summary>
        private int filterTimeout = 3;
        private int serverPort = 15000;
        private bool filterOnlyMain = true;
        private bool numberIsHex;
        /// <summary>
        /// Seconds between heartbeats; converted to milliseconds when the heartbeat timer is
        /// configured.
        /// </summary>
        private int heartbeatInterval = 30;
        private SessionManager sessionsManager = new SessionManager();
        /// <summary>
        /// Cleared on every Start and Stop, so no entries carry over from one listening session to
        /// the next.
        /// </summary>
        private DuplicateFilter packetQueue = new DuplicateFilter();
        private int tag = -1;
        protected TcpServer SocketServer = SocketsFactory.TcpServer();
        protected Timer WatchTimer = new Timer();
        private Timer heartbeatTimer = new Timer();
        private object syncRoot = new object();
        /// <summary>
        /// Volatile because timer callbacks on pool threads read these flags outside the lock.
        /// </summary>
        protected volatile bool ServerStart = false;
        protected volatile bool ServerListening = false;
        private int receivePacket = 0;

        public int ClientsCount
        {
            get
            {
                return SocketServer.ClientCount;
            }
        }

        public virtual bool CommandsArm
        {
            get
            {
                return false;
            }
        }

        public virtual bool CommandsOuts
        {
            get
            {
                return false;
            }
        }

        public virtual int FilterTimeout
        {
            get
            {
                return filterTimeout;
            }
            set
            {
                filterTimeout = value;
            }
        }

        public virtual int ServerPort
        {
            get
            {
                return serverPort;
            }
            set
            {
                serverPort = value;
            }
        }

        public bool IsServerStart
        {
            get
            {
                return ServerStart;
            }
        }

        public bool IsListening
        {
            get
            {
                return ServerListening;
            }
        }

        public int ReceivePacket
        {
            get
            {
                return receivePacket;
            }
            protected set
            {
                receivePacket = value;
            }
        }

        public virtual ProtocolType DataType
        {
            get
            {
                return ProtocolType.None;
            }
        }

        public ConnectionType SettingType
        {
            get
            {
                return ConnectionType.TcpServer;
            }
        }

        public virtual bool FilterOnlyMain
        {
            get
            {
                return filterOnlyMain;
            }
            set
            {
                filterOnlyMain = value;
            }
        }

        public virtual bool NumberIsHEX
        {
            get
            {
                return numberIsHex;
            }
            set
            {
                numberIsHex = value;
            }
        }

        /// <summary>
        /// Setting this does not retime a running heartbeat; the new value is applied on the next
        /// Start. A value of zero or less makes the timer's Interval assignment throw, since
        /// System.Timers.Timer requires a positive interval.
        /// </summary>
        public virtual int HeartbeatInterval
        {
            get
            {
                return heartbeatInterval;
            }
            set
            {
                heartbeatInterval = value;
            }
        }

        public SessionManager SessionsManager
        {
            get
            {
                return sessionsManager;
            }
            private set
            {
                sessionsManager = value;
            }
        }

        internal DuplicateFilter GetPacketQueue()
        {
            return this.packetQueue;
        }

        internal void SetPacketQueue(DuplicateFilter value)
        {
            this.packetQueue = value;
        }

        public int Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
            }
        }

        public MainTcpServer()
        {
            InitializeServer();
        }

        public MainTcpServer(int port)
        {
            ServerPort = port;
            InitializeServer();
        }

        /// <summary>
        /// Runs from the constructors, so an override of HeartbeatInterval in a derived class runs
        /// before that class's own constructor body. Both timers start disabled and are only
        /// enabled by Start.
        /// </summary>
        private void InitializeServer()
        {
            SocketServer.ClientConnect += SocketServer_OpenClientConnection;
            SocketServer.ClientDisconnect += SocketServer_CloseClientConnection;
            SocketServer.ReceiveMessage += SocketServer_ReceiveMessage;
            SocketServer.ServerErrors += SocketServer_ServerErrors;
            SocketServer.ListenerStatus += new CYSANIX.Sockets.ServerStatusHandler(SocketServer_ServerStatus);
            WatchTimer.Interval = 5000.0;
            WatchTimer.Enabled = false;
            WatchTimer.Elapsed += WatchTimer_Elapsed;
            // For the default 30 seconds this gives 30 * 1000 = 30000 ms.
            heartbeatTimer.Interval = HeartbeatInterval * 1000;
            heartbeatTimer.Enabled = false;
            heartbeatTimer.Elapsed += HeartbeatTimer_Elapsed;
        }

        /// <summary>
        /// Each Call helper raises its event on a thread-pool task, so handlers run asynchronously.
        /// Their order relative to one another is not fixed, and a handler's exception stays in its
        /// task instead of reaching the caller. The event field is read when the task runs, not
        /// when the helper is called.
        /// </summary>
        protected void CallClientConnected(nint socket_id)
        {
            Task.Factory.StartNew(() => ClientConnected?.Invoke(this, socket_id));
        }

        protected void CallClientDisconnected(nint socket_id)
        {
            Task.Factory.StartNew(() => ClientDisconnected?.Invoke(this, socket_id));
        }

        protected void CallReceiveData(ItemMainPacket packet)
        {
            Task.Factory.StartNew(() => ReceiveData?.Invoke(this, packet));
        }

        protected void CallReceiveDataDouble(ItemMainPacket packet)
        {
            Task.Factory.StartNew(() => ReceiveDataDouble?.Invoke(this, packet));
        }

        protected void CallServerStatus(ServerStatus status)
        {
            Task.Factory.StartNew(() => ServerStatus?.Invoke(this, status));
        }

        protected void CallStatusData(ItemAnswerPacket packet)
        {
            Task.Factory.StartNew(() => StatusData?.Invoke(this, packet));
        }

        protected void CallErrorMessage(DataErrorArgs value)
        {
            Task.Factory.StartNew(() => ErrorMessage?.Invoke(this, value));
        }

        protected void CallDataStream(DataStreamArgs value)
        {
            Task.Factory.StartNew(() => DataStream?.Invoke(this, value));
        }

        /// <summary>
        /// Watchdog: every 5 s, if the socket is not listening but a start is still wanted, restart
        /// on the current port. Stop clears ServerStart first, so a stopped server is not revived.
        /// </summary>
        private void WatchTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!SocketServer.IsListen)
            {
                if (ServerStart)
                {
                    Start(ServerPort);
                }
            }
        }

        private void HeartbeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The heartbeat payload is a single zero byte sent to every connection.
            SendHeartbeat(new byte[1]);
        }

        protected internal virtual void SocketServer_CloseClientConnection(object sender, ClientConnectionArgs e)
        {
            // The session is removed before subscribers hear of the disconnect, so their handlers
            // no longer find it.
            SessionsManager.RemoveBySocket(e.ClientID);
            CallClientDisconnected(e.ClientID);
        }

        protected internal virtual void SocketServer_OpenClientConnection(object sender, ClientConnectionArgs e)
        {
            CallClientConnected(e.ClientID);
        }

        protected internal virtual void SocketServer_ServerErrors(object sender, ErrorServerArgs e)
        {
            ServerErrorType type = e.Type;
            CallErrorMessage(new DataErrorArgs(type.ToString() + " : " + e.Message));

            // Only listen failures also report an Error status. Unlike the other notifications,
            // this one is raised synchronously on the socket thread.
            if (type == ServerErrorType.FailListen || type == ServerErrorType.ServerNotListen)
            {
                ServerStatusHandler serverStatus = ServerStatus;
                if (serverStatus != null)
                {
                    serverStatus.Invoke(this, EVBEBEX.Protocols.ServerStatus.Error);
                }
            }
        }

        /// <summary>
        /// Maps the socket library's start and stop to Listen and Stop and keeps IsListening in
        /// step. Any other status value is ignored.
        /// </summary>
        protected internal virtual void SocketServer_ServerStatus(object sender, CYSANIX.Sockets.ServerStatus e)
        {
            if (e != CYSANIX.Sockets.ServerStatus.ServerStart)
            {
                if (e != CYSANIX.Sockets.ServerStatus.ServerStop)
                {
                    return;
                }

                ServerListening = false;
                CallServerStatus(EVBEBEX.Protocols.ServerStatus.Stop);
            }
            else
            {
                ServerListening = true;
                CallServerStatus(EVBEBEX.Protocols.ServerStatus.Listen);
            }
        }

        protected internal virtual void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            // Only the raw bytes go out as a Read stream event here; derived servers override this
            // to parse packets.
            CallDataStream(new DataStreamArgs(e.MessageBytes, DataStreamType.Read));
        }

        public void Kick(nint socket_id)
        {
            SocketServer.Kick(socket_id);
        }

        public void Send(nint socket_id, byte[] data)
        {
            // The Write stream event is queued before the bytes are handed to the socket.
            CallDataStream(new DataStreamArgs(data, DataStreamType.Write));
            SocketServer.Send(socket_id, data);
        }

        /// <summary>
        /// Held lock serializes this with Stop and with a watchdog-triggered Start(int).
        /// </summary>
        public void Start()
        {
            lock (syncRoot)
            {
                // The watchdog is disabled while the old listener is stopped so that it cannot
                // restart between the stop and the new start. It is re-enabled once the new start
                // is set up.
                if (SocketServer.IsListen)
                {
                    WatchTimer.Enabled = false;
                    SocketServer.Stop();
                }

                GetPacketQueue().Clear();
                ReceivePacket = 0;
                ServerStart = true;
                WatchTimer.Enabled = true;
                // Reapplies HeartbeatInterval so that changes made since the last start take
                // effect.
                heartbeatTimer.Interval = HeartbeatInterval * 1000;
                heartbeatTimer.Enabled = true;
                SocketServer.Start(ServerPort);
            }
        }

        /// <summary>
        /// A port of zero or less keeps the current ServerPort. The watchdog passes ServerPort
        /// itself, so it restarts on the same port.
        /// </summary>
        public void Start(int port)
        {
            lock (syncRoot)
            {
                if (port > 0)
                {
                    ServerPort = port;
                }

                if (SocketServer.IsListen)
                {
                    WatchTimer.Enabled = false;
                    SocketServer.Stop();
                }

                GetPacketQueue().Clear();
                ServerStart = true;
                WatchTimer.Enabled = true;
                heartbeatTimer.Interval = HeartbeatInterval * 1000;
                heartbeatTimer.Enabled = true;
                SocketServer.Start(ServerPort);
            }
        }

        public void Stop()
        {
            lock (syncRoot)
            {
                // Cleared before the timers and socket stop, so a watchdog tick already in
                // progress sees no start wanted.
                ServerStart = false;
                WatchTimer.Enabled = false;
                heartbeatTimer.Enabled = false;
                SocketServer.Stop();
                GetPacketQueue().Clear();
                ReceivePacket = 0;
            }
        }

        /// <summary>
        /// Copies the connection list into an array first, so connections joining or leaving during
        /// the loop do not disturb the iteration. Each send also raises a Write data-stream event.
        /// </summary>
        protected internal virtual void SendHeartbeat(byte[] data)
        {
            SocketValue[] array = SocketServer.ConnectionList.ToArray();
            for (int i = 0; i < array.Length; i++)
            {
                SocketValue socketValue = array[i];
                Send(socketValue.SocketID, data);
            }
        }
    }
}
