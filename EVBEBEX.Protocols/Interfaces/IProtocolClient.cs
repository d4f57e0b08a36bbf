using System;
using EVBEBEX.Protocols.Arguments;

namespace EVBEBEX.Protocols.Interfaces
{
    /// <summary>
    /// Sending side of a protocol. Data leaves only as an ItemMainPacket through Send, and
    /// SendingPacket counts the packets sent. When AlwaysConnected is true, connection results from
    /// ClientStatus are not meant to be handled. DataType and SettingType are read-only through
    /// this interface.
    /// </summary>
    public interface IProtocolClient
    {
        /// <summary>
        /// Результат попытки подключения
        /// </summary>
        event ClientStatusHandler ClientStatus;
        /// <summary>
        /// Статус отправки данных
        /// </summary>
        event SendStatusHadler SendStatus;
        /// <summary>
        /// Сообщения произошедших ошибок в клиентской части
        /// </summary>
        event EventHandler<DataErrorArgs> ErrorMessage;
        /// <summary>
        /// Поток данных RAW
        /// </summary>
        event EventHandler<DataStreamArgs> DataStream;

        /// <summary>
        /// Тип сервера
        /// </summary>
        ProtocolType DataType { get; }
        /// <summary>
        /// Способ подключения
        /// </summary>
        ConnectionType SettingType { get; }
        /// <summary>
        /// Всегда подключен (если true не обрабатывать ClientStatus(Connection)
        /// </summary>
        bool AlwaysConnected { get; set; }
        /// <summary>
        /// Количество отправленных пакетов
        /// </summary>
        int SendingPacket { get; }
        /// <summary>
        /// Интервал проверки связи, если 0 - то нет проверки
        /// </summary>
        int HeartbeatInterval { get; set; }
        /// <summary>
        /// Тэг
        /// </summary>
        int Tag { get; set; }


        /// <summary>
        /// Отправка данных на сервер
        /// </summary>
        void Send(ItemMainPacket data);        
    }
}
