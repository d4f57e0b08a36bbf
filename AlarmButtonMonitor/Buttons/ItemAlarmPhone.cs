namespace AlarmButtonMonitor.Buttons
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class ItemAlarmPhone
    {
    }
}
