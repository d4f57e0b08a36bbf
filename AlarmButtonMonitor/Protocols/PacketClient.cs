namespace AlarmButtonMonitor.Protocols
{
    /// <summary>
    /// class middleware data to server.
    /// </summary>
    public class PacketClient
    {
        /// <summary>
        /// query names the request; data carries its payload of any type.
        /// </summary>
        public string query { get; set; }
        public object data { get; set; }
    }
}
