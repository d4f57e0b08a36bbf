/*
 * Event argument classes: one carries an error text with a stack trace string, the other a byte
 * array with a DataStreamType value.
 */
using System;

namespace EVBEBEX.Protocols.Arguments
{
    /// <summary>
    /// Сообщение об ошибке
    /// </summary>
    public class DataErrorArgs : EventArgs
    {
        public string StackTrace { get; }

        public string Message { get; }

        /// <summary>
        /// The one-argument form stores an empty string as the stack trace, not null.
        /// </summary>
        public DataErrorArgs(string message) : this(string.Empty, message)
        {
        }

        public DataErrorArgs(string stack_trace, string message)
        {
            StackTrace = stack_trace;
            Message = message;
        }
    }

    /// <summary>
    /// Принятые или отправленные байты
    /// </summary>
    public class DataStreamArgs : EventArgs
    {
        public byte[] Data { get; }

        public DataStreamType Type { get; }

        public DataStreamArgs(byte[] data, DataStreamType type)
        {
            Data = data;
            Type = type;
        }
    }
}
