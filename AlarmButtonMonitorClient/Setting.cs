/*
 * Keeps one lazily created settings object that reads and writes the server host and key through
 * the IniSettingManager base, using a folder under the user's application data. The static
 * constructor sets PathData first, and the private constructor then passes it to the base with the
 * name "Setting" before making sure the folder exists.
 */
using System;
using System.IO;
using CYSANIX.Settings;

namespace AlarmButtonMonitorClient
{
    public class SettingManager : IniSettingManager
    {
        private static SettingManager instance;

        /// <summary>
        /// Папка данных клиента: файл настроек и база истории
        /// </summary>
        public static string PathData;

        /// <summary>
        /// The base receives PathData before CheckPath runs, so the folder is created only after
        /// base construction.
        /// </summary>
        private SettingManager() : base(PathData, "Setting")
        {
            CheckPath();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CheckPath()
        {
            if (!Directory.Exists(PathData))
            {
                Directory.CreateDirectory(PathData);
            }
        }

        public string ServerHost
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return GetString("ServerHost"); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetString("ServerHost", value); }
        }


        public string Key
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return GetString("Key", string.Empty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetString("Key", value); }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static SettingManager()
        {
            // A trailing separator is appended, giving for example
            // "...\AppData\Roaming\AlarmButtonMonitorClient\".
            PathData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AlarmButtonMonitorClient") + System.IO.Path.DirectorySeparatorChar;
            instance = null;
        }

        public static SettingManager Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The instance is built on first access, so PathData can still be reassigned
                // before then.
                if (instance == null)
                    instance = new SettingManager();

                return instance;
            }
        }
    }
}
