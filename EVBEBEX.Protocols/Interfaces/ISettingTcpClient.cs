namespace EVBEBEX.Protocols.Interfaces
{
    /// <summary>
    /// TCP client transport. Being started and being connected are reported by two separate flags,
    /// IsClientStart and IsClientConnected.
    /// </summary>
    public interface ISettingTcpClient
    {
        /// <summary>
        /// Адрес сервера
        /// </summary>
        string ServerHost { get; set; }
        /// <summary>
        /// Порт сервера
        /// </summary>
        int ServerPort { get; set; }

        /// <summary>
        /// Статус работы
        /// </summary>
        bool IsClientStart { get; }
        /// <summary>
        /// Статус подключения
        /// </summary>
        bool IsClientConnected { get; }

        void Connect();
        void Connect(string host, int port);
        void Send(byte[] data);
        void Disconnect();
    }
}
