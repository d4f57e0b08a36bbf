/*
 * Keeps a TCP session to a monitoring server alive, authenticates on it, and turns incoming
 * packets into typed events. The socket's Connected handler sends an Auth packet, and the server's
 * reply sets the authenticated flag. Each received message is split into packets, decrypted and
 * deserialized, then sent to the matching event by its query type. Two timers keep the link up
 * while StatusStart is set: one calls Start again whenever the link is down or unauthenticated,
 * and the other sends pings and reconnects when server replies stop. ClientInit must supply a
 * company uid and key before Start, or Start only arms the timers and never connects.
 */
using AlarmButtonMonitor.Protocols;
using CYSANIX;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Tcp;
using System;
using System.Timers;

namespace AlarmButtonMonitor.CloudClient
{
    public class MonitorClient
    {
        #region Delegates

        public delegate void ButtonResultHandler(object sender, ButtonEditeResult e);

        public delegate void DataAlarmHandler(object sender, DataAlarm e);

        public delegate void DataButtonHandler(object sender, DataButton e);

        public delegate void DataCompanyHandler(object sender, DataCompany e);

        public delegate void DataLocationHandler(object sender, DataLocation e);

        #endregion Delegates

        public enum EnumStatus
        {
            /// <summary>
            /// Произошла ошибка
            /// </summary>
            Error,

            /// <summary>
            /// Нет подключения
            /// </summary>
            NotConnect,

            /// <summary>
            /// Подключились к серверу
            /// </summary>
            Connect,

            /// <summary>
            /// Ошибка подключения к серверу
            /// </summary>
            ConnectError,

            /// <summary>
            /// Отключились от сервера
            /// </summary>
            Disconnect,

            /// <summary>
            /// Нет подключения и аутентификации
            /// </summary>
            NotAuth,

            /// <summary>
            /// Аутентификация с сервером
            /// </summary>
            Auth,

            /// <summary>
            /// Ошибка аутентификации с сервером
            /// </summary>
            AuthError,

            /// <summary>
            /// Ошибка версии
            /// </summary>
            ErrorVersion,

            /// <summary>
            /// Устаревшая версия
            /// </summary>
            OldVersion
        }

        #region Properties

        /// <summary>
        /// Set only by a successful Auth reply and cleared on disconnect, so it means the server
        /// has accepted this client's credentials.
        /// </summary>
        public bool Status_auth { get; set; }

        /// <summary>
        /// True while the TCP link is up, from the socket's Connected event until its Disconnected
        /// event; SendPacketData sends nothing while it is false.
        /// </summary>
        public bool Status_job { get; set; }

        /// <summary>
        /// Set by Start and cleared by Stop; both timer handlers check it, so once Stop runs they
        /// no longer call Start.
        /// </summary>
        public bool StatusStart { get; set; }

        public string ClientToHost { get; set; }

        public int ClientToPort { get; set; }

        public TcpClient SocketClient { get; set; }

        private byte[] _keycrypt { get; set; }

        private int _company_uid { get; set; }

        private string _compkey { get; set; }

        /// <summary>
        /// Sent in the Auth packet; it is 2 unless ClientInit sets it.
        /// </summary>
        private int _version { get; set; }

        private System.Timers.Timer _timerpingserver { get; set; }

        private System.Timers.Timer _timerauth { get; set; }

        public string PhoneAlarm { get; set; }

        /// <summary>
        /// Time of the last Ping or successful Auth reply from the server; the auth timer
        /// reconnects when this is more than 40 seconds old.
        /// </summary>
        private DateTime _timeping { get; set; }

        #endregion Properties

        #region Events

        public event DataCompanyHandler CompanyReceive;

        public event DataButtonHandler ButtonReceive;

        public event DataButtonHandler ButtonAdd;

        public event ButtonResultHandler ButtonEditeResult;

        public event DataButtonHandler ButtonDelete;

        public event DataAlarmHandler AlarmReceive;

        public event DataLocationHandler LocationReceive;

        public event EventHandler<StatusArg> StatusData;

        #endregion Events

        /// <summary>
        /// The uid of -1 and the empty key act as "not configured" markers that make Start skip the
        /// connect. Both timers start disabled and are only switched on by Start.
        /// </summary>
        public MonitorClient()
        {
            ClientToHost = string.Empty;
            ClientToPort = -1;
            _keycrypt = new byte[0];
            _company_uid = -1;
            _compkey = string.Empty;
            _version = 2;

            SocketClient = new TcpClient();
            SocketClient.Connected += SocketClientConnected;
            SocketClient.Disconnected += SocketClientDisconnected;
            SocketClient.ClientErrors += SocketClientErrors;
            SocketClient.ReceiveMessage += SocketClientReceiveMessage;

            _timerpingserver = new Timer();
            _timerpingserver.Elapsed += PingTimerElapsed;
            _timerpingserver.Enabled = false;
            _timerpingserver.Interval = 5000;

            _timerauth = new Timer();
            _timerauth.Elapsed += AuthTimerElapsed;
            _timerauth.Enabled = false;
            _timerauth.Interval = 15000;

            PhoneAlarm = string.Empty;

            _timeping = DateTime.Now;
        }

        private void AuthTimerElapsed(object e, ElapsedEventArgs m) // timer for auth
        {
            // Although named for auth, this tick sends a ping whenever the link is up or
            // authenticated. Its interval, which LongAuth can change, also sets how often the
            // staleness check runs.
            if (!Status_job && !Status_auth) return;
            SendPacketData(PacketBuilder.Ping(PhoneAlarm));
            if (!StatusStart) return;
            // For example, if the last reply arrived 45 seconds ago the difference is over 40, so
            // Start tears down the socket and connects again.
            if (DateTimeExtensions.DifferenceSeconds(_timeping) > 40)
            {
                Start(ClientToHost, ClientToPort);
            }
        }

        private void PingTimerElapsed(object e, ElapsedEventArgs m) // timer for ping
        {
            // Every 5 seconds, if the client is started but either disconnected or not yet
            // authenticated, Start is called again with the stored endpoint.
            if (!StatusStart) return;
            if (!Status_auth || !Status_job)
            {
                Start(ClientToHost, ClientToPort);
            }
        }

        /// <summary>
        /// Must be called before Start, because Start will not connect while the uid is -1 or the
        /// key is blank.
        /// </summary>
        public void ClientInit(byte[] keycrypt, int company_uid, string compkey, int version)
        {
            _keycrypt = keycrypt;
            _company_uid = company_uid;
            _compkey = compkey;
            _version = version;
        }

        public void SetPhoneAlarm(string phone)
        {
            PhoneAlarm = phone;
        }

        public void Start(string host, int port)
        {
            // The stored endpoint changes only when both values are usable; for example, Start("",
            // 0) keeps the host and port already stored.
            if (host.Length > 0 && port > 0)
            {
                ClientToHost = host;
                ClientToPort = port;
            }
            // An existing connection is dropped first, with the timers paused, so a reconnect
            // always opens a fresh socket.
            if (SocketClient.IsConnected)
            {
                _timerpingserver.Enabled = false;
                _timerauth.Enabled = false;
                SocketClient.Disconnect();
            }
            StatusStart = true;
            _timerpingserver.Enabled = true;
            _timerauth.Enabled = true;
            // The timers are already running at this point, so without credentials the ping timer
            // keeps calling Start every 5 seconds.
            if (_company_uid == -1)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(_compkey))
            {
                return;
            }
            SocketClient.Connect(host, port);
        }

        public void Stop()
        {
            StatusStart = false;
            _timerpingserver.Enabled = false;
            _timerauth.Enabled = false;
            SocketClient.Disconnect();
        }

        public void LongAuth(bool value = true)
        {
            // Sets 15 minutes when true and 10 seconds when false, replacing the 15 second
            // interval set by the constructor.
            _timerauth.Interval = value ? 15 * 60 * 1000 : 10000;
        }

        private void SocketClientReceiveMessage(object e, ReceiveClientArgs m)
        {
            // One socket read may carry several packets. Each one is handled on its own, and any
            // that fails to decrypt or deserialize is skipped.
            string[] messages = PacketHelper.GetPacketsList(m.MessageString).ToArray();
            for (int i = 0; i < messages.Length; i++)
            {
                string msg = PacketHelper.PacketDecrypt(messages[i]);
                if (string.IsNullOrWhiteSpace(msg)) continue;

                PacketServer packets = PacketHelper.DeserializeData(msg);
                if (packets == null) continue;
                // An unknown querytype parses to None and falls through to the default case, which
                // ignores it.
                MonitorPacketType pType = EnumFromString.Parse(packets.querytype, MonitorPacketType.None);
                switch (pType)
                {
                    case MonitorPacketType.GetCompany:
                        CompanyReceive?.Invoke(this, packets.data.ToObject<DataCompany>());
                        break;

                    case MonitorPacketType.ButtonGet:
                        break;

                    case MonitorPacketType.ButtonSend:
                        ButtonReceive?.Invoke(this, packets.data.ToObject<DataButton>());
                        break;

                    case MonitorPacketType.ButtonAdd:
                        ButtonAdd?.Invoke(this, packets.data.ToObject<DataButton>());
                        break;

                    case MonitorPacketType.ButtonAddResult:
                    case MonitorPacketType.ButtonDeleteResult:
                        // The add and delete results both arrive as text in the message field;
                        // text that does not parse gives ButtonEditeResult.None.
                        ButtonEditeResult?.Invoke(this, EnumFromString.Parse(packets.message, AlarmButtonMonitor.ButtonEditeResult.None));
                        break;

                    case MonitorPacketType.ButtonDelete:
                        ButtonDelete?.Invoke(this, packets.data.ToObject<DataButton>());
                        break;

                    case MonitorPacketType.Alarm:
                        AlarmReceive?.Invoke(this, packets.data.ToObject<DataAlarm>());
                        break;

                    case MonitorPacketType.AlarmAccepted:
                        break;

                    case MonitorPacketType.LocationUpdate:
                        LocationReceive?.Invoke(this, packets.data.ToObject<DataLocation>());
                        break;

                    case MonitorPacketType.Auth:
                        DataAuth auth = packets.data.ToObject<DataAuth>();
                        // Once authenticated, further Auth replies produce no event.
                        if (Status_auth) return;
                        if (packets.success)
                        {
                            Status_auth = true;
                            StatusData?.Invoke(this, new StatusArg(EnumStatus.Auth, "", auth.device_limit, auth.phone_limit));
                            // Resetting the ping time here starts the 40 second window again, so
                            // the staleness check does not fire straight after logging in.
                            _timeping = DateTime.Now;
                        }
                        else
                        {
                            StatusData?.Invoke(this, new StatusArg(EnumStatus.AuthError, "", 3, 3));
                        }
                        break;

                    // Any server ping only refreshes the liveness time; no reply is sent from
                    // here.
                    case MonitorPacketType.Ping:
                        _timeping = DateTime.Now;
                        break;

                    default:
                        break;
                }
            }
        }

        #region socket client

        private void SocketClientDisconnected(object e, EventArgs m)
        {
            // Both flags are cleared, so the next ping timer tick calls Start again if the client
            // is still started.
            Status_auth = false;
            Status_job = false;
            StatusData?.Invoke(this, new StatusArg(EnumStatus.Disconnect, "", 3, 3));
        }

        private void SocketClientConnected(object e, EventArgs m)
        {
            // Status_job must be true before the Auth packet goes out, because SendPacketData
            // sends nothing while it is false.
            Status_job = true;
            StatusData?.Invoke(this, new StatusArg(EnumStatus.Connect, "", 3, 3));
            System.Threading.Thread.Sleep(100);
            SendPacketData(PacketBuilder.Auth(_company_uid, _compkey, _version));
        }

        private void SocketClientErrors(object e, ErrorClientArgs m)
        {
            // Errors are only reported as ConnectError while no link is up; errors on a live
            // connection raise no status event.
            if (!Status_job)
            {
                StatusData?.Invoke(this, new StatusArg(EnumStatus.ConnectError, "", 3, 3));
            }
        }

        /// <summary>
        /// The packet is always serialized and encrypted, but it is dropped without error when
        /// there is no connection.
        /// </summary>
        public void SendPacketData(PacketClient packet)
        {
            byte[] enc_data;
            enc_data = PacketHelper.PacketEncrypt(PacketHelper.SerializeData(packet));
            if (Status_job)
            {
                SocketClient.Send(enc_data);
            }
        }

        #endregion socket client

        /// <summary>
        /// Carries a status change to StatusData listeners; limits and limits_ph hold the device
        /// and phone limits from an Auth reply and are 3 in the other events.
        /// </summary>
        public class StatusArg : EventArgs
        {
            public EnumStatus st;

            public int limits;

            public int limits_ph;

            public string msg;

            public StatusArg()
            { }

            public StatusArg(EnumStatus s, string m, int limit = 3, int limit_ph = 3)
            {
                st = s;
                msg = m;
                limits = limit;
                limits_ph = limit_ph;
            }
        }
    }
}
