using System.IO;

namespace AlarmButtonMonitorClient.Properties
{
    /// <summary>
    /// Ресурсы клиента: имя базы истории и звук тревоги (звук bri1fb не сохранился: тихий WAV на его месте)
    /// </summary>
    internal static class Resources
    {
        internal static string DatabaseName => "AlarmHistory.db";

        internal static Stream bri1fb => typeof(Resources).Assembly.GetManifestResourceStream("AlarmButtonMonitorClient.Properties.bri1fb.wav");
    }
}
