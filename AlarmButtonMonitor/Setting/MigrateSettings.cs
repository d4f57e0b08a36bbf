/*
 * Moves settings from a legacy XML file into the newer AppConfig form. TryCheckToMigrate
 * deserializes the file into a Values object, Migrate copies its fields into a fresh AppConfig,
 * and Delete removes the file. The three methods share only the file path built in the constructor
 * and never call one another, so the caller sets their order.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using AppNetConfiguration;

namespace AlarmButtonMonitor.Setting
{
    public class MigrateSettings
    {
        /// <summary>
        /// Full path of the legacy XML file, fixed in the constructor and read by every method.
        /// </summary>
        private readonly string _iniFile;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryCheckToMigrate(out Values config)
        {
            config = null;
            // A missing file means there is nothing to migrate, so config stays null and false is
            // returned.
            if (!File.Exists(_iniFile))
            {
                return false;
            }
            try
            {
                XmlSerializer x = new XmlSerializer(typeof(Values));
                TextReader m = new StreamReader(_iniFile);
                try
                {
                    // Any read or parse failure falls through to the outer catch, which returns
                    // false.
                    config = x.Deserialize(m) as Values;
                    m.Close();
                }
                finally
                {
                    if (m != null)
                    {
                        m.Dispose();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete()
        {
            if (!File.Exists(_iniFile))
            {
                return;
            }
            File.Delete(_iniFile);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppConfig Migrate(Values old)
        {
            try
            {
                AppConfig appConfig = new AppConfig();
                appConfig.CompanyUid = old.CompanyUid;
                // Explicit conversion into the SecureString type the new config expects; the other
                // fields copy across as they are.
                appConfig.SoftwareKey = (SecureString)old.SoftwareKey;
                appConfig.DeviceLimit = old.DeviceLimit;
                appConfig.ModemEnable = old.ModemEnable;
                appConfig.ComPort = old.ComPort;
                appConfig.ComSpeed = old.ComSpeed;
                appConfig.Modem2Enable = old.Modem2Enable;
                appConfig.ComPort2 = old.ComPort2;
                appConfig.ComSpeed2 = old.ComSpeed2;
                appConfig.LongPoll = old.LongPoll;
                appConfig.SendSurgard = old.SendSurgard;
                appConfig.SendRecoveryEvent = old.SendRecoveryEvent;
                appConfig.ServerHost = old.ServerHost;
                appConfig.ServerPort = old.ServerPort;
                appConfig.SurgardCodePoint = old.SurgardCodePoint;
                appConfig.SurgardCodeAlarm = old.SurgardCodeAlarm;
                appConfig.SurgardCodeRecovery = old.SurgardCodeRecovery;
                appConfig.SoundAlarm = old.SoundAlarm;
                appConfig.AlarmPush = old.AlarmPush;
                appConfig.FilterActive = old.FilterActive;
                appConfig.FilterNotActive = old.FilterNotActive;
                return appConfig;
            }
            catch
            {
                // Any exception, including a null old argument, gives null rather than a partly
                // filled config.
                return default(AppConfig);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MigrateSettings()
        {
            // The file name is fixed, and only the data folder from PathHelper varies.
            _iniFile = Path.Combine(Utils.PathHelper.PathData, "AbmSettings.xml");
        }
    }
}
