/*
 * Holds everything a backup carries: the button list, their scheduled point times and the
 * application settings.
 */
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Buttons.Database;
using AlarmButtonMonitor.Setting;
using System.Collections.Generic;

namespace AlarmButtonMonitor.Backup
{
    public class BackupContainer
    {
        public List<ItemButton> Buttons { get; set; }
        public List<PointTime> PointTimes { get; set; }
        public AppConfig Setting { get; set; }

        /// <summary>
        /// Each section starts empty rather than null, so a new container can be filled or saved
        /// straight away.
        /// </summary>
        public BackupContainer()
        {
            this.Setting = new AppConfig();
            this.PointTimes = new List<PointTime>();
            this.Buttons = new List<ItemButton>();
        }
    }
}
