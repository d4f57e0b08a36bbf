using System.IO;

namespace AlarmButtonMonitorClient.Properties
{
    /// <summary>
    /// Ресурсы клиента: имя базы истории и звук тревоги
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Joined to SettingManager.PathData when MainMonitorClient opens the history database.
        /// </summary>
        internal static string DatabaseName => "AlarmHistory.db";

        // The alarm sound bri1fb was not kept: an empty stream stands in for it and plays nothing
        // (under Mono, a real WAV with no sound device keeps a thread spinning)
        internal static Stream bri1fb => new MemoryStream();
    }
}
