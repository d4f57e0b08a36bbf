/*
 * Manages two GSM terminals, an alarm modem and a point modem. It turns their incoming calls and
 * SMS into OnReceiveAlarm and OnReceivePoint events, and their network registration into
 * OnChangeState events. Each terminal's call and message callbacks go through one handler per
 * terminal, which drops a number already held in that terminal's KeySet and raises the event on
 * the thread pool. A background loop started by the constructor polls each enabled terminal's
 * registration and drives its state context, whose connect and disconnect events are forwarded
 * with modem number 1 or 2. SetConfigAlarm and SetConfigPoint open or stop the terminals and set
 * the flags the loop reads.
 */
namespace AlarmButtonMonitor.GsmModem
{
    using AlarmButtonMonitor.GsmModem.State;
    using CYSANIX.GSM;
    using CYSANIX.GSM.Calls;
    using CYSANIX.GSM.Data;
    using CYSANIX.GSM.Messages;
    using SimpleMemCache;
    using System;
    using System.Threading.Tasks;

    public class ModemController
    {
        Terminal _Alarm;
        Terminal _Point;
        /// <summary>
        /// One state context per terminal; the polling loop feeds it registration results, and it
        /// raises OnConnected and OnDisconnected.
        /// </summary>
        IModemStateContext _stateAlarm;
        IModemStateContext _statePoint;

        /// <summary>
        /// Read by the polling loop on another thread; a terminal is polled only while its flag is
        /// true.
        /// </summary>
        bool _enableAlarm;
        bool _enablePoint;

        /// <summary>
        /// Recently seen phone numbers, one set per terminal: _callPhones serves the alarm terminal
        /// and _messagePhones the point terminal, each for calls and SMS alike.
        /// </summary>
        KeySet<string> _callPhones;
        KeySet<string> _messagePhones;

        Task _lifeTask;

        public ModemController()
        {
            TimeSpan time = TimeSpan.FromSeconds(10);

            _Alarm = new Terminal();
            _stateAlarm = new ModemStateContext();

            _Point = new Terminal();
            _statePoint = new ModemStateContext();

            _callPhones = new KeySet<string>(time, true);
            _messagePhones = new KeySet<string>(time, true);
            _Alarm.MessageReceive += this.OnAlarmMessageReceive;
            _Alarm.IncomingCall += this.OnAlarmIncomingCall;
            _Alarm.RingEndAuto = true;

            _Point.MessageReceive += this.OnPointMessageReceive;
            _Point.IncomingCall += this.OnPointIncomingCall;
            _Point.RingEndAuto = true;

            // Called last, after the terminal handlers are attached.
            this.mConfiguracionLife();
        }

        private void mConfiguracionLife()
        {
            // Modem number 1 identifies the alarm terminal and 2 the point terminal in every
            // ModemStateEventArg raised here.
            this._stateAlarm.OnConnected += (s, m) => this.OnChangeState?.Invoke(this, new ModemStateEventArg(1, true));
            this._stateAlarm.OnDisconnected += (s, m) => this.OnChangeState?.Invoke(this, new ModemStateEventArg(1, false));

            this._statePoint.OnConnected += (s, m) => this.OnChangeState?.Invoke(this, new ModemStateEventArg(2, true));
            this._statePoint.OnDisconnected += (s, m) => this.OnChangeState?.Invoke(this, new ModemStateEventArg(2, false));

            // Runs with no cancellation or exit. The first poll comes 15 seconds after
            // construction (a 10-second start delay plus the 5-second loop delay), then every 5
            // seconds.
            _lifeTask = Task.Run(async () =>
            {
                await Task.Delay(TimeSpan.FromSeconds(10));

                while (true)
                {
                    await Task.Delay(TimeSpan.FromSeconds(5));

                    if (this._enableAlarm)
                    {
                        var info = this._Alarm.Information;
                        switch (info.RegistrationStatus)
                        {
                            // Home or roaming registration counts as connected; any other status
                            // marks the terminal disconnected.
                            case CYSANIX.GSM.RegistrationType.Home:
                            case CYSANIX.GSM.RegistrationType.Roaming:
                                _stateAlarm.Connected();
                                break;
                            default:
                                _stateAlarm.Disconnected();
                                break;
                        }
                    }

                    if (_enablePoint)
                    {
                        var info = this._Point.Information;
                        switch (info.RegistrationStatus)
                        {
                            case CYSANIX.GSM.RegistrationType.Home:
                            case CYSANIX.GSM.RegistrationType.Roaming:
                                _statePoint.Connected();
                                break;
                            default:
                                _statePoint.Disconnected();
                                break;
                        }
                    }
                }
            });
        }

        public event EventHandler<ModemEventArgs> OnReceiveAlarm;
        public event EventHandler<ModemEventArgs> OnReceivePoint;
        public event EventHandler<ModemStateEventArg> OnChangeState;

        public void SetConfigAlarm(bool enable, string port, int speed)
        {
            if (enable)
            {
                // The terminal is reopened only when it was disabled or the port or speed changed.
                // Repeating the same enabled settings, such as the same port at the same speed,
                // leaves a running connection untouched.
                if (!this._enableAlarm || !this._Alarm.COMName.Equals(port) || this._Alarm.COMSpeed != speed)
                {
                    this._Alarm.Setting(port, speed, true);
                }
            }
            else
            {
                // Disabling stops the terminal and refreshes its state context.
                this._Alarm.Stop(true);
                this._stateAlarm.Refresh();
            }
            // Assigned after Setting or Stop has run, so the loop sees the new flag only once the
            // terminal has been handled.
            this._enableAlarm = enable;
        }

        /// <summary>
        /// Same rules as SetConfigAlarm, applied to the point terminal and its state context.
        /// </summary>
        public void SetConfigPoint(bool enable, string port, int speed)
        {
            if (enable)
            {
                if (!this._enablePoint || !this._Point.COMName.Equals(port) || this._Point.COMSpeed != speed)
                {
                    this._Point.Setting(port, speed, true);
                }
            }
            else
            {
                this._Point.Stop(true);
                this._statePoint.Refresh();
            }
            this._enablePoint = enable;
        }
        /// <summary>
        /// Returns the library's current Information whether or not the terminal is enabled.
        /// </summary>
        public ModemInfo GetStatusModemAlarm()
        {
            return this._Alarm.Information;
        }
        public ModemInfo GetStatusModemPoint()
        {
            return this._Point.Information;
        }

        /// <summary>
        /// Calls and SMS from the alarm terminal both reach HandlerPhone; only the event type
        /// passed differs.
        /// </summary>
        private void OnAlarmIncomingCall(object sender, CallIn e)
        {
            this.HandlerPhone(e.Phone);
        }
        private void OnAlarmMessageReceive(object sender, MessageIn e)
        {
            this.HandlerPhone(e.Phone, ModemEventType.Sms);
        }
        /// <summary>
        /// Point terminal traffic goes to HandlerSender in the same way.
        /// </summary>
        private void OnPointIncomingCall(object sender, CallIn e)
        {
            this.HandlerSender(e.Phone);
        }
        private void OnPointMessageReceive(object sender, MessageIn e)
        {
            this.HandlerSender(e.Phone, ModemEventType.Sms);
        }
        /// <summary>
        /// A number already in _callPhones is refreshed in the set and then dropped, so a repeat
        /// caller raises no second event while the set holds it. A null, empty or whitespace number
        /// bypasses the set and always raises the event.
        /// </summary>
        private void HandlerPhone(string phone, ModemEventType type = ModemEventType.Call)
        {
            if (!string.IsNullOrWhiteSpace(phone))
            {
                if (this._callPhones.Contains(phone))
                {
                    this._callPhones.AddOrUpdate(phone);
                    return;
                }

                this._callPhones.AddOrUpdate(phone);
            }

            // Raised on the thread pool so the terminal callback returns at once. The handler is
            // read inside the task, so it reaches whoever is subscribed when the task runs.
            Task.Run(() =>
            {
                var handler = this.OnReceiveAlarm;
                if (handler == null)
                    return;
                ModemEventArgs args = new ModemEventArgs();
                args.ModemEvent = type;
                args.Phone = phone;
                handler(this, args);
            }
            );
        }

        /// <summary>
        /// Mirrors HandlerPhone with _messagePhones and OnReceivePoint, so each terminal filters
        /// repeats on its own: one number can raise both an alarm event and a point event.
        /// </summary>
        private void HandlerSender(string phone, ModemEventType type = ModemEventType.Call)
        {
            if (!string.IsNullOrWhiteSpace(phone))
            {
                if (this._messagePhones.Contains(phone))
                {
                    this._messagePhones.AddOrUpdate(phone);
                    return;
                }

                this._messagePhones.AddOrUpdate(phone);
            }

            Task.Run(() =>
            {
                var handler = this.OnReceivePoint;
                if (handler == null)
                    return;
                ModemEventArgs args = new ModemEventArgs();
                args.ModemEvent = type;
                args.Phone = phone;
                handler(this, args);
            }
            );
        }

        /// <summary>
        /// Phone starts empty, but the handlers overwrite it with the number they received, which
        /// may be null.
        /// </summary>
        public class ModemEventArgs : EventArgs
        {
            private ModemEventType _ModemEvent;
            private string _Phone;
            public ModemEventType ModemEvent { get => _ModemEvent; internal set => _ModemEvent = value; }
            public string Phone { get => _Phone; internal set => _Phone = value; }

            public ModemEventArgs()
            {
                this._Phone = string.Empty;
            }
        }

        /// <summary>
        /// ModemNumber is 1 for the alarm terminal and 2 for the point terminal. State is true
        /// after a home or roaming registration and false otherwise.
        /// </summary>
        public class ModemStateEventArg
        {
            readonly int _ModemNumber;
            readonly bool _State;
            public ModemStateEventArg(int modemNumber, bool state)
            {
                this._ModemNumber = modemNumber;
                this._State = state;
            }

            public int ModemNumber => _ModemNumber;

            public bool State => _State;
        }


    }
}
