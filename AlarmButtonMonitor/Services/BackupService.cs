/*
 * Periodically snapshots the buttons, point times and app settings into a dated XML .backup file,
 * and prunes the backup folder. Each loop pass runs ExecuteAsync, which first prunes old files and
 * then calls ExecuteBackup, but only when the stored BackupTimeStamp is at least one day old by
 * DifferenceDays. ExecuteBackup writes the file through SetBackup. Only if that write succeeds
 * does it log a backup event and save the new timestamp, so a failed write is retried on a later
 * pass. GetBackup reads such a file back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using AlarmButtonMonitor.Backup;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Buttons.Database;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Setting;
using TinyFactory.Background;

namespace AlarmButtonMonitor.Services
{
    public class BackupService : LoopService
    {
        private readonly AppConfig settings;
        private readonly ButtonsManager buttons;
        private readonly EventsManager events;

        protected override TimeSpan LoopDelay { get; set; }

        public BackupService(ButtonsManager buttons, EventsManager events)
        {
            this.buttons = buttons;
            this.events = events;
            settings = AppConfig.Instance();
            LoopDelay = TimeSpan.FromMinutes(10);
        }

        protected override async Task<bool> ExecuteAsync(CancellationToken stoppingToken)
        {
            await TakeFirstDelay(30 * 1000);

            // Pruning runs before the age check, so the folder is cleaned on every pass even when
            // no backup is due.
            DeleteOldBackup();

            if (settings.BackupTimeStamp.DifferenceDays() >= 1)
                ExecuteBackup();

            return true;
        }

        public void ExecuteBackup()
        {
            // The event and the timestamp update follow a successful write only. On failure
            // BackupTimeStamp keeps its old value, so the one-day check is true again on the next
            // pass.
            if (!SetBackup(buttons.Buttons, buttons.PointTimes, settings))
                return;
            events.Add(ItemEvent.Backup());

            settings.BackupTimeStamp = DateTime.Now; //Отмечаем время
            settings.WriteAwait();
        }

        /// <summary>
        /// Удаляет файлы старше 10 дней
        /// </summary>
        private void DeleteOldBackup()
        {
            // Each file has its own try, so a file that cannot be read or deleted is skipped
            // without stopping the rest.
            foreach (var file in new DirectoryInfo(Utils.PathHelper.PathBackup).GetFiles())
            {
                try
                {
                    // A file whose extension is not exactly lowercase backup is deleted whatever
                    // its age.
                    if (Path.GetExtension(file.FullName).Trim('.').Equals("backup"))
                    {
                        if (File.GetCreationTime(file.FullName).DifferenceDays() > 10)
                            File.Delete(file.FullName);
                    }
                    else File.Delete(file.FullName);
                }
                catch { }
            }
        }

        public bool SetBackup(List<ItemButton> buttons, List<PointTime> points, AppConfig settings)
        {
            // Day, month and year are not zero-padded, and StreamWriter overwrites an existing
            // file, so repeated backups on one day replace the same file.
            var time = $"{DateTime.Now.Day}_{DateTime.Now.Month}_{DateTime.Now.Year}";

            var inf = new BackupContainer()
            {
                Buttons = buttons,
                PointTimes = points,
                Setting = settings
            };

            try
            {
                var writer = new XmlSerializer(typeof(BackupContainer));
                using (var file = new StreamWriter(Utils.PathHelper.PathBackup + $@"/{time}" + ".backup"))
                {
                    writer.Serialize(file, inf);
                }
                return true;
            }
            catch
            {
                // Any serialization or I/O error is reported as false rather than thrown.
                return false;
            }
        }

        public BackupContainer GetBackup(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    var reader = new XmlSerializer(typeof(BackupContainer));
                    using (var file_s = new StreamReader(file))
                    {
                        return reader.Deserialize(file_s) as BackupContainer;
                    }
                }
            }
            catch
            {

            }

            // Null covers a missing file, unreadable XML and a root object that is not a
            // BackupContainer.
            return null;
        }
    }
}
