namespace AlarmButtonMonitorClient.ClientApi
{
    /// <summary>
    /// Состояние подключения к API монитора
    /// </summary>
    public enum ClientStatus
    {
        /// <summary>
        /// Connection is value 0, so it is the default status.
        /// </summary>
        Connection,
        Connected,
        Disconnect,
        Auth,
        ErrorConnected,
        ErrorAuth
    }
}
