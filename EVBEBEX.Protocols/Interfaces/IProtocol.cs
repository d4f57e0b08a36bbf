using System;
using EVBEBEX.Protocols.Arguments;

namespace EVBEBEX.Protocols.Interfaces
{
    /// <summary>
    /// Receiving side of a protocol. Decoded packets come through ReceiveData and
    /// ReceiveDataDouble, raw bytes through DataStream, and failures through ErrorMessage.
    /// CommandsArm and CommandsOuts say whether arm/disarm commands (ICommandArm) and output
    /// commands (ICommandOut) can be sent. The filter and number-format options and Tag are
    /// settable, while DataType, SettingType and ReceivePacket are read-only.
    /// </summary>
    public interface IProtocol
    {
        /// <summary>
        /// Прием данных на сервере
        /// </summary>
        event ReceiveEventHadler ReceiveData;
        /// <summary>
        /// Дубль для прянимания данных
        /// </summary>
        event ReceiveEventHadler ReceiveDataDouble;
        /// <summary>
        /// Статус событий на сервере
        /// </summary>
        event CommandStatusHadler StatusData;
        /// <summary>
        /// Статус сервера
        /// </summary>
        event ServerStatusHandler ServerStatus;
        /// <summary>
        /// Сообщения произошедших ошибок на сервере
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
        /// Количество принятых пакетов
        /// </summary>
        int ReceivePacket { get; }
        /// <summary>
        /// Способность отправлять команды на ВЗЯТИЕ/СНЯТИЕ
        /// </summary>
        bool CommandsArm { get; }
        /// <summary>
        /// Способность отправлять команды на управление выходом
        /// </summary>
        bool CommandsOuts { get; }
        /// <summary>
        /// Период для фильтрации одинаковых событий.
        /// </summary>
        int FilterTimeout { get; set; }
        /// <summary>
        /// Убрать регистрацию на объекте в событии, оставить только номер объекта
        /// </summary>
        bool FilterOnlyMain { get; set; }
        /// <summary>
        /// Если номер объекта пришел в HEX, то будет переведен в DEC
        /// </summary>
        bool NumberIsHEX { get; set; }
        /// <summary>
        /// Интервал проверки связи, если 0 - то нет проверки
        /// </summary>
        int HeartbeatInterval { get; set; }
        /// <summary>
        /// Тэг
        /// </summary>
        int Tag { get; set; }
    }
}
