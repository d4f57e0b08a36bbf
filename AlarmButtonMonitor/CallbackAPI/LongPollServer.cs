/*
 * Runs a TCP push server that tracks connected API clients, authenticates them with a shared key,
 * and broadcasts alarm and report packets to every authenticated client. Socket callbacks from
 * TcpServer add and remove entries in the Clients list, and incoming JSON packets either
 * authenticate the client or answer pings. Two timers run alongside: one kicks clients that are
 * unauthenticated or not alive, the other restarts listening if the socket stopped while the
 * server should be running. Status and client connect/disconnect notifications are raised to
 * subscribers on background tasks. Start must be called before clients can connect; Stop drops the
 * client list and halts both timers.
 */
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Database;
using AlarmButtonMonitor.Events;
using CYSANIX.Sockets;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Tcp;
using EVBEBEX.AlarmButtonMonitorApi;
using EVBEBEX.AlarmButtonMonitorApi.Packets;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;

namespace AlarmButtonMonitor.CallbackAPI
{
    /// <summary>
    /// Clients is the shared state: every callback, timer tick and broadcast that touches it locks
    /// on the list itself, so changes to it must take the same lock.
    /// </summary>
    public class LongPollServer
    {
        #region Protected
        /// <summary>
        /// Handler for the server status event, which is raised with Start, Stop or Error when the
        /// underlying listener changes state or fails.
        /// </summary>
        public delegate void ServerStatusHandler(object sender, EnumStatus e);
        public delegate void ConnectionStatusHandler(object sender, ItemClientApi e);

        /// <summary>
        /// Error comes only from listen failures; Start and Stop mirror the underlying listener
        /// status.
        /// </summary>
        public enum EnumStatus
        {
            Error,
            Stop,
            Start,
        }
        #endregion
        #region Private varible
        private ServerStatusHandler _ServerStatus;
        private ConnectionStatusHandler _ClientConnected;
        private ConnectionStatusHandler _ClientDisconnected;

        /// <summary>
        /// One entry per open socket, added on connect and removed on disconnect; an entry is
        /// authenticated only after a matching key arrives.
        /// </summary>
        private List<ItemClientApi> Clients;
        private TcpServer _server;
        private string _AuthKey;
        /// <summary>
        /// Fires every 30 seconds and kicks any client that is unauthenticated or fails its Alive
        /// check, so a client that never sends a valid key lasts at most about one interval.
        /// </summary>
        private Timer Timer_KeepUp;
        /// <summary>
        /// Fires every 5 seconds and restarts the server if it should be running but the socket is
        /// no longer listening.
        /// </summary>
        private Timer Timer_ErrorListen;
        private int _ServerPort;
        /// <summary>
        /// True from Start until Stop; the error-listen timer uses it to tell a wanted stop from a
        /// lost listener.
        /// </summary>
        private bool _ServerJobStatus;
        #endregion
        #region Events
        /// <summary>
        /// Custom accessors update the delegate field without a lock: each loop reads the field,
        /// builds the combined or reduced delegate, and stores it only if the field still holds the
        /// value read, retrying if another thread changed it in between.
        /// </summary>
        public event ServerStatusHandler ServerStatus
        {
            add
            {
                ServerStatusHandler old, current;
                do
                {
                    old = _ServerStatus;
                    var newd = (ServerStatusHandler)Delegate.Combine(old, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _ServerStatus, newd, old);
                } while (old != current);
            }
            remove
            {
                ServerStatusHandler old, current;
                do
                {
                    old = _ServerStatus;
                    var newd = (ServerStatusHandler)Delegate.Remove(old, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _ServerStatus, newd, old);
                } while (old != current);
            }
        }
        public event ConnectionStatusHandler ClientConnected
        {
            add
            {
                ConnectionStatusHandler old, current;
                do
                {
                    old = _ClientConnected;
                    var newd = (ConnectionStatusHandler)Delegate.Combine(old, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _ClientConnected, newd, old);
                } while (old != current);
            }
            remove
            {

                ConnectionStatusHandler old, current;
                do
                {
                    old = _ClientConnected;
                    var newd = (ConnectionStatusHandler)Delegate.Remove(old, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _ClientConnected, newd, old);
                } while (old != current);
            }
        }
        public event ConnectionStatusHandler ClientDisconnected
        {
            add
            {
                ConnectionStatusHandler old, current;
                do
                {
                    old = _ClientDisconnected;
                    var newd = (ConnectionStatusHandler)Delegate.Combine(old, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _ClientDisconnected, newd, old);
                } while (old != current);
            }
            remove
            {
                ConnectionStatusHandler old, current;
                do
                {
                    old = _ClientDisconnected;
                    var newd = (ConnectionStatusHandler)Delegate.Remove(old, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _ClientDisconnected, newd, old);
                } while (old != current);
            }
        }
        #endregion
        #region Propteties
        /// <summary>
        /// Для авторизации
        /// </summary>
        public string AuthKey
        {
            get { return _AuthKey; }
            set { _AuthKey = value; }
        }
        /// <summary>
        /// Порт сервера
        /// </summary>
        public int ServerPort
        {
            get { return _ServerPort; }
            set { _ServerPort = value; }
        }
        /// <summary>
        /// Сервер работает ?
        /// </summary>
        public bool ServerJobStatus
        {
            // Set only by Start and Stop.
            get { return _ServerJobStatus; }
            private set { _ServerJobStatus = value; }
        }
        #endregion
        #region Main
        public LongPollServer()
        {
            Clients = new List<ItemClientApi>();

            _server = new TcpServer();

            Timer_KeepUp = new Timer();
            Timer_ErrorListen = new Timer();

            // Default port; a change only takes effect at the next Start.
            _ServerPort = 12500;

            // With an empty key every authentication attempt fails, because TxAuth rejects blank
            // keys, so AuthKey must be set before clients can log in.
            _AuthKey = string.Empty;

            InitializeEvents();

            // Both timers are enabled here already, before Start; the error-listen timer does
            // nothing until ServerJobStatus becomes true.
            InitializeTimers();
        }
        /// <summary>
        /// Инициализация событий
        /// </summary>
        private void InitializeEvents()
        {
            _server.ClientDisconnect += _server_ClientDisconnect;
            _server.ClientConnect += _server_ClientConnect;
            _server.ServerErrors += _server_ServerErrors;
            _server.ListenerStatus += _server_ListenerStatus;
            _server.ReceiveMessage += _server_ReceiveMessage;
        }
        /// <summary>
        /// Инициализация таймеров
        /// </summary>
        private void InitializeTimers()
        {
            Timer_ErrorListen.Elapsed += Timer_ErrorListen_Elapsed;
            Timer_ErrorListen.Interval = 5000;
            Timer_ErrorListen.Enabled = true;

            Timer_KeepUp.Elapsed += Timer_KeepUp_Elapsed;
            Timer_KeepUp.Interval = 30000;
            Timer_KeepUp.Enabled = true;
        }
        /// <summary>
        /// Запустить событие
        /// </summary>
        /// <param name="e"></param>
        private void RaiseEvent(EnumStatus e)
        {
            // Handlers run on a thread-pool task, so the caller never blocks on subscribers, and
            // two quickly raised events may reach handlers in either order. The field is copied to
            // a local so an unsubscribe between the null check and the call cannot cause a null
            // invocation.
            Task.Factory.StartNew(() =>
            {
                ServerStatusHandler ngstatus = _ServerStatus;
                if (ngstatus == null)
                    return;
                ngstatus(this, e);
            });
        }
        /// <summary>
        /// Запустить событие
        /// </summary>
        /// <param name="e"></param>
        private void RaiseEvent(ItemClientApi e)
        {
            // Raises ClientConnected, called only after a successful authentication, not when the
            // socket first connects.
            Task.Factory.StartNew(() =>
            {
                ConnectionStatusHandler ngstatus = _ClientConnected;
                if (ngstatus == null)
                    return;
                ngstatus(this, e);
            });
        }
        /// <summary>
        /// Запустить событие
        /// </summary>
        /// <param name="e"></param>
        private void RaiseClientDisconnected(ItemClientApi e)
        {
            // Same background-task pattern as the other raise methods; called only for clients
            // that had authenticated, so each connected notification has a matching disconnected
            // one.
            Task.Factory.StartNew(() =>
            {
                ConnectionStatusHandler ngstatus = _ClientDisconnected;
                if (ngstatus == null)
                    return;
                ngstatus(this, e);
            });
        }
        /// <summary>
        /// Проверка клиентов.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_KeepUp_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (Clients)
            {
                // Iterating a copy keeps the loop valid if the list changes while clients are
                // being kicked.
                ItemClientApi[] array = Clients.ToArray();

                for (int I = 0; I < array.Length; I++)
                {
                    ItemClientApi client = array[I];

                    // Both conditions must hold to keep the connection; otherwise the client gets
                    // an error packet first and is then kicked.
                    if (client.Auth && client.Alive())
                        continue;

                    Send(client.SocketID, Builder.Error("Соединение закрыто сервером."));

                    _server.Kick(client.SocketID);
                }
            }
        }
        /// <summary>
        /// Старт сервера
        /// </summary>
        public void Start()
        {
            // Stop runs first so a restart always begins with no clients and timers off;
            // ServerJobStatus is set before listening so the error-listen timer treats later
            // listen loss as a fault.
            Stop();
            ServerJobStatus = true;

            // Timers are re-enabled only after the listen call, since Stop disabled them.
            _server.Start(ServerPort);

            Timer_KeepUp.Enabled = true;
            Timer_ErrorListen.Enabled = true;
        }
        /// <summary>
        /// Остановка сервера
        /// </summary>
        public void Stop()
        {
            // Clearing the flag first keeps the error-listen timer from restarting the server
            // while it is being shut down.
            ServerJobStatus = false;

            Timer_KeepUp.Enabled = false;

            Timer_ErrorListen.Enabled = false;

            _server.Stop();

            // Entries are dropped without raising ClientDisconnected for them.
            if (Clients.Count>0)
            {
                lock (Clients)
                {
                    Clients.Clear();
                }
            }
        }
        /// <summary>
        /// Отправить тревогу всем подключеным клиентам
        /// </summary>
        /// <param name="alarm"></param>
        public void SendAlarm(ItemAlarm alarm, ItemButton button)
        {
            // The second field carries ButtonID for mobile-app buttons and Phone1 for the others;
            // the packet is built once and the same instance is sent to every recipient.
            MainPacket p = Builder.Alarm(alarm.AppAlarm, (button.IsMobileApp ? button.ButtonID : button.Phone1), button.Number, button.GetCurrentZone(), button.Name, button.City, button.Adds, button.Phone1, button.Phone2, alarm.Location.ToString());

            // Блокируем список для всех
            lock (Clients)
            {
                // Бегаем по списку
                ItemClientApi[] array = Clients.FindAll(F => F.Auth).ToArray();

                // Only authenticated clients receive the alarm; connected clients still waiting
                // for their key get nothing.
                for (int I = 0; I < array.Length; I++)
                {
                    ItemClientApi item = array[I];

                    // Отправяем пакет
                    Send(item.SocketID, p);
                }
            }
        }
        public void SendReport(ReportStatus report, ItemButton button)
        {
            // Builds the report packet once from the failure flag and the button's details, then
            // sends it to authenticated clients only, exactly as SendAlarm does.
            MainPacket p = Builder.Report(report.IsFail, button.Number, button.GetCurrentZone(), button.Name, button.City, button.Adds, button.Phone1);

            // Блокируем список для всех
            lock (Clients)
            {
                // Бегаем по списку
                ItemClientApi[] array = Clients.FindAll(F => F.Auth).ToArray();

                for (int I = 0; I < array.Length; I++)
                {
                    ItemClientApi item = array[I];

                    // Отправяем пакет
                    Send(item.SocketID, p);
                }
            }
        }
        /// <summary>
        /// Отправить сообщение
        /// </summary>
        /// <param name="ClientID"></param>
        /// <param name="m"></param>
        private void Send(IntPtr ClientID, MainPacket m)
        {
            // Every outgoing packet is serialised to JSON here, so all replies and broadcasts
            // share one wire format.
            _server.Send(ClientID, Parser.ToJson(m));
        }
        /// <summary>
        /// Проверяем ключ и отправляем авторизацию
        /// </summary>
        /// <param name="e"></param>
        private void TxAuth(ItemClientApi e, string Key)
        {
            // Ключ не задан или не совпал ?
            if (string.IsNullOrWhiteSpace(AuthKey) || !AuthKey.Equals(Key))
            {
                // A rejected key gets an error packet right away.
                Send(e.SocketID, Builder.Error("Ошибка авторизации."));

                // The kick runs on a pool task after a two-second pause, so the receive handler
                // returns at once and the error packet is queued before the connection is closed.
                Task.Run(delegate
                {
                    System.Threading.Thread.Sleep(2000);

                    _server.Kick(e.SocketID);

                });
                return;
            }

            // Marking the client authenticated lets it through the receive filter and adds it to
            // alarm and report broadcasts.
            e.Auth = true;
            e.TimeAuth = DateTime.Now;

            // The reply carries the server's own AuthKey back to the client as confirmation.
            Send(e.SocketID, Builder.Auth(AuthKey));

            // A client that sends the valid key again re-runs this path and raises ClientConnected
            // a second time.
            RaiseEvent(e);

            return;
        }
        #endregion
        #region Work
        /// <summary>
        /// Проверка прослушки сервера 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_ErrorListen_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Nothing to do when the server was stopped on purpose.
            if (!ServerJobStatus)
                return;

            // Start calls Stop, so a restart clears every client, and each must reconnect and
            // authenticate again.
            if (!_server.IsListen)
                Start();
        }
        #endregion
        #region Server Events
        /// <summary>
        /// Ошибка сервера
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _server_ServerErrors(object sender, ErrorServerArgs e)
        {
            // Only FailListen and ServerNotListen are reported to subscribers; all other socket
            // errors are ignored here.
            if (e.Type != ServerErrorType.FailListen)
                if (e.Type != ServerErrorType.ServerNotListen)
                    return;

            RaiseEvent(EnumStatus.Error);
        }
        /// <summary>
        /// Смена статуса сервера
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _server_ListenerStatus(object sender, CYSANIX.Sockets.ServerStatus e)
        {
            // Сервер остановлен ?
            if (e == CYSANIX.Sockets.ServerStatus.ServerStop)
            {
                // Stop is reported and the handler returns; statuses other than stop and start
                // raise nothing.
                RaiseEvent(EnumStatus.Stop);
                return;
            }
            // Сервер запущен ?
            if (e != CYSANIX.Sockets.ServerStatus.ServerStart)
                return;

            RaiseEvent(EnumStatus.Start);
        }
        /// <summary>
        /// Сервер получил сообщение
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _server_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            // Ищем подключение
            ItemClientApi itemClient;
            // The lock covers only the lookup; the rest of the handler works on the found entry
            // without holding it.
            lock (Clients)
                itemClient = Clients.Find(x => x.SocketID.Equals(e.ClientID));

            // Подключения нет ?
            if (itemClient == null)
            {
                // A message from a socket with no list entry, for example one left over after Stop
                // cleared the list, closes that socket.
                _server.Kick(e.ClientID);
                return;
            }

            // Пустое сообщение ?
            if (string.IsNullOrWhiteSpace(e.MessageString))
                return;

            // Парсим пришедшее сообщение в пакет
            MainPacket packet = Parser.FromJson(e.MessageString);

            // Сообщение = null ?
            if (packet == null)
            {
                // A message that does not parse as a packet gets an error reply, but the
                // connection stays open.
                Send(itemClient.SocketID, Builder.Error("Нет сообщения."));
                return;
            }

            // Клиент не авторизован и это не авторизация ?
            if (!itemClient.Auth && packet.type != PacketType.Auth)
            {
                // Before authenticating, any packet type other than Auth ends the connection.
                Send(itemClient.SocketID, Builder.Error("Подключение не найдено. Пересоздайте подключение."));

                _server.Kick(itemClient.SocketID);
                return;
            }

            // Any exception while handling the packet is swallowed, so one bad message cannot
            // break the receive callback; a null data field in an Auth packet would throw here and
            // be ignored.
            try
            {
                PacketType type = packet.type;

                switch (type)
                {
                    // Авторизация
                    case PacketType.Auth:
                        {
                            // The key is taken from the packet's data as a string and compared
                            // exactly, case and spacing included.
                            string pwd = packet.data.ToString();

                            // Проверяем ключ
                            TxAuth(itemClient, pwd);
                        }
                        break;
                    // Ответ сервера
                    case PacketType.Ping:
                        {
                            // Records when the last ping arrived and answers with a ping packet.
                            itemClient.TimePing = DateTime.Now;

                            Send(itemClient.SocketID, Builder.Ping());
                        }
                        break;
                    // Packet types other than Auth and Ping are accepted and ignored.
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Клиент отключился
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _server_ClientDisconnect(object sender, ClientConnectionArgs e)
        {
            // Блокируем список для всех
            lock (Clients)
            {
                // Ищем подключение
                ItemClientApi q = Clients.Find(f => f.SocketID.Equals(e.ClientID));

                // Unauthenticated clients leave without any notification; the entry is removed in
                // either case.
                if (q != null && q.Auth)
                    RaiseClientDisconnected(q);
                // Удаляем клиента
                Clients.RemoveAll(F => F.SocketID.Equals(e.ClientID));
            }
        }
        /// <summary>
        /// Клиент подключился
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _server_ClientConnect(object sender, ClientConnectionArgs e)
        {
            // Блокируем список для всех
            lock (Clients)
            {
                // Запоняем класс
                ItemClientApi item = new ItemClientApi(e.ClientID, e.ClientIP, e.ClientPort);

                // Запоминаем клиента
                Clients.Add(item);
            }
        }
        #endregion
    }
}
