/*
 * Holds two constant code strings, an alarm default and a recovery default.
 */
namespace AlarmButtonMonitor.Maps
{
    public static class Description
    {
        public const string SURGARD_ALARM_DEFAULT = "1120";
        public const string SURGARD_RECOVERY_DEFAULT = "3120";
    }
}
