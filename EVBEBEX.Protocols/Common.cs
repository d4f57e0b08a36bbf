using System;
using EVBEBEX.Protocols.Arguments;

namespace EVBEBEX.Protocols
{
    #region Common
    /// <summary>
    /// Тип соединения
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// None is the zero value, so it is what an uninitialised ConnectionType field holds.
        /// </summary>
        None,
        TcpServer,
        TcpClient,
        COM
    }

    /// <summary>
    /// Тип Поступления данных из класса
    /// </summary>
    public enum DataStreamType
    {
        Read,
        Write
    }

    /// <summary>
    /// Тип известного клиентского\серверного протокола
    /// </summary>
    public enum ProtocolType
    {
        /// <summary>
        /// None is the zero value and the default of an unset ProtocolType.
        /// </summary>
        None,
        Surgard,
        Ademco685,
        CerberIP,
        OkoUkr,
        Almaz711,
        Kondor,
        DCSp6
    }

    /// <summary>
    /// Статус выполнения задачи с COM-портом
    /// </summary>
    public enum ComStatus
    {
        Connect,
        Error,
        Disconnect,
        NotAnswer,
        Timeout
    }

    /// <summary>
    /// Статус выполнения клиентской задачи
    /// </summary>
    public enum ClientStatus
    {
        Connection,
        Connect,
        Disconnect,
        ConnectError
    }

    /// <summary>
    /// Статус выполнения серверной задачи
    /// </summary>
    public enum ServerStatus
    {
        Listen,
        Error,
        Stop
    }

    /// <summary>
    /// Вид записи CerberIP (короткая запись - проверка связи)
    /// </summary>
    public enum MessageKind
    {
        /// <summary>
        /// None is the zero value, the default of an unset MessageKind.
        /// </summary>
        None,
        Short,
        /// <summary>
        /// Heartbeat has the same underlying value as Short. A switch cannot list both as cases,
        /// and ToString may return either name.
        /// </summary>
        Heartbeat = Short,
        Main,
        Answer
    }

    /// <summary>
    /// Статус выполнения серверной команды
    /// </summary>
    public enum AnswerType
    {
        /// <summary>
        /// None is the zero value, the default of an unset AnswerType.
        /// </summary>
        None,
        CommandArm,
        CommandDisarm,
        CommandOutOn,
        CommandOutOff
    }
    #endregion

    #region Events
    /// <summary>
    /// Ошибки с COM-портом
    /// </summary>
    public delegate void ComStatusHandler(object sender, ComStatus e);

    /// <summary>
    /// Подключение TCPClient по результату
    /// </summary>
    public delegate void ClientStatusHandler(object sender, ClientStatus e);

    /// <summary>
    /// Статус команды управления объекта (обратный ответ)
    /// </summary>
    public delegate void CommandStatusHadler(object sender, ItemAnswerPacket e);

    /// <summary>
    /// Успешно отправлено
    /// </summary>
    public delegate void SendStatusHadler(object sender, ItemMainPacket e);

    /// <summary>
    /// Принят пакет обработанный 
    /// </summary>
    public delegate void ReceiveEventHadler(object sender, ItemMainPacket e);

    /// <summary>
    /// Клиент подключился\отключился
    /// </summary>
    public delegate void ConnectionStatusHandler(object sender, IntPtr socket_id);

    /// <summary>
    /// Статус выполнения сервера
    /// </summary>
    public delegate void ServerStatusHandler(object sender, ServerStatus e);
    #endregion
}
