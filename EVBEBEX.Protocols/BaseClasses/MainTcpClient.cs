using System;
using System.Threading.Tasks;
using System.Timers;
using EVBEBEX.Protocols.Arguments;
using CYSANIX.Sockets.Tcp;
using EVBEBEX.Protocols.Buffering;

namespace EVBEBEX.Protocols.BaseClasses
{
    /// <summary>
    /// Базовый класс для TCP клиентов
    /// </summary>
    public abstract class MainTcpClient : Interfaces.IProtocolClient, Interfaces.ISettingTcpClient
    {
        /// <summary>
        /// Делегат, срабатывает при изменении статуса
        /// </summary>
        public event ClientStatusHandler ClientStatus;

        /// <summary>
        /// Делегат, срабатывает при отправке пакета
        /// </summary>
        public event SendStatusHadler SendStatus;

        /// <summary>
        /// Делегат, срабатывает при ошибке
        /// </summary>
        public event EventHandler<DataErrorArgs> ErrorMessage;

        /// <summary>
        /// Делегат, срабатывает при получении/отправки пакета 
        /// </summary>
        public event EventHandler<DataStreamArgs> DataStream;

        /// <summary>
        /// Код протокола
        /// </summary>
        public virtual ProtocolType DataType => ProtocolType.None;

        /// <summary>
        /// Код клиента
        /// </summary>
        public ConnectionType SettingType => ConnectionType.TcpClient;

        /// <summary>
        /// Постоянное подключение
        /// </summary>
        public bool AlwaysConnected {get;set;}

        /// <summary>
        /// Количество пакетов которые находятся в отправке
        /// </summary>
        public int SendingPacket {get;set;}

        /// <summary>
        /// Тег, доп. данные
        /// </summary>
        public int Tag {get;set;}

        /// <summary>
        /// IP адрес сервера
        /// </summary>
        public string ServerHost {get;set;}

        /// <summary>
        /// Порт сервера
        /// </summary>
        public int ServerPort {get;set;}

        /// <summary>
        /// Флаг того что клиент запущен
        /// </summary>
        public bool IsClientStart => ClientStart;

        /// <summary>
        /// Флаг того что клиент подключен
        /// </summary>
        public bool IsClientConnected => ClientConnected;

        /// <summary>
        /// Интвервал таймера охранника (в секундах)
        /// </summary>
        public virtual int HeartbeatInterval {get;set;} = 30;

        /// <summary>
        /// Очередь сообщений
        /// </summary>
        internal ItemPacketBuffer packetQueue;

        /// <summary>
        /// Флаг запуска клиента
        /// </summary>
        protected volatile bool ClientStart;

        /// <summary>
        /// Флаг подключено
        /// </summary>
        protected volatile bool ClientConnected;
        

        /// <summary>
        /// Таймер
        /// </summary>
        private Timer _heartbeatTimer;

        /// <summary>
        /// Объект блокировки класса
        /// </summary>
        private object _lock;

        /// <summary>
        /// Блокировка объекта
        /// </summary>
        private object Lock { get => _lock; set => _lock = value; }

        /// <summary>
        /// Клиент
        /// </summary>
        protected TcpClient SocketClient;

        /// <summary>
        /// Таймер переподключения
        /// </summary>
        protected Timer WatchTimer;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        internal MainTcpClient()
        {
            // Socket, timers and lock are created once per instance. Connect and Disconnect reuse
            // the same TcpClient, so handlers attached in InitClient stay for its lifetime.
            SocketClient = new TcpClient();
            WatchTimer = new Timer();
            _heartbeatTimer = new Timer();
            _lock = new object();

            // The default host comes from the resource table and the default port is 3000.
            // AlwaysConnected starts on, so the watch timer reconnects after any drop.
            ServerHost = GetResourceString(1136);
            ServerPort = 3000;
            packetQueue = new ItemPacketBuffer();
            AlwaysConnected = true;
            Tag = -1;

            InitClient();
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="host">IP адрес сервера</param>
        /// <param name="port">Порт сервера</param>
        internal MainTcpClient(string host, int port)
        {
            SocketClient = new TcpClient();
            WatchTimer = new Timer();
            _heartbeatTimer = new Timer();
            _lock = new object();

            ServerHost = host;
            ServerPort = port;
            packetQueue = new ItemPacketBuffer();
            AlwaysConnected = true;
            Tag = -1;

            InitClient();
        }

        /// <summary>
        /// Инициализация клиента
        /// </summary>
        private void InitClient()
        {
            SocketClient.ClientErrors += SocketClient_ClientErrors;
            // Seconds to milliseconds, e.g. 30 becomes 30000. It is read again on every Connect,
            // and the timer stays off until then.
            _heartbeatTimer.Interval = HeartbeatInterval * 1000;
            _heartbeatTimer.Enabled = false;
            _heartbeatTimer.Elapsed += _heartbeatTimer_Elapsed;

            // Every 5000 ms the watch timer either advances the send queue or reconnects.
            WatchTimer.Interval = 5000;
            WatchTimer.Enabled = false;
            WatchTimer.Elapsed += WatchTimer_Elapsed;

            SocketClient.ReceiveMessage += SocketClient_ReceiveMessage;

            SocketClient.Connected += SocketClient_Connected;
            SocketClient.Disconnected += SocketClient_Disconnected;
        }

        /// <summary>
        /// Срабатывает при истичении таймера охранника
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _heartbeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The heartbeat is one zero byte, sent only when nothing is queued; SendHeartbeat also
            // requires a live connection.
            if (packetQueue.GetPacketCount() == 0)
                SendHeartbeat(new byte[1]);
        }

        /// <summary>
        /// Таймер переподключения сработал
        /// </summary>
        private void WatchTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Does nothing after Disconnect. While connected, it sends the next item when the
            // queue asks for a new selection; this is how packets that Send left waiting go out.
            // While disconnected, it reconnects only if AlwaysConnected is set, and Connect resets
            // the queue first.
            if (!ClientStart) { return; }
            if (SocketClient.IsConnected)
            {
                if (packetQueue.NeedsSelection())
                    SendFromQueue(packetQueue.SelectNextItem());
                return;
            }
            if (AlwaysConnected)
                Connect();
        }

        /// <summary>
        /// Получение данных
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal virtual void SocketClient_ReceiveMessage(object sender, CYSANIX.Sockets.Arguments.ReceiveClientArgs e)
        {
            // DataStream reports incoming bytes only if an override still calls this base method.
            CallDataStream(new DataStreamArgs(e.MessageBytes, DataStreamType.Read));
        }

        /// <summary>
        /// Отключение
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal virtual void SocketClient_Disconnected(object sender, EventArgs e)
        {
            // ClientConnected follows socket events, not Connect calls, because Connect returns
            // before the socket is up.
            ClientConnected = false;
            CallClientStatus(Protocols.ClientStatus.Disconnect);
        }

        /// <summary>
        /// Подключение
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal virtual void SocketClient_Connected(object sender, EventArgs e)
        {
            ClientConnected = true;
            CallClientStatus(Protocols.ClientStatus.Connect);
        }

        /// <summary>
        /// Ошибка клиента
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal virtual void SocketClient_ClientErrors(
            object sender, CYSANIX.Sockets.Arguments.ErrorClientArgs e)
        {
            // The text is the error type, a resource separator, then the message; StackTrace is
            // empty.
            CallErrorMessage(new DataErrorArgs(e.Type.ToString() + GetResourceString(1158) + e.Message));
        }

        /// <summary>
        /// Подключить
        /// </summary>
        public void Connect()
        {
            lock (Lock)
            {
                // A live socket is dropped first. WatchTimer is paused so a tick cannot start
                // another connect during the drop.
                if (SocketClient.IsConnected)
                {
                    WatchTimer.Enabled = false;
                    SocketClient.Disconnect();
                }
                // The queue is reset on every connect, including automatic reconnects from the
                // watch timer.
                packetQueue.Reset();
                // Must be true before the timer is enabled, or the first tick returns early.
                ClientStart = true;

                WatchTimer.Enabled = true;
                _heartbeatTimer.Interval = HeartbeatInterval * 1000;
                _heartbeatTimer.Enabled = true;

                // Connection is raised before the attempt, and Connect or Disconnect follow from
                // socket events. Since each event runs on its own task, they can arrive out of
                // order.
                CallClientStatus(Protocols.ClientStatus.Connection);
                // The connect runs on a thread-pool task, so the lock is released at once;
                // exceptions from it stay inside that task.
                Task.Factory.StartNew(() => SocketClient.Connect(ServerHost, ServerPort));
            }
        }

        /// <summary>
        /// Подключить
        /// </summary>
        /// <param name="host">IP адрес сервера</param>
        /// <param name="port">Порт сервера</param>
        public void Connect(string host, int port)
        {
            lock (Lock)
            {
                // Host and port are stored so later automatic reconnects use them. The rest
                // mirrors Connect().
                ServerHost = host;
                ServerPort = port;
                if (SocketClient.IsConnected)
                {
                    WatchTimer.Enabled = false;
                    SocketClient.Disconnect();
                }
                packetQueue.Reset();
                SendingPacket = 0;
                ClientStart = true;

                WatchTimer.Enabled = true;
                _heartbeatTimer.Interval = HeartbeatInterval * 1000;
                _heartbeatTimer.Enabled = true;

                CallClientStatus(Protocols.ClientStatus.Connection);
                Task.Factory.StartNew(() => SocketClient.Connect(ServerHost, ServerPort));
            }
        }

        /// <summary>
        /// Отключить
        /// </summary>
        public void Disconnect()
        {
            lock (Lock)
            {
                // Cleared first so later watch ticks do nothing.
                ClientStart = false;

                WatchTimer.Enabled = false;
                _heartbeatTimer.Enabled = false;

                SendingPacket = 0;
                packetQueue.Reset();
                SocketClient.Disconnect();

                CallClientStatus(Protocols.ClientStatus.Disconnect);
            }
        }

        /// <summary>
        /// Отправить данные, добавит в очередь
        /// </summary>
        /// <param name="data"></param>
        public void Send(ItemMainPacket data)
        {
            // A packet already queued is not added again. If an item is in flight, the new one
            // waits. If it is the only packet, it is sent at once; otherwise sending is left to
            // the watch timer.
            packetQueue.AddPacketIfAbsent(data);
            if (packetQueue.GetCurrentItem() != null) return;
            if (packetQueue.GetPacketCount() == 1)
                SendFromQueue(packetQueue.SelectNextItem());
        }

        /// <summary>
        /// Отправить данные, напрямую
        /// </summary>
        /// <param name="data"></param>
        public void Send(byte[] data)
        {
            // Bypasses the queue entirely. The write is reported before sending, whether or not
            // the socket is connected.
            CallDataStream(new DataStreamArgs(data, DataStreamType.Write));
            SocketClient.Send(data);
        }

        /// <summary>
        /// Отправление данных
        /// </summary>
        /// <param name="packet"></param>
        protected internal virtual void SendFromQueue(ItemMainPacket packet)
        {
        }

        /// <summary>
        /// Отправление ping пакета
        /// </summary>
        /// <param name="data"></param>
        protected internal virtual void SendHeartbeat(byte[] data)
        {
            if (SocketClient.IsConnected)
                Send(data);
        }

        /// <summary>
        /// As in BaseComPort, events are raised on thread-pool tasks, are unordered, and handler
        /// exceptions stay inside the task.
        /// </summary>
        protected void CallClientStatus(ClientStatus value) =>
            Task.Factory.StartNew(() => ClientStatus?.Invoke(this, value));

        protected void CallSendStatus(ItemMainPacket value) =>
            Task.Factory.StartNew(() => SendStatus?.Invoke(this, value));

        protected void CallErrorMessage(DataErrorArgs value) =>
            Task.Factory.StartNew(() => ErrorMessage?.Invoke(this, value));

        protected void CallDataStream(DataStreamArgs value) =>
            Task.Factory.StartNew(() => DataStream?.Invoke(this, value));

        internal static string GetResourceString(int id)
        {
            return ResourceStrings.GetString(id);
        }
    }
}
