using System;

namespace CYSANIX.GSM
{
    /// <summary>
    /// Аргумент для вызова события
    /// </summary>
    public class StatusArg
    {
        /// <summary>
        /// Статус порта
        /// </summary>
        public ConnectionStatus Status;
        /// <summary>
        /// Сообщение
        /// </summary>
        public string Message = String.Empty;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="status">Статус COM порта</param>
        /// <param name="msg">Сообщение</param>
        public StatusArg(ConnectionStatus status, String msg)
        {
            this.Status = status;
            // A null msg replaces the String.Empty default, so Message can be null.
            this.Message = msg;
        }
    }
}
