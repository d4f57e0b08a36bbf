/*
 * Drives a GSM modem over a serial port: it opens the port, feeds queued AT commands to the modem,
 * sends SMS packets, and reports incoming messages, calls and status through events. Two timers
 * run the loop. TimerSendCommand sends the next queued command every 500 ms while no SMS
 * transaction is active, and TimerReconnect checks port and modem health every 10 s, then
 * restarts, resets, starts SMS sending or queues polls. Incoming bytes accumulate until Parser
 * sees a complete reply, which goes either to the SMS send steps or to the command, message and
 * call managers. Writes are skipped while the port is closed, so Start must run first.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using CYSANIX.GSM.Calls;
using CYSANIX.GSM.Data;
using CYSANIX.GSM.Messages;

namespace CYSANIX.GSM
{
    /// <summary>
    /// GSM терминал, управление и контроль
    /// </summary>
    public class Terminal
    {
        /// <summary>
        /// One port instance is reused across Stop and Start, and Setting changes its name and
        /// speed in place.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort;

        #region Modules
        /// <summary>
        /// Информация об GSM терминале
        /// </summary>
        public ModemInfo Information { get; internal set; } = new ModemInfo();
        /// <summary>
        /// The managers are created along with the terminal, and InitModules wires their events
        /// once from the constructor.
        /// </summary>
        internal Messages.Manager MessageManager { get; set; } = new Messages.Manager();
        internal Data.Manager DataManager { get; set; } = new Data.Manager();
        private Calls.Manager CallsManager { get; set; } = new Calls.Manager();
        #endregion
        #region  Converter event
        /// <summary>
        /// Последний статус подключения
        /// </summary>
        public ConnectionStatus LastStatus { get; private set; } = ConnectionStatus.ComClosed;

        /// <summary>
        /// Имя COM порта, к которому подключен GSM модем
        /// </summary>
        public string COMName { get; private set; } = "COM1";
        /// <summary>
        /// Скорость COM порта, к которому подключен GSM модем
        /// </summary>
        public int COMSpeed { get; private set; } = 9600;

        /// <summary>
        /// Использовать автоматическое завершение вызова
        /// </summary>
        public bool RingEndAuto { get; set; } = true;

        /// <summary>
        /// Both constructors set up modules, port settings and timers but don't open the port;
        /// Start does that.
        /// </summary>
        public Terminal()
        {

            COMName = "COM1";
            COMSpeed = 9600;
            serialPort = new System.IO.Ports.SerialPort();
            this.InitModules();
            this.InitSerialPort();
            this.InitTimer();
        }
        public Terminal(string com, int speed)
        {
            COMName = com;
            COMSpeed = speed;
            serialPort = new System.IO.Ports.SerialPort();
            this.InitModules();
            this.InitSerialPort();
            this.InitTimer();
        }

        /// <summary>
        /// Возращает список доступных COM портов
        /// </summary>
        public static List<String> GetSerialPort()
        {
            List<string> list = new List<string>();
            try
            {
                // Each reported name is probed by opening and closing it, and names whose Open
                // throws, for example a busy port, are removed. An error while listing returns
                // whatever was collected.
                list.AddRange(SerialPort.GetPortNames());
                SerialPort tmp = new SerialPort();
                // Iterates over a copy, so items can be removed from the list inside the loop.
                foreach (var item in list.ToArray())
                {
                    try
                    {
                        tmp.PortName = item;
                        tmp.Open();
                        tmp.Close();
                    }
                    catch
                    {
                        list.Remove(item);
                    }
                }
            }
            catch
            {
            }
            return list;
        }

        #endregion

        #region Инициализация модулей и пор
        private void InitModules()
        {
            this.DataManager.ExecutionCompleted += DataManager_ExecutionCompleted;
            MessageManager.SendStatus += MessageManager_SendStatus;
            MessageManager.ReceiveMessage += MessageManager_ReceiveMessage;
            CallsManager.IncomingCall += CallsManager_IncomingCall;
        }

        private void InitSerialPort()
        {
            serialPort.DataReceived += SerialPort_DataReceived;
            serialPort.PortName = COMName;
            serialPort.Encoding = Encoding.ASCII;
            serialPort.Parity = Parity.None;
            serialPort.BaudRate = COMSpeed;
            serialPort.DataBits = 8;
            serialPort.Handshake = System.IO.Ports.Handshake.None;
            serialPort.StopBits = System.IO.Ports.StopBits.One;
            serialPort.DtrEnable = true;
            serialPort.ReadTimeout = 500;
            serialPort.WriteTimeout = 500;
        }
        private System.Timers.Timer TimerReconnect = new System.Timers.Timer();
        private System.Timers.Timer TimerSendCommand = new System.Timers.Timer();
        /// <summary>
        /// Configures the timers but doesn't enable them; Start does that. Each call subscribes the
        /// Elapsed handlers again.
        /// </summary>
        public void InitTimer()
        {
            TimerReconnect.Interval = TimeSpan.FromSeconds(10).TotalMilliseconds;
            TimerReconnect.Elapsed += TimerReconnect_Elapsed;
            TimerSendCommand.Interval = 500;
            TimerSendCommand.Elapsed += TimerSendCommand_Elapsed;
        }

        /// <summary>
        /// Skipped during an SMS transaction, whose replies Receive routes only to the SMS
        /// handlers, so queued commands are not mixed into it.
        /// </summary>
        private void TimerSendCommand_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!MessageManager.Sending)
            {
                SendDataCommand();
            }
        }

        /// <summary>
        /// ComStatus turns true once the port opens. TerminalStatus turns true only when
        /// CallTerminalInformation sees the modem information fully initialised.
        /// </summary>
        public bool ComStatus { get; private set; } = false;
        public bool TerminalStatus { get; private set; } = false;
        /// <summary>
        /// Counts idle reconnect ticks with an empty SMS queue. It is reset by Stop.
        /// </summary>
        private ushort CountToReset = 0;
        private void TimerReconnect_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Port not open: Stop(true) reports ComClosed, then Start tries to open the port
            // again.
            if (!ComStatus)
            {
                this.Stop(true);
                this.Start();
                return;
            }
            else
            {
                // Port open but the modem never answered the identity queries: reports TerminalNo,
                // then resets.
                if (!TerminalStatus)
                {
                    CallConnectionStatus(ConnectionStatus.TerminalNo, "GSM терминал не подключен");
                    Thread.Sleep(1000);
                    Reset();
                    return;
                }
                else if (ComStatus && TerminalStatus)
                {
                    // GetLastMessageInterval is refreshed by Start and by every received chunk, so
                    // a value above 25 means the modem has stopped answering.
                    if (DataManager.GetLastMessageInterval() > 25)
                    {
                        CallConnectionStatus(ConnectionStatus.TerminalNoAnswer, "Превышено время ожидание ответа от GSM терминала");
                        Thread.Sleep(1000);
                        Reset();
                        return;
                    }
                    else
                    {
                        // Pending SMS and no transaction running: sending starts on this timer
                        // thread.
                        if (MessageManager.ListMessage.Count > 0 && !MessageManager.Sending)
                        {
                            this.SmsSendStart();
                        }
                        else if (MessageManager.ListMessage.Count == 0)
                        {
                            // With an empty queue, each tick queues an inbox check, and every even
                            // tick (0, 2, 4…) also queues an operator query. After 120 idle ticks,
                            // about 20 minutes at 10 s, Reset(false) restarts the connection.
                            if (CountToReset < 120)
                            {
                                if (CountToReset % 2 == 0)
                                {
                                    DataManager.SetCommandOperator();
                                }
                                DataManager.SetCommandCheckSms();
                                CountToReset++;
                            }
                            else
                            {
                                Reset(false);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Объявление событий и их вызов
        /// <summary>
        /// Обработкчик события при отправки данных с в порт 
        /// </summary>
        public event SerialDataHandler SerialData;
        /// <summary>
        /// Обработкчик события при получения ответа от порта
        /// </summary>
        public event ConnectedHandler TerminalConnectionStatus;
        /// <summary>
        /// Raised with the shared ModemInfo after each information update, including the cleared
        /// one published by Stop.
        /// </summary>
        public event TerminalInfoHandler TerminalInformation;
        /// <summary>
        /// Обработчик события при получения статуса отправки сообщения
        /// </summary>
        public event MessageSendStatusHandler MessageStatus;
        /// <summary>
        /// Обработчик события при получения сообщения
        /// </summary>
        public event MessageReceiveHandler MessageReceive;
        public event CallInHandler IncomingCall;

        /// <summary>
        /// Тэг
        /// </summary>
        public object Tag { get; set; } = null;

        private void CallsManager_IncomingCall(object Sender, CallIn e)
        {
            this.CallIncomingCall(e);
        }
        private void MessageManager_ReceiveMessage(object Sender, MessageIn e)
        {
            // Reports the message, then queues CMGD with its storage index so the modem deletes
            // it. The timer sends that command later.
            CallMessageReceive(e);
            DataManager.SetCommand(ItemCommand.CMGD(e.Index));
        }
        private void MessageManager_SendStatus(object Sender, SendStatusArg e)
        {
            CallMessageStatus(e.Status, e.MessageID);
        }
        private void DataManager_ExecutionCompleted(ItemCommand e)
        {
            // Copies completed command results into Information. Each update publishes the
            // information and can mark the modem as connected.
            switch (e.Type)
            {
                case CommandType.CGMI:
                    Information.Name = e.Content.ToString();
                    this.CallTerminalInformation();
                    break;
                case CommandType.CGMM:
                    Information.HardVersion = e.Content.ToString();
                    this.CallTerminalInformation();
                    break;
                case CommandType.CGMR:
                    Information.SoftVersion = e.Content.ToString();
                    this.CallTerminalInformation();
                    break;
                case CommandType.CGSN:
                    Information.IMEI = e.Content.ToString();
                    this.CallTerminalInformation();
                    break;
                case CommandType.CREG_Q:
                    Information.RegistrationStatus = (RegistrationType)e.Content;
                    this.CallTerminalInformation();
                    break;
                case CommandType.CSQ:
                    Information.Signal = (int)e.Content;
                    this.CallTerminalInformation();
                    break;
                case CommandType.COPS_Q:
                    Information.OperatorName = e.Content.ToString();
                    this.CallTerminalInformation();
                    break;
                case CommandType.CPMS_Q:
                    // A true result from the storage query triggers a full read of stored
                    // messages.
                    if ((bool)e.Content)
                    {
                        SmsReadAll();
                    }
                    break;
                default:
                    break;
            }
        }
        private void CallConnectionStatus(ConnectionStatus status, string message)
        {
            // LastStatus is updated at once, before the event task is queued, so readers see it
            // immediately.
            this.LastStatus = status;
            // Handlers run on pool tasks, so successive events may reach subscribers in any order.
            Task.Factory.StartNew(() =>
            {
                if (TerminalConnectionStatus != null)
                {
                    TerminalConnectionStatus(this, new StatusArg(status, message));
                }
            });
        }
        private void CallTerminalInformation()
        {
            Task.Factory.StartNew(() =>
            {
                if (TerminalInformation != null)
                {
                    TerminalInformation(this, Information);
                }
            });
            // The first update that completes the information flips TerminalStatus, which takes
            // the reconnect timer out of its TerminalNo branch.
            if (Information.IsInit && !TerminalStatus)
            {
                SetStatus(true, true);
                CallConnectionStatus(ConnectionStatus.TerminalConnected, "Подключение к терминалу установлено");
            }
        }
        private void CallMessageStatus(MessageSendStatus status, int id = -1)
        {
            Task.Factory.StartNew(() =>
            {
                if (MessageStatus != null)
                {
                    MessageStatus(this, new SendStatusArg(status, id));
                }
            });
        }
        private void CallMessageReceive(MessageIn value)
        {
            Task.Factory.StartNew(() =>
            {
                if (MessageReceive != null)
                {
                    MessageReceive(this, value);
                }
            });
        }
        private void CallIncomingCall(CallIn value)
        {
            Task.Factory.StartNew(() =>
            {
                if (IncomingCall != null)
                {
                    IncomingCall(this, value);
                }
            });
        }
        private void CallSerialData(DataThreadType type, string value)
        {
            Task.Factory.StartNew(() =>
            {
                if (SerialData != null)
                {
                    SerialData(this, new SerialDataArg(type, value));
                }
            });
        }
        private void CallSerialData(DataThreadType type, byte[] value)
        {
            Task.Factory.StartNew(() =>
            {
                if (SerialData != null)
                {
                    SerialData(this, new SerialDataArg(type, value));
                }
            });
        }
        #endregion

        #region Подключение и отключение от COM порта

        /// <summary>
        /// Изменяет конфигурацию подключения от COM порта
        /// Для вступления изменений в силу, энобходимо выполнить start
        /// </summary>
        /// <param name="com_name">COM порт</param>
        /// <param name="com_speed">Скорость подключения от порта</param>
        /// <param name="start">Автоматически запустить подключение</param>
        public void Setting(string com_name, int com_speed, bool start = false)
        {
            // PortName can't be changed on an open SerialPort, so the port is closed silently
            // first.
            Stop(false);
            this.COMName = com_name;
            this.COMSpeed = com_speed;
            serialPort.PortName = COMName;
            serialPort.BaudRate = COMSpeed;
            if (start)
            {
                Start();
            }
        }
        /// <summary>
        /// When true, every SendData waits 400 ms before writing.
        /// </summary>
        public bool SleepThread { get; set; } = false;
        /// <summary>
        /// Запускает подключение к COM порту
        /// </summary>
        public void Start()
        {
            try
            {
                // Stop(false) runs first, so a repeated Start begins from a closed port, an empty
                // buffer and an empty command queue.
                Stop(false);
                serialPort.Open();
                this.SetStatus(true, false);
                CallConnectionStatus(ConnectionStatus.ComConnected, "Подключение по COM порту установлено");
                DataManager.SetLastMessageInterval();
                // Queues the modem initialisation commands, which TimerSendCommand sends one per
                // tick as replies arrive.
                DataManager.SetCommandInit();
                TimerSendCommand.Enabled = true;
            }
            catch (Exception ex)
            {
                // On failure, ComClosed is reported and then ComError with the exception text. The
                // finally block enables the reconnect timer in both outcomes, so a failed open is
                // retried after 10 s.
                Stop(true);
                CallConnectionStatus(ConnectionStatus.ComError, ex.Message);
            }
            finally
            {
                TimerReconnect.Enabled = true;
            }
        }
        /// <summary>
        /// Закрывает подключение к COM порту
        /// </summary>
        /// <param name="withmsg">Уведомить о закрытии подключения</param>
        public void Stop(bool withmsg = true)
        {
            serialPort.Close();
            // Stop disables both timers, so after a direct Stop nothing restarts until Start is
            // called.
            TimerReconnect.Enabled = false;
            TimerSendCommand.Enabled = false;
            this.SetStatus(false, false);
            Buffer.Clear();
            CountToReset = 0;
            DataManager.ClearCommand();
            Information.Clear();
            this.CallTerminalInformation();
            if (withmsg)
            {
                CallConnectionStatus(ConnectionStatus.ComClosed, "Подключение по COM порту закрыто");
            }
        }
        /// <summary>
        /// Both flags are always set together, and the defaults mean fully disconnected.
        /// </summary>
        private void SetStatus(bool com = false, bool terminal = false)
        {
            ComStatus = com;
            TerminalStatus = terminal;
        }

        /// <summary>
        /// Сброс параметров терминала
        /// </summary>
        private void Reset(bool restartModem = true)
        {
            // Drops queued SMS without any status events, then SmsStop returns the modem to text
            // mode. Next an ESC byte, answer, hang-up, ATZ0 and CFUN are written directly with 500
            // ms pauses, and the port is closed and reopened after 4 s. In total about 6.5 s of
            // sleeps block the calling timer thread.
            MessageManager.ClearList();
            SmsStop();
            SendData(new byte[] { 0x1B });
            Thread.Sleep(500);
            SendData(ItemCommand.ATA().Send);
            Thread.Sleep(500);
            SendData(ItemCommand.ATH("0").Send);
            Thread.Sleep(500);
            SendData(ItemCommand.ATZ0().Send);
            Thread.Sleep(500);
            SendData(ItemCommand.CFUN(1, restartModem).Send);
            Thread.Sleep(500);
            this.Stop();
            Thread.Sleep(4000);
            Start();
        }
        #endregion

        #region Обработка входящих данных

        /// <summary>
        /// Буфер входящих данных
        /// </summary>
        private BufferReceive Buffer = new BufferReceive();
        /// <summary>
        /// Прослушиватель COM порта
        /// </summary>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            //получение набора байтов
            SerialPort serial = (SerialPort)sender;
            byte[] buffer;
            try
            {
                // Reads whatever is available; Array.Resize trims the array to the count actually
                // read. A failed read drops the chunk.
                int i = serial.BytesToRead;
                buffer = new byte[i];
                Array.Resize(ref buffer, serial.Read(buffer, 0, i));
            }
            catch
            {
                return;
            }
            Receive(buffer);
        }

        /// <summary>
        /// Обработка байтов, полученных от модема
        /// </summary>
        internal void Receive(byte[] buffer)
        {
            bool clear_buffer = false;
            // Every chunk refreshes the time the reconnect timer checks and is reported through
            // SerialData as DataRead.
            DataManager.SetLastMessageInterval();
            CallSerialData(DataThreadType.DataRead, buffer);

            //Проверка на завершенность коменды
            Buffer.Add(buffer);
            // Chunks accumulate until Parser recognises a complete reply, so a partial reply stays
            // buffered across DataReceived calls.
            if (Parser.CheckEndMessage(Buffer.ByteBuff))
            {
                clear_buffer = true;
                // During an SMS transaction the reply drives the sending steps. OK means the
                // packet was accepted and the next one starts. The prompt (Settext) means the
                // packet body is written. Error is counted and the packet is retried.
                if (MessageManager.Sending)
                {
                    switch (Parser.GetMessageRequestType(Buffer.ByteBuff))
                    {
                        case (MessageRequestType.Ok):
                            SmsSendNext();
                            break;
                        case (MessageRequestType.Settext):
                            SmsSendPacket();
                            break;
                        case (MessageRequestType.Error):
                            SmsSetError();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Otherwise, a message listing goes to MessageManager. RING clears queued
                    // commands and queues an answer, plus a hang-up when RingEndAuto is set. Any
                    // other reply completes the last command sent, if that command is still open.
                    switch (Parser.GetModemReport(Buffer.ByteBuff))
                    {
                        case CommandType.CMGL:
                            MessageManager.Receive(Buffer.ByteBuff);
                            break;
                        case CommandType.RING:
                            DataManager.ClearCommand();
                            DataManager.SetCommand(ItemCommand.ATA());
                            if (RingEndAuto)
                            {
                                DataManager.SetCommand(ItemCommand.ATH("0"));
                            }
                            CallsManager.Ring(Buffer.ByteBuff);
                            break;
                        default:
                            ItemCommand tmp = DataManager.GetCommand();
                            if ((tmp != null && tmp.GetToSend && !tmp.Completed))
                            {
                                DataManager.ExecutionCommand(Buffer.ByteBuff);
                            }
                            break;
                    }
                }
                // The buffer is cleared after every complete reply, whether or not it was
                // recognised.
                if (clear_buffer)
                {
                    Buffer.Clear();
                }
            }
        }
        #endregion

        #region отправка SMS
        /// <summary>
        /// Starts or continues an SMS transaction. The first call stops the command timer and sends
        /// CMGF(0) through the command queue. Each packet then goes out as CMGS with its length;
        /// the prompt triggers SmsSendPacket, and OK triggers SmsSendNext. An empty queue ends the
        /// transaction through SmsStop.
        /// </summary>
        private void SmsSendStart(bool with_delay = true)
        {
            if (MessageManager.MessageCount > 0)
            {
                // Pending commands are cleared on every call, so polls queued before or during
                // sending are dropped.
                this.DataManager.ClearCommand();
                if (!MessageManager.Sending)
                {
                    TimerSendCommand.Enabled = false;
                    DataManager.SetCommand(ItemCommand.CMGF(0));
                    SendDataCommand();
                    Thread.Sleep(500);
                }
                MessageManager.Sending = true;
                ItemSmsOut sms = MessageManager.GetFirstSms();
                if (sms != null)
                {
                    if (with_delay)
                    {
                        // Waits 2.5 s before each CMGS by default, including retries from
                        // SmsSetError.
                        Thread.Sleep(2500);
                    }
                    // The length is half the hex length of the packet without the "00" prefix
                    // added in SmsSendPacket; a 40-character packet gives "20".
                    this.SendData(ItemCommand.CMGS(sms.GetPacketLen()).Send);
                }
            }
            else
            {
                SmsStop();
            }
        }
        private void SmsSendNext()
        {
            MessageManager.DeleteFirstSms();
            SmsSendStart(true);
        }
        private void SmsSendPacket()
        {
            ItemSmsOut sms = MessageManager.GetFirstSms();
            // GetPacket(true) appends character 26 (Ctrl-Z) to end the packet input, after the
            // "00" prefix that the CMGS length doesn't count.
            this.SendData("00" + sms.GetPacket(true));
        }
        private void SmsSetError()
        {
            // Errors 1 to 8 retry the same packet. The 9th consecutive error drops every packet of
            // the head's message, reports Error and resets the count, and then the next message
            // starts.
            MessageManager.ErrorCount++;
            if (MessageManager.ErrorCount > 8)
            {
                MessageManager.RemoveAllSms();
            }
            SmsSendStart();
        }
        /// <summary>
        /// Re-enables the command timer, ends the transaction and queues text mode (CMGF 1) again,
        /// sending it right away.
        /// </summary>
        private void SmsStop()
        {
            this.TimerSendCommand.Enabled = true;
            MessageManager.Sending = false;
            DataManager.ClearCommand();
            DataManager.SetCommand(ItemCommand.CMGF(1));
            SendDataCommand();
        }
        #endregion

        #region Запросы

        /// <summary>
        /// Возвращает размер очереди отправления сообщений
        /// </summary>
        public int GetSmsQueueCount()
        {
            return MessageManager.MessageCount;
        }

        /// <summary>
        /// Отправка SMS сообщения
        /// </summary>
        /// <param name="phone">Номер телефона</param>
        /// <param name="message">Сообщение</param>
        /// <param name="index">Ид сообщения для возвращения статуса</param>
        public void SendMessage(string phone, string message, int index = -1)
        {
            // Text of up to 70 characters is one packet; longer text is split into 67-character
            // parts, so 150 characters give 3 packets of 67, 67 and 16. Sending starts on a later
            // reconnect tick.
            MessageOut tmp = new MessageOut(phone, message, index);
            if (tmp.GetMessageCount() > 1)
            {
                MessageManager.AddInQueue(tmp.GetPackets());
            }
            else
            {
                MessageManager.AddInQueue(tmp.GetSingle());
            }
        }
        /// <summary>
        /// Запрашивает все сообщения
        /// </summary>
        public bool SmsReadAll()
        {
            // Refused with false during an SMS transaction. Otherwise it replaces queued commands
            // with text mode and a full listing, and sends the first right away.
            if (!MessageManager.Sending)
            {
                DataManager.ClearCommand();
                DataManager.SetCommand(ItemCommand.CMGF(1));
                DataManager.SetCommand(ItemCommand.CMGL(MessageReadType.ALL));
                SendDataCommand();
                return true;
            }
            return false;
        }

        #endregion

        #region Отправка данных
        /// <summary>
        /// Отправляет запрос к GSM модему для получения следующей коменды из общей очереди
        /// </summary>
        public void SendDataCommand()
        {
            // Sends the head command and marks it as sent, so the default branch of Receive hands
            // the next complete reply to it.
            if (serialPort.IsOpen)
            {
                ItemCommand tmp = this.DataManager.GetCommand();

                if (tmp != null)
                {
                    SendData(tmp.Send);
                    tmp.GetToSend = true;
                }
            }
        }
        /// <summary>
        /// Отправка строки в COM порт
        /// </summary>
        /// <param name="value">Строковое значение</param>
        public void SendData(string value)
        {
            try
            {
                if (serialPort != null && serialPort.IsOpen)
                {
                    try
                    {
                        if (SleepThread)
                            Thread.Sleep(400);
                        // Every string write gets CR LF appended. Errors and a closed port are
                        // ignored, and SerialData is raised only after a successful write.
                        string tmp = value + "\r\n";
                        serialPort.Write(tmp);
                        CallSerialData(DataThreadType.DataWrite, tmp);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Отправка массива байтов в COM порт
        /// </summary>
        /// <param name="value">Массив байтов</param>
        public void SendData(byte[] value)
        {
            try
            {
                if (serialPort != null && serialPort.IsOpen)
                {
                    try
                    {
                        // Byte writes also get CR LF appended, so the ESC byte in Reset is
                        // followed by CR LF.
                        byte[] nl = Encoding.ASCII.GetBytes("\r\n");
                        value = value.Concat(nl).ToArray();
                        if (SleepThread)
                            Thread.Sleep(400);
                        serialPort.Write(value, 0, value.Length);
                        CallSerialData(DataThreadType.DataWrite, value);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
