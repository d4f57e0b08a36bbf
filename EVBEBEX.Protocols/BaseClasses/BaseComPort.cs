using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.Interfaces;
using EVBEBEX.Protocols.Filtering;
using System;
using System.Linq;
using System.IO.Ports;
using System.Timers;
using System.Threading.Tasks;

namespace EVBEBEX.Protocols.BaseClasses
{
    /// <summary>
    /// Base for serial-port protocols. Derived classes parse incoming bytes in
    /// ProcessReceivedBytes; this class owns the port, the receive buffer, reopening and heartbeat.
    /// Start, Start(port, speed), Stop and the buffer methods all take BuffClearLocker, so
    /// reopening the port and changing the buffer do not interleave.
    /// </summary>
    public abstract class BaseComPort : IProtocol, ISettingCom
    {

        #region Свойства и функции интерфейса IProtocol

        /// <summary>
        /// Событие приема полных пакетов (если никаких фильтров нет) инкапсулирует обработчик функции Send интерфейса IProtocol 
        /// </summary>
        public event ReceiveEventHadler ReceiveData;
        /// <summary>
        /// Событие приема полных dpyslekb пакетов на основе первичных
        /// </summary>
        public event ReceiveEventHadler ReceiveDataDouble;
        /// <summary>
        /// Событие приема сообщений об успешных командах 
        /// </summary>
        public event CommandStatusHadler StatusData;
        /// <summary>
        /// Событие приема сообщений о состоянии сервера
        /// </summary>
        public event ServerStatusHandler ServerStatus;
        /// <summary>
        /// Событие вывода сообщений об ошибках
        /// </summary>
        public event EventHandler<DataErrorArgs> ErrorMessage;
        /// <summary>
        /// Событие вывода посылок на оборудование
        /// </summary>
        public event EventHandler<DataStreamArgs> DataStream;
        /// <summary>
        /// Событие состояния com порта
        /// </summary>
        public event ComStatusHandler ComStatus;
        /// <summary>
        /// Функция вызова событие приема полных пакетов (если никаких фильтров нет) и инкапсулирует обработчик функции Start интерфейса IProtocol 
        /// </summary>
        /// <param name="packet"></param>
        protected void CallReceiveData(ItemMainPacket packet)
        {
            // Each Call* helper raises its event on a thread-pool task and returns at once.
            // Handlers run off the caller's thread, may run concurrently and are not ordered, so a
            // Connect status can reach subscribers before the Disconnect raised just before it.
            // Handler exceptions stay inside the task and do not reach the caller.
            Task.Factory.StartNew(() =>
            {
                ReceiveData?.Invoke(this, packet);
            });
        }
        /// <summary>
        /// Функция вызова событие приема полных dpyslekb пакетов на основе первичных
        /// </summary>
        /// <param name="packet"></param>
        protected void CallReceiveDataDouble(ItemMainPacket packet)
        {
            Task.Factory.StartNew(() =>
            {
                ReceiveDataDouble?.Invoke(this, packet);
            });
        }
        /// <summary>
        /// Функция вызова события состояния com порта
        /// </summary>
        /// <param name="status"></param>
        protected void CallComStatus(ComStatus status)
        {
            Task.Factory.StartNew(() => 
            {
                ComStatus?.Invoke(this, status);
            });
        }
       
        /// <summary>
        /// Derived classes override this to report their protocol; the base reports None.
        /// </summary>
        public virtual ProtocolType DataType { get { return ProtocolType.None; } }
        /// <summary>
        /// Функция вызова событие вывода сообщений об ошибках
        /// </summary>
        /// <param name="eventArgs"></param>
        protected void CallErrorMessage(DataErrorArgs eventArgs)
        {
            Task.Factory.StartNew(() => 
            {
                ErrorMessage?.Invoke(this, eventArgs);
            });
        }
        /// <summary>
        /// Функция вызова событие вывода посылок на оборудованиеw
        /// </summary>
        /// <param name="eventArgs"></param>
        protected void CallDataStream(DataStreamArgs eventArgs)
        {
            Task.Factory.StartNew(() =>
            {
                DataStream?.Invoke(this, eventArgs);
            });
        }
        #endregion
        #region Свойства ISettingSockets для Client
        /// <summary>
        /// Тип настроек
        /// </summary>
        public ConnectionType SettingType { get { return ConnectionType.COM; } }
        #endregion
        /// <summary>
        /// Количество полученных фильтрованных пакетов
        /// </summary>
        public int ReceivePacket { get; protected set; } = 0;
        /// <summary>
        /// Команда постановки или снятия с охраны
        /// </summary>
        public bool CommandsArm { get { return false; } }
        /// <summary>
        /// Признак доступности постановки и снятия выходов
        /// </summary>
        public bool CommandsOuts { get { return false; } }
        /// <summary>
        /// Таймаут приема фильтра в секундах, после которого удаляются объекты фильтра, которые не записываются в БД
        /// </summary>
        public virtual int FilterTimeout { get; set; } = 3;
        /// <summary>
        /// Только основные пакеты для ReceiveDataDouble
        /// </summary>
        public virtual bool FilterOnlyMain { get; set; } = true;
        /// <summary>
        /// Формат номера объекта для  StatusData в hex или dec
        /// </summary>
        public virtual bool NumberIsHEX { get; set; } = false;
        /// <summary>
        /// Интервал отправки тестового пакета в секундах
        /// </summary>
        public virtual int HeartbeatInterval { get; set; } = 30;

        /// <summary>
        /// Независимый параметр для связи с врапером
        /// </summary>
        public int Tag { get; set; } = -1;

        /// <summary>
        /// Время чтения подключения в мс
        /// </summary>
        public int ReadTimeout
        {
            // Copied to the SerialPort only in Start, so a change takes effect on the next Start.
            get;
            set;
        } = 300;

        /// <summary>
        /// Время записи подключения в мс
        /// </summary>
        public int WriteTimeout
        {
            // Like ReadTimeout, applied only on the next Start.
            get;
            set;
        } = 300;

        public bool IsListening
        {
            get
            {
                return ComListening;
            }
        }

        /// <summary>
        /// True from Start until Stop, whether or not the port actually opened. WatchTimer uses it
        /// to decide whether to reopen a closed port. It is volatile because timer and serial
        /// callbacks read it on other threads.
        /// </summary>
        protected volatile bool ComListening = false;

        /// <summary>
        /// Настройка порта
        /// </summary>
        #region Настройка com порта

        /// <summary>
        /// Получает или задает имя последовательного порта.
        /// </summary>
        public virtual string ComPort { get; set; } = "COM1";
        /// <summary>
        /// Получает или задает скорость передачи битов в бодах.
        /// </summary>
        public virtual int ComSpeed { get; set; } = 9600;
        /// <summary>
        /// Получает или задает схему проверки четности.
        /// </summary>
        public virtual Parity Parity { get; set; } = Parity.None;
        /// <summary>
        /// Получает или задает стандартную длину битов данных для каждого байта.
        /// </summary>
        public virtual int DataBits { get; set; } = 8;
        /// <summary>
        /// Получает или задает протокол квитирования для обмена данными последовательного порта.
        /// </summary>
        public virtual Handshake Handshake { get; set; } = Handshake.None;

        
        /// <summary>
        /// Получает или задает количество стоповых битов, используемых для каждого байта.
        /// </summary>
        public virtual StopBits StopBits { get; set; } = StopBits.One;
       
        /// <summary>
        /// Gets or sets the size of the serial port's input buffer.
        /// </summary>
        public virtual int BufferInput { get; set; } = 1024;
        /// <summary>
        /// Gets or sets the size of the serial port's output buffer.
        /// </summary>
        public virtual int BufferOutput { get; set; } = 1024;
        /// <summary>
        /// Gets or sets a value indicating whether the Data Terminal Ready (DTR) signal is enabled during serial communication.
        /// </summary>
        public virtual bool DtrEnable { get; set; } = false;
        #endregion

        /// <summary>
        /// Накопитель пакетов
        /// </summary>
        private DuplicateFilter packetStore;

        internal DuplicateFilter GetPacketStore()
        {
            return packetStore;
        }

        /// <summary>
        /// Must not be set to null: Start and Stop call Clear on the store.
        /// </summary>
        internal void SetPacketStore(DuplicateFilter value)
        {
            packetStore = value;
        }

        /// <summary>
        /// Обработка полученных с com порта данных
        /// </summary>
        /// <param name="data"></param>
        internal abstract void ProcessReceivedBytes(byte[] data);

        /// <summary>
        /// Com порт
        /// </summary>
        protected SerialPort serialPort = null;
        /// <summary>
        /// Таймер на проверку ответа от ком порта при неудачных попытках подключении приложения и ком порта друг к другу
        /// </summary>
        protected Timer WatchTimer = null;
        /// <summary>
        /// Таймер для отправки тестовой тестовых посылок
        /// </summary>
        protected Timer HeartbeatTimer = null;

        /// <summary>
        /// Приемный буфер полученных посылок
        /// </summary>
        public byte[] ByteBuff
        {
            // Each add or clear replaces the array instead of changing it, so a reference read
            // earlier stays a stable snapshot. It starts empty and only ByteBuffAdd and
            // ByteBuffClear assign it, so it is never null.
            get;
            private set;
        } = new byte[0];

        /// <summary>
        /// Конструктор
        /// </summary>
        public BaseComPort()
        {
            // BuffClearLocker has to exist before any Start, Stop or buffer call; both
            // constructors create it first.
            BuffClearLocker = new object();
            packetStore = new DuplicateFilter();
            // ConfigComPort reads the virtual HeartbeatInterval during base construction, before a
            // derived constructor body runs. The timer stays off until Start, which reads the
            // interval again.
            ConfigComPort();
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        public BaseComPort(string port, int speed)
        {
            BuffClearLocker = new object();
            packetStore = new DuplicateFilter();
            ComPort = port;
            ComSpeed = speed;
            ConfigComPort();
        }
        /// <summary>
        /// Базовая конфигурация com порта
        /// </summary>
        private void ConfigComPort()
        {
            // Port and timers are created once per instance, and Start and Stop reuse them, so
            // event handlers are attached only here.
            serialPort = new SerialPort();
            WatchTimer = new Timer();
            HeartbeatTimer = new Timer();
            WatchTimer.Elapsed += WatchTimer_Elapsed;
            HeartbeatTimer.Elapsed += HeartbeatTimer_Elapsed;
            serialPort.DataReceived += SerialPort_DataReceived;
            serialPort.ErrorReceived += SerialPort_ErrorReceived;

            // Reopen retry period, 5000 ms. System.Timers.Timer raises Elapsed on thread-pool
            // threads, so a slow Start can overlap the next tick; the lock in Start serialises
            // them.
            WatchTimer.Interval = 5000;
            WatchTimer.Enabled = false;

            // Seconds to milliseconds, e.g. 30 becomes 30000 ms. A value of zero or less makes the
            // Interval setter throw.
            HeartbeatTimer.Interval = HeartbeatInterval * 1000;
            HeartbeatTimer.Enabled = false;
        }
        /// <summary>
        /// Попытка снова подключиться к com порту
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WatchTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Reopens only while listening is requested and the port is closed, for example after
            // a failed Open. Start(ComPort, ComSpeed) reapplies every setting.
            if (this.ComListening && !serialPort.IsOpen)
            {
                Start(ComPort, ComSpeed);
            }
        }

        private void HeartbeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The heartbeat is one zero byte. Because it goes through Send, it is skipped while
            // the port is closed and still appears in DataStream as a write.
            SendHeartbeat(new byte[1]);
        }

        /// <summary>
        /// Событие ошибки полученой через виндовс (не совпадение таймингов,...)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal virtual void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Line errors are only reported; the port is neither closed nor reopened here.
            CallErrorMessage(new DataErrorArgs(e.EventType.ToString()));
        }
        /// <summary>
        /// Событие получения данных с com порта
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected internal virtual void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort sp = null;
            int bytesCount = 0;

            sp = (SerialPort)sender;

            try
            {
                bytesCount = sp.BytesToRead;
                byte[] buff = new byte[bytesCount];
                // Read can return fewer bytes than BytesToRead reported. Trimming drops the
                // unfilled tail, e.g. 10 reported and 7 read gives an array of 7.
                Array.Resize(ref buff, sp.Read(buff, 0, bytesCount));
                // Order matters: the raw chunk is reported, then appended to ByteBuff, then
                // parsed, so ProcessReceivedBytes sees a buffer that already holds this chunk.
                CallDataStream(new DataStreamArgs(buff, DataStreamType.Read));
                ByteBuffAdd(buff);
                ProcessReceivedBytes(buff);
            }
            catch (Exception ex)
            {
                // Any exception, including one from ProcessReceivedBytes, is only reported. The
                // port stays open and later data keeps arriving.
                CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
            }
        }

        /// <summary>
        /// Блокировка буфера для его очистки и только записи
        /// </summary>
        private object BuffClearLocker = null;        

        /// <summary>
        /// Добавление данных в буфер приема данных в классе
        /// </summary>
        /// <param name="value"></param>
        protected void ByteBuffAdd(byte[] value)
        {
            // With the lockWasTaken form the monitor is released only if it was really acquired.
            // Monitor is reentrant, so Start and Stop can clear the buffer while already holding
            // this lock. Concat copies the whole buffer for every chunk, so the cost grows with
            // how much is kept.
            bool lockWasTaken = false;
            var temp = BuffClearLocker;
            try
            {
                System.Threading.Monitor.Enter(temp, ref lockWasTaken);
                ByteBuff =  ByteBuff.Concat(value).ToArray();
            }
            finally
            {
                if (lockWasTaken) System.Threading.Monitor.Exit(temp);
            }
        }
        /// <summary>
        /// Очистка буфера приема данных в классе
        /// </summary>
        protected void ByteBuffClear()
        {
            bool lockWasTaken = false;
            var temp = BuffClearLocker;
            try
            {
                System.Threading.Monitor.Enter(temp, ref lockWasTaken);
                ByteBuff = new byte[0];
            }
            finally
            {
                if (lockWasTaken) System.Threading.Monitor.Exit(temp);
            }
        }

        /// <summary>
        /// Отправка данных через com порт
        /// </summary>
        /// <param name="data"></param>
        public void Send(byte[] data)
        {
            // The write is reported before it happens, even when the port is closed and nothing is
            // sent.
            CallDataStream(new DataStreamArgs(data, DataStreamType.Write));

            try
            {
                if(serialPort.IsOpen)
                    serialPort.Write(data, 0, data.Length);

            }
            catch (TimeoutException ex)
            {
                // Only a write timeout is handled, and it forces a full restart through Start,
                // which also clears the receive buffer and packet store. Other exceptions reach
                // the caller.
                CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
                CallComStatus(Protocols.ComStatus.Timeout);
                Start();
            }
        }

        /// <summary>
        /// Начать прослушивание выбранного com порта
        /// </summary>
        public void Start()
        {
            bool lockWasTaken = false;
            var temp = BuffClearLocker;
            
            try
            {
                System.Threading.Monitor.Enter(temp, ref lockWasTaken);
                // An open port is closed first so the new settings can apply. WatchTimer is paused
                // so it cannot try to reopen during the close; it is turned back on below.
                if (serialPort.IsOpen)
                {
                    WatchTimer.Enabled = false;
                    try
                    {

                        serialPort.Close();
                        CallComStatus(Protocols.ComStatus.Disconnect);
                    }
                    catch (Exception ex)
                    {
                        CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
                        CallComStatus(Protocols.ComStatus.Error);
                    }
                }

                // A new session drops the filter state and the filtered packet count from the
                // previous one.
                GetPacketStore().Clear();
                ReceivePacket = 0;

                // Listening and WatchTimer are set before Open. If Open fails, the timer keeps
                // retrying every 5 s until it succeeds or Stop is called.
                ComListening = true;
                WatchTimer.Enabled = true;
                // HeartbeatInterval is read again on every start, e.g. 10 gives 10000 ms.
                // Heartbeats are scheduled even if Open then fails; Send skips them while the port
                // is closed.
                HeartbeatTimer.Interval = HeartbeatInterval * 1000;
                HeartbeatTimer.Enabled = true;
                // Takes the lock that Start already holds; Monitor allows this re-entry.
                ByteBuffClear();

                try
                {
                    // All settings are copied here, so property changes made while the port is
                    // open wait for the next Start.
                    serialPort.PortName = ComPort;
                    serialPort.BaudRate = ComSpeed;
                    serialPort.Parity = Parity;
                    serialPort.DataBits = DataBits;
                    serialPort.Handshake = Handshake;
                    serialPort.StopBits = StopBits;
                    serialPort.DtrEnable = DtrEnable;
                    serialPort.ReadTimeout = ReadTimeout;
                    serialPort.WriteTimeout = WriteTimeout;
                    serialPort.ReadBufferSize = BufferInput;
                    serialPort.WriteBufferSize = BufferOutput;
                    serialPort.Open();

                    CallComStatus(Protocols.ComStatus.Connect);
                }
                catch (Exception ex)
                {
                    // Open failures are reported as Error status and not thrown to the caller.
                    CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
                    CallComStatus(Protocols.ComStatus.Error);
                }
            }
            finally
            {
                if (lockWasTaken) System.Threading.Monitor.Exit(temp);
            }
        }

        /// <summary>
        /// Начать прослушивание другого com порта
        /// </summary>
        /// <param name="port"></param>
        /// <param name="speed"></param>
        public void Start(string port, int speed)
        {
            bool lockWasTaken = false;
            var temp = BuffClearLocker;

            try
            {
                System.Threading.Monitor.Enter(temp, ref lockWasTaken);
                // The new port and speed are stored in the properties, so later reopens by
                // WatchTimer use them.
                if (!ComSpeed.Equals(speed))
                {
                    ComSpeed = speed;
                }

                if (!ComPort.Equals(port))
                {
                    ComPort = port;
                }

                // From here on this mirrors Start(); see the comments there.
                if (serialPort.IsOpen)
                {
                    WatchTimer.Enabled = false;
                    try
                    {
                        serialPort.Close();
                        CallComStatus(Protocols.ComStatus.Disconnect);
                    }
                    catch (Exception ex)
                    {
                        CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
                        CallComStatus(Protocols.ComStatus.Error);
                    }
                }

                GetPacketStore().Clear();

                ComListening = true;
                WatchTimer.Enabled = true;
                HeartbeatTimer.Interval = HeartbeatInterval * 1000;
                HeartbeatTimer.Enabled = true;
                ByteBuffClear();
                try
                {
                    serialPort.PortName = ComPort;
                    serialPort.BaudRate = ComSpeed;
                    serialPort.Parity = Parity;
                    serialPort.DataBits = DataBits;
                    serialPort.Handshake = Handshake;
                    serialPort.StopBits = StopBits;
                    serialPort.DtrEnable = DtrEnable;
                    serialPort.ReadTimeout = ReadTimeout;
                    serialPort.WriteTimeout = WriteTimeout;
                    serialPort.ReadBufferSize = BufferInput;
                    serialPort.WriteBufferSize = BufferOutput;
                    serialPort.Open();

                    CallComStatus(Protocols.ComStatus.Connect);
                }
                catch (Exception ex)
                {
                    CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
                    CallComStatus(Protocols.ComStatus.Error);
                }
            }
            finally
            {
                if (lockWasTaken) System.Threading.Monitor.Exit(temp);
            }
        }

        /// <summary>
        /// Остановить прослушивание выбранного com порта
        /// </summary>
        public void Stop()
        {
            bool lockWasTaken = false;
            var temp = BuffClearLocker;

            try
            {
                System.Threading.Monitor.Enter(temp, ref lockWasTaken);
                // Cleared first so that later WatchTimer ticks do not reopen the port.
                ComListening = false;
                WatchTimer.Enabled = false;
                HeartbeatTimer.Enabled = false;
                ByteBuffClear();
                try
                {
                    // Close is called even if the port was never opened, and Disconnect is
                    // reported either way.
                    serialPort.Close();
                    CallComStatus(Protocols.ComStatus.Disconnect);
                }
                catch (Exception ex)
                {

                    CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
                    CallComStatus(Protocols.ComStatus.Error);
                }

                GetPacketStore().Clear();
                ReceivePacket = 0;
            }
            finally
            {
                if (lockWasTaken) System.Threading.Monitor.Exit(temp);
            }
        }
            /// <summary>
            /// Инкапсуляция отправки посылок
            /// </summary>
            /// <param name="data"></param>
        protected internal virtual void SendHeartbeat(byte[] data)
        {
            // Derived classes can override this to send their own test packet; the timer always
            // passes a single zero byte.
            Send(data);
        }
    }
}
