/*
 * Singleton that links a network client to a local SQLite store. Alarm and report messages from
 * the client become history items, are saved, may play a sound, and are raised again as this
 * class's own events. The constructor opens the database, hooks the client events and applies the
 * saved host and key. A background task then starts the client and purges old alarms. History
 * queries return only the last 24 hours.
 */
using AlarmButtonMonitorClient.ClientApi;
using AlarmButtonMonitorClient.Model;
using AlarmButtonMonitorClient.Properties;
using CYSANIX.Settings;
using CYSANIX.SqliteWrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Threading.Tasks;

namespace AlarmButtonMonitorClient
{
    public class MainMonitorClient
    {
        public delegate void ReceiveAlarmHandler(object sender,AlarmHistoryItem e); 
        public event EventHandler<ClientStatusArgs> ConnectionStatus;
        public event ReceiveAlarmHandler ReceiveAlarm;
        public delegate void ReceiveReportHandler(object sender,ReportHistoryItem e);
        public event ReceiveReportHandler ReceiveReport;

        private static MainMonitorClient _Instance;

        public SettingManager setting { get; private set; } = SettingManager.Instance ;

        private DatabaseAlarm _Database { get; set; } 
        private Client _Client { get; set; }
        private SoundPlayer soundMaster { get; set; }
        public static MainMonitorClient Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new MainMonitorClient();
                }
                return _Instance;
            }
        }
        private MainMonitorClient()
        {
            _Database = new DatabaseAlarm(SettingManager.PathData, Resources.DatabaseName,
                SynchronousType.Normal,
                JournalMode.WAL, true);

            // Handlers are attached before the delayed Start in the background task, so the
            // client's first messages already reach them.
            _Client = new Client();
            _Client.ConnectionStatus += _Client_ConnectionStatus;
            _Client.ReceiveReport += _Client_ReceiveReport;
            _Client.ReceiveAlarm += _Client_ReceiveAlarm;
            setupClient();
            soundMaster = new SoundPlayer(Resources.bri1fb);

            // Waits 2 seconds, starts the client, then deletes alarms older than 24 hours: one
            // from 25 hours ago is removed, one from 23 hours ago stays. Reports are not purged
            // here.
            Task.Factory.StartNew(() =>  // check 24h 
            {
                System.Threading.Tasks.Task.Delay(2000).Wait();
                _Client.Start();
                var arr = _Database.GetTableAlarm().ToArray();
                for (int i = 0; i < arr.Length; i++)
                {
                    var item = arr[i];
                    var checkTime = DateTime.Now - item.TimeAlarm;
                    if (checkTime.TotalHours > 24) // remove after 24h
                    {
                        _Database.DeleteAlarm(item.Index);
                    }
                }
            });
        }
        private void setupClient()
        {
            _Client.SetSetting(setting.ServerHost,setting.Key);
        }
        /// <summary>
        /// Stores the values on the shared SettingManager, then pushes them to the client through
        /// setupClient.
        /// </summary>
        public void SaveSetting(string server,string key)
        {
            setting.ServerHost = server;
            setting.Key = key;
            setupClient();
        }
        public List<AlarmHistoryItem> GetHistoryAlarm()
        {
            // Keeps items at most 24 hours old, the same bound the startup purge uses, so older
            // rows still in the database are hidden.
            return _Database.GetTableAlarm().Where((e) => (DateTime.Now - e.TimeAlarm).TotalHours <= 24).ToList();
        }
        public List<ReportHistoryItem> GetHistoryReport()
        {
            return _Database.GetTableReport().Where((e) => (DateTime.Now - e.TimeReport).TotalHours <= 24).ToList();
        }
        public void PlaySound()
        {
            Task.Factory.StartNew(PlaySoundAsync);
        }
        private void _Client_ConnectionStatus(object sender, ClientStatusArgs e)
        {
            ConnectionStatus?.Invoke(this, e);
        }
        private void _Client_ReceiveReport(object sender, DataReportArgs e)
        {
            ReportHistoryItem item = ReportHistoryItem.Build(e);
            if (item == null) return;
            // A non-positive insert result means nothing was stored, so the item is neither
            // sounded nor raised; subscribers only see persisted reports.
            if (_Database.InsertReport(item) <= 0) return;
            // Only failed reports play the sound, while every stored alarm does.
            if (item.IsFail)
                PlaySound();
            ReceiveReport?.Invoke(this,item);
        }
        private void _Client_ReceiveAlarm(object sender, DataAlarmArgs e)
        {
            AlarmHistoryItem item = AlarmHistoryItem.Build(e);
            if (item == null) return;
            if (_Database.InsertAlarm(item) <= 0) return;
            PlaySound();
            ReceiveAlarm?.Invoke(this,item);
        }

        /// <summary>
        /// The lock makes the tasks started by PlaySound load and play one at a time, and any
        /// exception from Load or Play ends the call here.
        /// </summary>
        private void PlaySoundAsync()
        {
            try
            {
                lock(soundMaster)
                {
                    if (!soundMaster.IsLoadCompleted)
                    {
                        soundMaster.Load();
                    }
                    soundMaster.Play();
                } 
            }
            catch(Exception)
            {

            }
        }
    }
}
