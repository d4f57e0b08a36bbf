using System;

namespace EVBEBEX.Protocols.Interfaces
{
    /// <summary>
    /// TCP server transport that holds several client sessions at once. ClientsCount counts them
    /// and SessionsManager keeps them. Send and Kick each act on a single session, chosen by its
    /// socket_id handle.
    /// </summary>
    public interface ISettingTcpServer
    {
        /// <summary>
        /// Клиент подключился
        /// </summary>
        event ConnectionStatusHandler ClientConnected;
        /// <summary>
        /// Клиент отлючился
        /// </summary>
        event ConnectionStatusHandler ClientDisconnected;

        /// <summary>
        /// Порт сервера
        /// </summary>
        int ServerPort { get; set; }

        /// <summary>
        /// Статус сервера
        /// </summary>
        bool IsServerStart { get; }
        /// <summary>
        /// Количество подключенных клиентов
        /// </summary>
        int ClientsCount { get; }
        /// <summary>
        /// Управление сессиями
        /// </summary>
        SessionManager SessionsManager { get; }

        /// <summary>
        /// Запуск сервера на порту
        /// </summary>
        void Start();
        /// <summary>
        /// Запуск сервера
        /// </summary>
        void Start(int port);
        /// <summary>
        /// Остановка сервера
        /// </summary>
        void Stop();
        
        /// <summary>
        /// Отправить данные конкретной сессии
        /// </summary>
        void Send(IntPtr socket_id, byte[] data);

        /// <summary>
        /// Отключить клиента
        /// </summary>
        void Kick(IntPtr socket_id);        
    }
}
