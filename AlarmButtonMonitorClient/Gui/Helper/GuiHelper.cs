/*
 * Maps two known interface keys to display text. Any other key, null included, is returned
 * unchanged, so a key with no entry shows as itself.
 */
namespace AlarmButtonMonitorClient.Gui.Helper
{
    public static class GuiHelper
    {
        /// <summary>
        /// Общие тексты интерфейса по ключу
        /// </summary>
        public static string GetGeneral(string key)
        {
            switch (key)
            {
                case "report_msg_device_fail": return "Устройство не прислало отчёт";
                case "report_msg_device_success": return "Отчёт получен";
                default: return key;
            }
        }
    }
}
