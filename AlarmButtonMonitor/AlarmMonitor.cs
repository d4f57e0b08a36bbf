/*
 * Links cloud-client, GSM-modem and alarm-manager events to button storage, the event log and a
 * buffered outbound Surgard TCP link, through an instance created lazily by Instance. Alarms
 * arriving from the cloud or from a modem call or SMS are matched to a stored button and added to
 * the alarm manager. Its AlarmNew handler then pushes the alarm to the long-poll API and queues
 * Surgard entries. Three timers drive periodic work: one drains the Surgard buffer, one requests
 * the button list and purges old alarms, and one, enabled only while the cloud client is
 * authorised, reports buttons that are due for checking. The clients, API server and modems start
 * on a background thread three seconds after construction, and GetBackup and the Set* methods
 * reconfigure them later.
 */
using System;
using AlarmButtonMonitor.Backup;
using AlarmButtonMonitor.Services;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Buttons.Database;
using AlarmButtonMonitor.CallbackAPI;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Protocols;
using AlarmButtonMonitor.CloudClient;
using AlarmButtonMonitor.GsmModem;
using System.Threading;
using System.Threading.Tasks;
using EVBEBEX.Protocols;
using EVBEBEX.Protocols.Surgard;
using EVBEBEX.Buffers.Surgard;

namespace AlarmButtonMonitor
{
    public class AlarmMonitor
    {
        /// <summary>
        /// Backing field for Instance, filled on the first read of that property.
        /// </summary>
        static AlarmMonitor _monitor_singleton;
        /// <summary>
        /// The constructor is public, so other instances can exist; this property only returns the
        /// one it created itself.
        /// </summary>
        public static AlarmMonitor Instance
        {
            get
            {
                if (_monitor_singleton == null)
                    _monitor_singleton = new AlarmMonitor();

                return _monitor_singleton;
            }
        }

        /// <summary>
        /// Taken from AppConfig.Instance() and read for every port, host, phone and Surgard code
        /// used below; GetBackup overwrites and persists it.
        /// </summary>
        AppConfig Config;

        public ButtonsManager MButtons { get; private set; }
        public EventsManager MEvents { get; private set; }
        public AlarmManager MAlarms { get; private set; }
        public LocationStorage Locations { get; private set; }
        public ModemController ModemController { get; private set; }
        public MonitorClient Client { get; private set; }
        /// <summary>
        /// Outbound Surgard queue: entries come from modem state changes and new alarms, leave one
        /// per 200 ms tick, and are marked successful when the send callback returns their
        /// IndexKey.
        /// </summary>
        BufferManager SurgardSendBuffer;
        public TcpClient SurgardClient { get; private set; }
        public ReportStatusManager reportStatusManager { get; private set; }
        public LongPollServer ServerApi { get; private set; }

        System.Timers.Timer timer_work_send2;
        System.Timers.Timer timer_work_send;
        System.Timers.Timer timer_surgard_send;

        /// <summary>
        /// Counts consecutive AuthError statuses; Auth resets it to 0, and from 15 upwards every
        /// further AuthError calls LongAuth(true).
        /// </summary>
        int count_timeout_connect = 0;

        /// <summary>
        /// Subscriptions are made before InitTimers and the start thread, so no client or timer
        /// event can arrive before its handler is attached.
        /// </summary>
        public AlarmMonitor()
        {
            Client = new MonitorClient();

            timer_work_send2 = new System.Timers.Timer();
            timer_work_send = new System.Timers.Timer();
            timer_surgard_send = new System.Timers.Timer();

            Config = AppConfig.Instance();

            SurgardSendBuffer = Utils.Factory.Resolve<BufferManager>();
            MButtons = Utils.Factory.Resolve<ButtonsManager>();
            MEvents = Utils.Factory.Resolve<EventsManager>();
            MAlarms = Utils.Factory.Resolve<AlarmManager>();
            ModemController = Utils.Factory.Resolve<ModemController>();
            reportStatusManager = Utils.Factory.Resolve<ReportStatusManager>();

            // Attached here so that new alarms from the modem handlers and the cloud alarm handler
            // reach the API and the Surgard buffer.
            MAlarms.AlarmNew += MAlarms_AlarmNew;

            Locations = new LocationStorage();

            MEvents.Add(ItemEvent.StartApp());

            Client.CompanyReceive += callbackClientReceiveCompany;
            Client.StatusData += Client_StatusData;
            Client.ButtonAdd += Client_ButtonAdd;
            Client.ButtonReceive += Client_ButtonReceive;
            Client.ButtonDelete += Client_ButtonDelete;
            Client.AlarmReceive += Client_AlarmReceive;
            Client.LocationReceive += Client_LocationReceive;

            SurgardClient = new TcpClient();
            SurgardClient.ClientStatus += callbackSurgardClientStatus;
            SurgardClient.SendStatus += callbackSurgardSendStatus;

            ServerApi = Utils.Factory.Resolve<LongPollServer>();

            InitTimers();

            // Connecting is left to ThreadWork on its own thread, so the constructor, and with it
            // the first Instance read, returns without waiting for the network or serial ports.
            new System.Threading.Thread(ThreadWork).Start();
        }

        /// <summary>
        /// A null backup leaves buttons and configuration untouched. Buttons with a non-blank
        /// ButtonID are treated as mobile-app buttons matched by ButtonID; the rest are matched by
        /// Phone1 and may bring a point-time schedule.
        /// </summary>
        public void GetBackup(string file)
        {
            BackupContainer backup = Utils.Factory.Resolve<BackupService>().GetBackup(file);

            if (backup == null)
                return;

            foreach (ItemButton button in backup.Buttons.ToArray())
            {
                // IsMobileApp is recomputed from ButtonID rather than taken from the backup.
                button.IsMobileApp = !string.IsNullOrWhiteSpace(button.ButtonID);

                // Backup point times refer to the button's Index as stored in the backup, not to
                // any local index.
                PointTime pointtime = button.IsMobileApp ? null : backup.PointTimes.Find(p => p.ButtonID == button.Index);

                ItemButton button_exist = button.IsMobileApp ? MButtons.GetButton(button.ButtonID) : MButtons.GetPhone(button.Phone1);

                if (button_exist == null)
                {
                    MButtons.AddButton(button);

                    // The point time is relinked to the Index the button holds after AddButton and
                    // is only added when that Index is positive; its own Index is set to -1 before
                    // adding.
                    if (button.Index > 0 && pointtime != null)
                    {
                        pointtime.Index = -1;
                        pointtime.ButtonID = button.Index;

                        MButtons.AddPointTime(pointtime);
                    }
                }
                else
                {
                    // Only descriptive fields are copied, so the local Index, ButtonID and phones
                    // stay as they are and links to them remain valid.
                    button_exist.Name = button.Name;
                    button_exist.City = button.City;
                    button_exist.Adds = button.Adds;
                    button_exist.Enabled = button.Enabled;
                    button_exist.Number = button.Number;
                    button_exist.Zone = button.Zone;
                    button_exist.SendEvents = button.SendEvents;

                    MButtons.UpdateButton(button_exist);

                    if (pointtime != null)
                    {
                        // The backup schedule is applied onto the local point time; if the
                        // existing button has none, the backup schedule is dropped.
                        var pointtime_new = MButtons.GetPointTime(button_exist.Index);

                        if (pointtime_new != null)
                        {
                            pointtime_new.IsControl = pointtime.IsControl;
                            pointtime_new.TimeStart = pointtime.TimeStart;
                            pointtime_new.TimeStop = pointtime.TimeStop;
                            pointtime_new.Days = pointtime.Days;
                            pointtime_new.Interval = pointtime.Interval;

                            MButtons.EditPointTime(pointtime_new);
                        }
                    }
                }
            }

            // Configuration is copied and written before the Set* calls so that the restarts read
            // the restored values.
            Config.CopyFrom(backup.Setting);
            Config.WriteAwait();

            SetCompany();
            SetSurgard();
            SetModemAlarm();
            SetModemPoint();
        }

        void InitTimers()
        {
            // 300_000 ms is 5 minutes; this timer stays off until the cloud client reports Auth.
            timer_work_send2.Interval = 300_000;
            timer_work_send2.Enabled = false;
            timer_work_send2.Elapsed += Timer_work_send2_Elapsed;

            // 1000 * 60 * 30 = 1,800,000 ms, so every 30 minutes.
            timer_work_send.Interval = 1000 * 60 * 30;
            timer_work_send.Enabled = true;
            timer_work_send.Elapsed += Timer_work_send_Elapsed;

            // 200 ms per tick, at most five Surgard packets a second; its handler returns while
            // the Surgard client is disconnected.
            timer_surgard_send.Interval = 200.0D;
            timer_surgard_send.Elapsed += Timer_surgard_send_Elapsed;
            timer_surgard_send.Enabled = true;
        }

        public void SetModemAlarm()
        {
            // Besides reconfiguring modem 1, the alarm phone number is passed on to the cloud
            // client.
            ModemController.SetConfigAlarm(Config.ModemEnable, Config.ComPort, Config.ComSpeed);
            Client.SetPhoneAlarm(Config.PhoneAlarm);
        }

        public void SetModemPoint()
        {
            ModemController.SetConfigPoint(Config.Modem2Enable, Config.ComPort2, Config.ComSpeed2);
        }

        void ModemController_OnChangeState(object sender, ModemController.ModemStateEventArg e)
        {
            // ModemNumber 1 maps to modem 1 and ComPort; any other number is logged as modem 2
            // with ComPort2.
            string name = (e.ModemNumber == 1) ? "Modem 1" : "Modem 2";
            string port = (e.ModemNumber == 1) ? Config.ComPort : Config.ComPort2;

            if (e.State == true) //Modem Connected
            {
                MEvents.Add(ItemEvent.ModemConnected(name, port));

                // Modem state entries use index -1, so they are tied to no alarm, and carry the
                // modem number as their zone.
                if (Config.SendSurgard && Config.SendModemState)
                    SurgardSendBuffer.Add(new BufferData(1, -1, Config.SurgardNumberModem, Config.SurgardCodeModemConnected, "00", e.ModemNumber.ToString()));
            }
            else //Modem Disconnected
            {
                MEvents.Add(ItemEvent.ModemDisconnected(name, port));

                if (Config.SendSurgard && Config.SendModemState)
                    SurgardSendBuffer.Add(new BufferData(1, -1, Config.SurgardNumberModem, Config.SurgardCodeModemDisconnected, "00", e.ModemNumber.ToString()));
            }
        }

        /// <summary>
        /// Handles check-in reports: unknown or disabled phones, and buttons without PointReport,
        /// are logged as UnknownPhone and ignored.
        /// </summary>
        void ModemController_OnReceivePoint(object sender, ModemController.ModemEventArgs e)
        {
            ItemButton button = MButtons.GetPhone(e.Phone);

            if (button == null || button.Enabled == false || button.PointReport == false)
            {
                MEvents.Add(ItemEvent.UnknownPhone(e.Phone));
                return;
            }

            PointTime p = MButtons.GetPointTime(button.Index);
            // The check-in time is stored on the button's point-time record before the report is
            // added to reportStatusManager with a false flag.
            p.LastReport = DateTime.Now;
            MButtons.EditPointTime(p);
            reportStatusManager.AddReport(button.Phone1, false);

            MEvents.Add((e.ModemEvent == ModemEventType.Call) ? ItemEvent.PointCall(button.Phone1, button.Name) : ItemEvent.PointSms(button.Phone1, button.Name));
        }

        /// <summary>
        /// Disabled buttons are rejected just like unknown phones; otherwise an alarm keyed by the
        /// caller's phone is added.
        /// </summary>
        void ModemController_OnReceiveAlarm(object sender, ModemController.ModemEventArgs e)
        {
            ItemButton button = MButtons.GetPhone(e.Phone);

            if (button == null || button.Enabled == false)
            {
                MEvents.Add(ItemEvent.UnknownPhone(e.Phone));
                return;
            }

            var alarm = new ItemAlarm(e.Phone);

            MAlarms.Add(alarm);

            MEvents.Add((e.ModemEvent == ModemEventType.Call) ? ItemEvent.AlarmCall(button.Phone1, button.Name) : ItemEvent.AlarmSms(button.Phone1, button.Name));
        }

        /// <summary>
        /// Called after cloud settings change; it logs the change, then restarts both the cloud
        /// client and the API server.
        /// </summary>
        public void SetCompany()
        {
            MEvents.Add(ItemEvent.ConfigCloud());

            StartClient();
            StartServerApi();
        }

        public void SetSurgard()
        {
            MEvents.Add(ItemEvent.ConfigSurgard());

            StartSurgardClient();
        }

        void StartClient()
        {
            Client.ClientInit(new byte[] { }, Config.CompanyUid, (string)Config.SoftwareKey, 1);
            Client.SetPhoneAlarm(Config.PhoneAlarm);
            Client.Start((string)Config.CloudServer, Config.CloudServerPort);
        }

        /// <summary>
        /// Disconnecting first lets a changed host or port take effect; when SendSurgard is off the
        /// client stays disconnected and queued entries wait in the buffer.
        /// </summary>
        void StartSurgardClient()
        {
            SurgardClient.Disconnect();

            SurgardClient.AlwaysConnected = true;
            SurgardClient.ServerHost = Config.ServerHost;
            SurgardClient.ServerPort = Config.ServerPort;

            if (Config.SendSurgard)
                SurgardClient.Connect();
        }

        void StartServerApi()
        {
            // The API key is reread from the configuration on every start.
            ServerApi.AuthKey = Config.GetKeyApi();
            ServerApi.Start();
        }

        /// <summary>
        /// Modem handlers are attached only here, and this is called only from ThreadWork, so each
        /// is attached once.
        /// </summary>
        void InitModems()
        {
            ModemController.OnReceiveAlarm += ModemController_OnReceiveAlarm;
            ModemController.OnReceivePoint += ModemController_OnReceivePoint;
            ModemController.OnChangeState += ModemController_OnChangeState;

            ModemController.SetConfigAlarm(Config.ModemEnable, Config.ComPort, Config.ComSpeed);
            ModemController.SetConfigPoint(Config.Modem2Enable, Config.ComPort2, Config.ComSpeed2);
        }

        /// <summary>
        /// The 5-minute report timer runs only after Auth; NotConnect, Disconnect, NotAuth,
        /// AuthError and ErrorVersion stop it, while Connect and ConnectError leave it unchanged.
        /// </summary>
        private void Client_StatusData(object sender, MonitorClient.StatusArg e)
        {
            switch (e.st)
            {
                case MonitorClient.EnumStatus.NotConnect:
                    timer_work_send2.Enabled = false;
                    break;

                case MonitorClient.EnumStatus.Connect:
                    break;

                case MonitorClient.EnumStatus.ConnectError:
                    break;

                case MonitorClient.EnumStatus.Disconnect:
                    timer_work_send2.Enabled = false;
                    break;

                case MonitorClient.EnumStatus.NotAuth:
                    timer_work_send2.Enabled = false;
                    break;

                case MonitorClient.EnumStatus.Auth:
                    // Device and phone limits from the server are persisted on every successful
                    // authorisation.
                    Config.DeviceLimit = e.limits;
                    Config.PhoneLimit = e.limits_ph;
                    Config.WriteAwait();

                    timer_work_send2.Enabled = true;

                    count_timeout_connect = 0;

                    Client.LongAuth(false);

                    // Sends the buttons due for checking at once and then requests the button
                    // list, without waiting 5 minutes for the timer.
                    DataButtonsSend(true);
                    break;

                case MonitorClient.EnumStatus.AuthError:
                    timer_work_send2.Enabled = false;

                    count_timeout_connect++;

                    // For example, the 15th consecutive AuthError is the first to call
                    // LongAuth(true); the next Auth turns it back off.
                    if (count_timeout_connect >= 15)
                        Client.LongAuth(true);
                    break;

                case MonitorClient.EnumStatus.ErrorVersion:
                    timer_work_send2.Enabled = false;

                    // A version mismatch stops the client; nothing in this class starts it again
                    // except StartClient through SetCompany or GetBackup.
                    Client.Stop();
                    break;
            }
        }

        private void Client_AlarmReceive(object sender, DataAlarm e)
        {
            // The acknowledgement goes out before the lookup, so the cloud gets AlarmAccepted even
            // for unknown or disabled buttons, which are then ignored.
            Client.SendPacketData(PacketBuilder.AlarmAccepted(e.index, e.button_id));

            ItemButton button = MButtons.GetButton(e.button_id);

            if (button == null || button.Enabled == false)
                return;

            var alarm = new ItemAlarm(e.button_id, e.geo_location);

            MAlarms.Add(alarm);

            MEvents.Add(ItemEvent.Alarm(button.ButtonID, button.Name));
        }

        private void Client_ButtonReceive(object sender, DataButton e)
        {
            ItemButton button = MButtons.GetButton(e.button_id);

            // For a known button only the two phone numbers are synchronised, and storage is
            // written only when either differs.
            if (button != null)
            {
                if (!button.Phone1.Equals(e.phone) || !button.Phone2.Equals(e.phone2))
                {
                    button.Phone1 = e.phone;
                    button.Phone2 = e.phone2;

                    MButtons.UpdateButton(button);
                }
            }
            else
            {
                // An unknown button is created from the received data; if building or storing
                // fails nothing is logged.
                button = ItemButton.build(e);

                if (button == null)
                    return;

                if (MButtons.AddButton(button) == false)
                    return;

                MEvents.Add(ItemEvent.ButtonAdd(button.ButtonID, button.Name));
            }
        }

        private void Client_ButtonDelete(object sender, DataButton e)
        {
            ItemButton button;

            // Looked up before deleting so the log entry can still name the button.
            if ((button = MButtons.GetButton(e.button_id)) == null)
                return;

            if (MButtons.DeleteButton(e.button_id) == false)
                return;

            MEvents.Add(ItemEvent.ButtonDelete(button.ButtonID, button.Name));
        }

        private void Client_ButtonAdd(object sender, DataButton e)
        {
            // Buttons already stored are ignored, so repeated add messages cause no duplicates.
            if (MButtons.GetButton(e.button_id) != null)
                return;

            ItemButton button = ItemButton.build(e);

            if (button == null)
                return;

            if (MButtons.AddButton(button) == false)
                return;

            MEvents.Add(ItemEvent.ButtonAdd(button.ButtonID, button.Name));
        }

        void Client_LocationReceive(object sender, DataLocation e)
        {
            ItemButton button = MButtons.GetButton(e.button_id);

            if (button == null || button.Enabled == false)
                return;

            // Locations are kept only for enabled buttons, keyed by their ButtonID.
            Locations.Add(button.ButtonID, e.geo_location);
        }

        void Timer_surgard_send_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Попытки отправки расходуются только при подключении
            if (SurgardClient.IsClientConnected == false)
                return;

            // GetToSend returns null when nothing is pending, and only one entry is sent per tick.
            BufferData data = SurgardSendBuffer.GetToSend();

            if (data == null)
                return;

            ItemMainPacket packet = new ItemMainPacket(data.Number, data.Code, data.Section, data.Zone);
            // IndexKey carries the buffer index so that callbackSurgardSendStatus can mark the
            // entry as sent.
            packet.IndexKey = data.Index;

            SurgardClient.Send(packet);
        }

        void Timer_work_send_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The tasks are created unstarted; the loop starts them 15 seconds apart and rechecks
            // authorisation before each one, so losing auth after the first skips the second.
            Task task1 = new Task(new Action(() =>
            {
                Send_GetButtons();
            }));

            Task task2 = new Task(new Action(() =>
            {
                DeleteOldAlarm();
            }));

            Task[] tasks = { task1, task2 };

            foreach (var m in tasks)
            {
                if (Client.Status_auth == false)
                    return;

                m.Start();

                Thread.Sleep(15000);
            }
        }

        void Timer_work_send2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a separate task so the 100 ms pauses per due button do not hold the timer
            // thread; no list request is added here.
            Task.Run(() => DataButtonsSend(false));
        }

        void callbackClientReceiveCompany(object sender, DataCompany e)
        {
        }

        void callbackSurgardClientStatus(object sender, ClientStatus e)
        {
            // Only Connect and Disconnect change the send timer; other statuses leave it as it is.
            if (e == ClientStatus.Connect)
                timer_surgard_send.Enabled = true;
            else if (e == ClientStatus.Disconnect)
                timer_surgard_send.Enabled = false;
        }

        void callbackSurgardSendStatus(object sender, ItemMainPacket e)
        {
            // An entry is marked successful only if it is still in the buffer.
            if (SurgardSendBuffer.Get(e.IndexKey) != null)
                SurgardSendBuffer.Successed(e.IndexKey);
        }

        void ThreadWork()
        {
            // Startup order: cloud client, Surgard client, API server, then modem handlers and
            // configuration.
            System.Threading.Thread.Sleep(3000);

            StartClient();
            StartSurgardClient();
            StartServerApi();
            InitModems();
        }

        /// <summary>
        /// For each button with FirstCheck set or TimeToCheck() true, FirstCheck is cleared,
        /// LastCheck stamped and one ButtonSend packet sent, with 100 ms between packets; for
        /// example, 20 due buttons take about 2 seconds.
        /// </summary>
        public void DataButtonsSend(bool with_get = false)
        {
            // Iterates over an array copy of the button list.
            var list = MButtons.Buttons.ToArray();

            for (int i = 0; i < list.Length; i++)
            {
                ItemButton button = list[i];

                if (button.FirstCheck || button.TimeToCheck())
                {
                    button.FirstCheck = false;
                    button.LastCheck = DateTime.Now;

                    Client.SendPacketData(PacketBuilder.ButtonSend(button.ButtonID));

                    Thread.Sleep(100);
                }
            }

            if (with_get)
                Client.SendPacketData(PacketBuilder.GetButtons());
        }

        void Send_GetButtons()
        {
            Client.SendPacketData(PacketBuilder.GetButtons());
        }

        /// <summary>
        /// Ages are measured against a single time taken at the start; an alarm 30.5 days old is
        /// deleted, while one exactly 30 days old is kept, because the test is strictly greater.
        /// </summary>
        public void DeleteOldAlarm()
        {
            DateTime time = DateTime.Now;

            var list = MAlarms.Alarms.ToArray();

            for (int i = 0; i < list.Length; i++)
            {
                ItemAlarm alarm = list[i];

                if ((time - alarm.Time).TotalDays > 30)
                    MAlarms.Delete(alarm.Index);
            }
        }

        void MAlarms_AlarmNew(ItemAlarm e)
        {
            // App alarms carry a ButtonID in DeviceID, and modem alarms carry a phone number;
            // alarms whose button cannot be found are dropped here.
            ItemButton button = e.AppAlarm ? MButtons.GetButton(e.DeviceID) : MButtons.GetPhone(e.DeviceID);

            if (button == null)
                return;

            // The API is notified of every resolved alarm, before the Surgard settings of the
            // button are checked.
            ServerApi.SendAlarm(e, button);

            if (button.SendEvents == false || string.IsNullOrWhiteSpace(button.Number))
                return;

            // The alarm entry carries the alarm's own Index, and its zone is the button's current
            // zone.
            SurgardSendBuffer.Add(new BufferData(1, e.Index, button.Number, Config.SurgardCodeAlarm, "00", button.GetCurrentZone()));

            if (Config.SendRecoveryEvent)
            {
                // The recovery entry is queued about one second later, on another task, with index
                // -1, so it is tied to no alarm record.
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(1000);

                    SurgardSendBuffer.Add(new BufferData(1, -1, button.Number, Config.SurgardCodeRecovery, "00", button.GetCurrentZone()));
                });
            }
        }

        /// <summary>
        /// Sends only the cloud request; local storage changes when the cloud's add or button
        /// messages arrive.
        /// </summary>
        public void Send_ButtonAdd(string id)
        {
            Client.SendPacketData(PacketBuilder.AddButton(id));
        }

        public void Send_ButtonDelete(string id)
        {
            Client.SendPacketData(PacketBuilder.DeleteButton(id));
        }
    }
}
