/*
 * Holds the monitor's settings as one shared AppConfig object. These cover the registration
 * server, company credentials, limits, two modem ports, SurGard event codes, the receiving server
 * and alarm display options. Instance() creates the object under a lock and runs the inherited
 * Initialize, and OnCreateDefaultProvider names a JSON provider for config.json under
 * PathHelper.PathData. Other methods turn the Windows per-user autostart entry on or off in the
 * registry. They also derive an API key from CompanyUid and SoftwareKey, returning empty when
 * either is unset.
 */
using System;
using System.Reflection;
using AlarmButtonMonitor.Utils;
using AppNetConfiguration;
using AppNetConfiguration.Providers;
using CYSANIX.DataAssistant.Converting;
using Microsoft.Win32;

namespace AlarmButtonMonitor.Setting
{
    // Класс конфигурации ПО
    public class AppConfig : AppNetConfig
    {
        /// <summary>
        /// Single shared instance, filled lazily by Instance(); it stays null until the first call.
        /// </summary>
        private static AppConfig instance;
        /// <summary>
        /// Lock object that serializes Instance(), so two threads cannot each construct and
        /// initialize their own AppConfig.
        /// </summary>
        private static readonly object padlock = new object();
        /// <summary>
        /// Opened, or created if absent, whenever an AppConfig is constructed. Windows starts the
        /// entries under this per-user Run key at logon, and AutoloadCheck and AutoloadSet read and
        /// change this key.
        /// </summary>
        private RegistryKey RegKeyAutostart = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
        
        private bool notanswerreg;
        public bool NotAnswerReg
        {
            get => notanswerreg;
            set => notanswerreg = value;
        }
        
        // Адрес сервера регистрации
        private string cloudserver = string.Empty;
        public string CloudServer
        {
            get => cloudserver;
            set => cloudserver = value;
        }
        
        // Порт сервера регистрации
        private int cloudserverport = 2020;
        public int CloudServerPort
        {
            get => cloudserverport;
            set => cloudserverport = value;
        }
        
        // Идентификатор компании
        private int companyuid = -1;
        /// <summary>
        /// -1 marks no company; GetKeyApi and IssetCompany treat any value of zero or below as
        /// unset.
        /// </summary>
        public int CompanyUid
        {
            get => companyuid;
            set => companyuid = value;
        }
        
        // Ключ производителя
        private SecureString softkey = (SecureString)string.Empty;
        /// <summary>
        /// Cast to string wherever it is tested or hashed; a null, empty or whitespace-only result
        /// counts as no key in GetKeyApi and IssetCompany.
        /// </summary>
        public SecureString SoftwareKey
        {
            get => softkey;
            set => softkey = value;
        }
        
        // Лимит устройств
        private int devicelimit = 3;
        public int DeviceLimit
        {
            get => devicelimit;
            set => devicelimit = value;
        }
        // Лимит телефонов
        private int phonelimit = 3;
        public int PhoneLimit
        {
            get => phonelimit;
            set => phonelimit = value;
        }
        
        // Разрешить запустить первый модем
        private bool modemenable;
        public bool ModemEnable
        {
            get => modemenable;
            set => modemenable = value;
        }
        
        // Порт первого модема
        private string comport;
        public string ComPort
        {
            get => comport;
            set => comport = value;
        }
        
        // Скорость порта первого модема
        private int comspeed = 9600;
        public int ComSpeed
        {
            get => comspeed;
            set => comspeed = value;
        }

        // Номер телефона "Тревоги"
        private string phoneAlarm = string.Empty;
        public string PhoneAlarm
        {
            get => phoneAlarm;
            set => phoneAlarm = value;
        }
        
        // Разрешить запустить второй модем
        private bool modem2enable;
        public bool Modem2Enable
        {
            get => modem2enable;
            set => modem2enable = value;
        }
        
        // Порт второго модема
        private string comport2;
        public string ComPort2
        {
            get => comport2;
            set => comport2 = value;
        }
        
        // Скорость порта второго модема
        private int comspeed2 = 9600;
        public int ComSpeed2
        {
            get => comspeed2;
            set => comspeed2 = value;
        }
        
        // Использовать прослушку порта (длинный опрос)
        private bool LongPollEnable;
        public bool LongPoll
        {
            get => LongPollEnable;
            set => LongPollEnable = value;
        }
        
        // Активация отправки SurGard по тревогам
        private bool sendsurgard;
        public bool SendSurgard
        {
            get => sendsurgard;
            set => sendsurgard = value;
        }
        
        // Активация отправки SurGard по восстановлению
        private bool sendrestore;
        public bool SendRecoveryEvent
        {
            get => sendrestore;
            set => sendrestore = value;
        }
        
        // Активация отправки SurGard по состоянию модема
        private bool sendmodemstate = true;
        /// <summary>
        /// Defaults to true, unlike the other two SurGard send flags, which start false.
        /// </summary>
        public bool SendModemState
        {
            get => sendmodemstate;
            set => sendmodemstate = value;
        }
        
        // Адрес сервера приема
        private string serverhost;
        public string ServerHost
        {
            get => serverhost;
            set => serverhost = value;
        }
        
        // КОД SURGARD для отправки в модем
        private string surgardCodePoint;
        public string SurgardCodePoint
        {
            get => surgardCodePoint;
            set => surgardCodePoint = value;
        }
        
        // КОД SURGARD системы - "Неисправность"
        private string surgardCodeFail;
        public string SurgardCodePointFail
        {
            get => surgardCodeFail;
            set => surgardCodeFail = value;
        }
        
        // КОД SURGARD системы - "Тревога"
        private string surgardCodeAlarm;
        public string SurgardCodeAlarm
        {
            get => surgardCodeAlarm;
            set => surgardCodeAlarm = value;
        }
        
        // КОД SURGARD системы - "Восстановление"
        private string surgardCodeRecovery;
        public string SurgardCodeRecovery
        {
            get => surgardCodeRecovery;
            set => surgardCodeRecovery = value;
        }
        
        // КОД SURGARD системы - "Модем отключен"
        private string surgardCodeModemDisconnected;
        public string SurgardCodeModemDisconnected
        {
            get => surgardCodeModemDisconnected;
            set => surgardCodeModemDisconnected = value;
        }
        
        // КОД SURGARD системы - "Модем запущен"
        private string surgardCodeModemConnected;
        public string SurgardCodeModemConnected
        {
            get => surgardCodeModemConnected;
            set => surgardCodeModemConnected = value;
        }
        
        // Номер пользователя к бае SURGARD
        private string surgardNumberModem;
        public string SurgardNumberModem
        {
            get => surgardNumberModem;
            set => surgardNumberModem = value;
        }
        
        // Порт сервера приема
        private int serverport = 1060;
        public int ServerPort
        {
            get => serverport;
            set => serverport = value;
        }
        
        // Показывать поверх всех окон при тревоге
        private bool noTopWindow;
        /// <summary>
        /// The getter and setter read and write noTopWindow directly, so the stored value is
        /// returned as is, with no inversion.
        /// </summary>
        public bool TopWindow
        {
            get => noTopWindow;
            set => noTopWindow = value;
        }

        // Звуковое оповещение
        private bool soundalarm;
        public bool SoundAlarm
        {
            get => soundalarm;
            set => soundalarm = value;
        }
        
        // Отправить пуш-сообщение
        private bool alarmpush;
        public bool AlarmPush
        {
            get => alarmpush;
            set => alarmpush = value;
        }

        // Активация отфильтрованного списка событий - показывать
        private bool filterActive = true;
        /// <summary>
        /// Both filter flags start as true, so both the show and hide filtering modes are on until
        /// changed.
        /// </summary>
        public bool FilterActive
        {
            get => filterActive;
            set => filterActive = value;
        }
        
        // Активация отфильтрованного списка событий - скрывать
        private bool filterNotActive = true;
        public bool FilterNotActive
        {
            get => filterNotActive;
            set => filterNotActive = value;
        }
        
        // Время окончания работы конфигуратора для создание бэкапа конфигурации в полночь
        private DateTime lastwork = DateTime.MinValue;
        /// <summary>
        /// DateTime.MinValue is the starting value before any backup timestamp is stored.
        /// </summary>
        public DateTime BackupTimeStamp
        {
            get => lastwork;
            set => lastwork = value;
        }
     
        // Получение экземпляра класса
        public static AppConfig Instance()
        { 
            // Both the null check and the initialization check run inside the lock, so concurrent
            // callers see creation and Initialize as one step.
            lock (padlock)
            {
                if (instance == null)
                {
                    instance = new AppConfig();
                }

                // Checked separately from creation, so later calls retry Initialize while the
                // inherited initialized flag is still false, even though the instance already
                // exists.
                if (!instance.initialized)
                {
                    instance.Initialize(null);
                }
                
                return instance;
            }
        }

        protected override IConfigProvider OnCreateDefaultProvider()
        {
            // The settings file is config.json inside the folder given by PathHelper.PathData.
            return new JsonConfigProvider<AppConfig>().SetPath(PathHelper.PathData).SetFileName("config.json");
        }
        
        public bool AutoloadCheck()
        {
            // Only checks that a value named AlarmButtonMonitor exists; its stored path is not
            // compared to the running executable.
            return (RegKeyAutostart.GetValue("AlarmButtonMonitor") != null);
        }

        public void AutoloadSet(bool value)
        {
            if (value)
            {
                // The executing assembly's Location is stored as the command Windows runs at
                // logon; setting it again overwrites any existing value.
                string path = $@"{Assembly.GetExecutingAssembly().Location}";
                RegKeyAutostart.SetValue("AlarmButtonMonitor", path);
            }
            else
            {
                // Passing false makes DeleteValue do nothing instead of throwing when the value is
                // already missing, so disabling autostart twice raises no error.
                RegKeyAutostart.DeleteValue("AlarmButtonMonitor", false);
            }
        }

        public string GetKeyApi()
        {
            // Guard order is missing company first, then blank key; either case returns an empty
            // string instead of a hash.
            if (CompanyUid <= 0)
            {
                return string.Empty;
            }
            
            // The key is cast to string before the blank check, so an empty or whitespace-only key
            // is rejected the same as a missing one.
            if (string.IsNullOrWhiteSpace((string)SoftwareKey))
            {
                return string.Empty;
            }

            // The hash input is the company id in decimal followed directly by the key text. For
            // example, CompanyUid 42 and key abc give the string 42abc, which is passed to
            // HashMD5.StringHash.
            return HashMD5.StringHash($"{CompanyUid.ToString()}{(string)SoftwareKey}");
        }

        /// <summary>
        /// Runs the same two checks as GetKeyApi in the same order, so it returns true exactly when
        /// GetKeyApi would compute a hash rather than return empty.
        /// </summary>
        public bool IssetCompany()
        {
            if (CompanyUid <= 0)
            {
                return false;
            }
            
            if (string.IsNullOrWhiteSpace((string)SoftwareKey))
            {
                return false;
            }

            return true;
        }
    }
}
