namespace CYSANIX.Sockets
{
    /// <summary>
    /// Состояние слушателя сервера
    /// </summary>
    public enum ServerStatus
    {
        ServerStart,
        ServerStop
    }

    /// <summary>
    /// Ошибки сервера: не удалось начать прослушку, прослушка прервалась
    /// </summary>
    public enum ServerErrorType
    {
        FailListen,
        ServerNotListen
    }

    /// <summary>
    /// Ошибки клиента: не удалось подключиться, ошибка обмена
    /// </summary>
    public enum ClientErrorType
    {
        ErrorConnection,
        Exception
    }

    public delegate void ServerStatusHandler(object sender, ServerStatus e);

    /// <summary>
    /// Создание серверов и клиентов
    /// </summary>
    public static class SocketsFactory
    {
        public static Tcp.TcpServer TcpServer() => new Tcp.TcpServer();

        public static Tcp.TcpClient TcpClient() => new Tcp.TcpClient();
    }
}
