/*
 * Keeps a TCP connection to an alarm-button server, authenticates with a key, and turns incoming
 * JSON packets into alarm, report and connection-status events. Start resets state, enables two
 * repeating timers and connects. The Connected handler then sends an auth packet, and an Auth
 * reply carrying the same key sets IsAuth. The 3-second timer restarts the cycle while the client
 * is unauthenticated or disconnected, and the 30-second timer sends a ping or restarts. Every
 * event is raised on a thread-pool task, so subscribers run off the socket and timer threads, in
 * no guaranteed order.
 */
using CYSANIX.Sockets;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Tcp;
using EVBEBEX.AlarmButtonMonitorApi;
using EVBEBEX.AlarmButtonMonitorApi.Packets;
using System;
using System.Threading.Tasks;
using System.Timers;

namespace AlarmButtonMonitorClient.ClientApi
{
    public class Client
    {
        public event EventHandler<ClientStatusArgs> ConnectionStatus;
        public event EventHandler<DataAlarmArgs> ReceiveAlarm;
        public event EventHandler<DataReportArgs> ReceiveReport;

        /// <summary>
        /// IsStart records that the caller wants a live connection. Both timer handlers return at
        /// once while it is false, so after Stop nothing reconnects on its own.
        /// </summary>
        public bool IsStart { get; private set; } = false;
        public bool IsAuth { get; private set; } = false;

        private TcpClient client;

        private Timer clientConnectionTimer;
        private Timer clientAliveTimer;

        public Client()
        {
            client = SocketsFactory.TcpClient();
            client.ReceiveMessage += client_ReceiveMessage;
            client.ClientErrors += client_ClientErrors;
            client.Connected += client_Connected;
            client.Disconnected += client_Disconnected;

            clientConnectionTimer = new Timer();
            // System.Timers.Timer repeats by default. With 3000 ms, a client that has no matching
            // Auth reply is restarted about every three seconds.
            clientConnectionTimer.Interval = 3000;
            clientConnectionTimer.Elapsed += ClientConnectionTimer_Elapsed;

            clientAliveTimer = new Timer();
            clientAliveTimer.Interval = 30000;
            clientAliveTimer.Elapsed += ClientAliveTimer_Elapsed;
        }

        private string _server = "";
        /// <summary>
        /// The port is fixed; SetSetting can change only the host and the key.
        /// </summary>
        private readonly int PORT = 12500;

        private string _key = "";

        private DateTime date_live = DateTime.Now;

        private const string AUTH_ERROR_MESSAGE = "Ошибка авторизации.";


        private void fireConnectionStatus(ClientStatus status, string msg = "")
        {
            var args = new ClientStatusArgs(status, msg);
            // Handlers run on a separate task, so a slow subscriber never blocks the socket or
            // timer thread that raised the status.
            Task.Factory.StartNew(() => { ConnectionStatus?.Invoke(this, args); });
        }

        private void fireReceiveAlarm(Alarm data)
        {
            var args = new DataAlarmArgs
            {
                IsApp = data.is_app,
                DeviceID = data.button_id,
                Name = data.name,
                Location = data.location
            };

            Task.Run(() => { ReceiveAlarm?.Invoke(this, args); });
        }

        private void fireReceiveReport(Report data)
        {
            var args = new DataReportArgs
            {
                IsFail = data.is_fail,
                Phone = data.phone1,
                Name = data.name
            };

            Task.Run(() => { ReceiveReport?.Invoke(this, args); });
        }

        private void ClientConnectionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!IsStart) return;

            // While connected and authenticated, each tick re-raises Auth as a status heartbeat.
            // Every other case goes through a full Start.
            if (client.IsConnected)
            {
                if (IsAuth == true)
                {
                    fireConnectionStatus(ClientStatus.Auth);
                }
                else
                {
                    // Connected but not yet authenticated: Start drops and reopens the connection,
                    // so client_Connected sends a fresh auth packet.
                    Start();
                }
            }
            else
            {
                Start();
            }
        }

        private void ClientAliveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!IsStart) return;
            if (client.IsConnected)
            {
                var packet = Builder.Ping();

                send(packet);
            }
            else
            {
                Start();
            }
        }

        public void Start()
        {
            // Stop runs first to disable the timers and disconnect, so a restart never leaves an
            // earlier connection open. IsStart is set afterwards because Stop clears it.
            Stop();
            IsAuth = false;
            IsStart = true;

            clientConnectionTimer.Enabled = true;
            clientAliveTimer.Enabled = true;

            fireConnectionStatus(ClientStatus.Connection);
            client.Connect(_server, PORT);
        }

        public void Stop()
        {
            IsAuth = false;
            IsStart = false;
            clientConnectionTimer.Enabled = false;
            clientAliveTimer.Enabled = false;
            client.Disconnect();
        }

        public void SetSetting(string server, string key)
        {
            _server = server;
            _key = key;
            // Before the first Start, new settings are only stored. Once started, they take effect
            // at once through a reconnect.
            if (IsStart)
            {
                Start();
            }
        }

        private void send(MainPacket packet)
        {
            client.Send(Parser.ToJson(packet));
        }

        private void client_ReceiveMessage(object sender, ReceiveClientArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(e.MessageString)) return;

                var packet = Parser.FromJson(e.MessageString);

                if (packet == null) return;

                switch (packet.type)
                {
                    case PacketType.Error:
                        {
                            var message = packet.message;

                            // Only the exact text held in AUTH_ERROR_MESSAGE maps to ErrorAuth.
                            // Any other error packet is ignored.
                            if (string.IsNullOrWhiteSpace(message) == false && message == AUTH_ERROR_MESSAGE)
                            {
                                fireConnectionStatus(ClientStatus.ErrorAuth);
                            }
                        }
                        break;
                    case PacketType.Auth:
                        {
                            // Authentication succeeds only when the server echoes back the key
                            // that was sent. For example, key "abc" with data "abc" sets IsAuth.
                            // Any other data leaves it false, and the connection timer restarts
                            // the connection.
                            if (packet.data != null && _key.Equals(packet.data.ToString()))
                            {
                                IsAuth = true;
                                fireConnectionStatus(ClientStatus.Auth);
                            }
                        }
                        break;
                    case PacketType.Ping:
                        date_live = DateTime.Now;
                        break;
                    case PacketType.Alarm:
                        {
                            if (packet.data != null)
                            {
                                // The payload is converted to the typed Alarm. A null result is
                                // dropped silently rather than raised as an empty alarm.
                                var obj = packet.data.ToObject<Alarm>();

                                if (obj != null)
                                {
                                    fireReceiveAlarm(obj);
                                }
                            }
                        }
                        break;
                    case PacketType.Report:
                        {
                            if (packet.data != null)
                            {
                                var obj = packet.data.ToObject<Report>();

                                if (obj != null)
                                {
                                    fireReceiveReport(obj);
                                }
                            }
                        }
                        break;
                }

            }
            catch
            {
                // Any exception while parsing or dispatching a message restarts the connection,
                // which also clears IsAuth.
                Start();
            }
        }

        private void client_Disconnected(object sender, EventArgs e)
        {
            // Only the flag and the status change here. Reconnection is left to the timers, which
            // call Start while IsStart is true.
            IsAuth = false;
            fireConnectionStatus(ClientStatus.Disconnect);
        }

        private void client_Connected(object sender, EventArgs e)
        {
            fireConnectionStatus(ClientStatus.Connected);
            // With an empty or whitespace key, no auth packet is sent. IsAuth then stays false,
            // and the connection timer keeps restarting the connection.
            if (!string.IsNullOrWhiteSpace(_key))
            {
                var auth = Builder.Auth(_key);
                send(auth);
            }
        }
        private void client_ClientErrors(object sender, ErrorClientArgs e)
        {
            // Error types other than these two raise no status event.
            if (e.Type == ClientErrorType.ErrorConnection || e.Type == ClientErrorType.Exception)
            {
                fireConnectionStatus(ClientStatus.ErrorConnected);
            }
        }
    }
}
