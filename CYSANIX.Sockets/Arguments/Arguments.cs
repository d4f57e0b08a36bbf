/*
 * Event payloads for the socket classes. They carry received bytes (on the server side, with the
 * sending client's IntPtr id), a client's id and remote address on connection, and an error kind
 * with its message. ErrorArgs is generic over the error enum, and the server and client subclasses
 * fix it to ServerErrorType and ClientErrorType.
 */
using System;
using System.Text;

namespace CYSANIX.Sockets.Arguments
{
    /// <summary>
    /// Принятые данные, как они пришли из сокета
    /// </summary>
    public class ReceiveClientArgs : EventArgs
    {
        /// <summary>
        /// Holds the array passed in, so later changes to that array show through.
        /// </summary>
        public byte[] MessageBytes { get; }

        /// <summary>
        /// The bytes are decoded again on every access. A chunk that ends inside a multi-byte UTF-8
        /// character decodes that partial character as U+FFFD.
        /// </summary>
        public string MessageString => Encoding.UTF8.GetString(MessageBytes);

        public ReceiveClientArgs(byte[] data)
        {
            MessageBytes = data;
        }
    }

    public class ReceiveServerArgs : ReceiveClientArgs
    {
        public IntPtr ClientID { get; }

        public ReceiveServerArgs(IntPtr client_id, byte[] data) : base(data)
        {
            ClientID = client_id;
        }
    }

    public class ClientConnectionArgs : EventArgs
    {
        public IntPtr ClientID { get; }
        public string ClientIP { get; }
        public int ClientPort { get; }

        public ClientConnectionArgs(IntPtr client_id, string ip, int port)
        {
            ClientID = client_id;
            ClientIP = ip;
            ClientPort = port;
        }
    }

    public class ErrorArgs<T> : EventArgs
    {
        public T Type { get; }
        public string Message { get; }

        public ErrorArgs(T type, string message)
        {
            Type = type;
            Message = message;
        }
    }

    public class ErrorServerArgs : ErrorArgs<ServerErrorType>
    {
        public ErrorServerArgs(ServerErrorType type, string message) : base(type, message) { }
    }

    public class ErrorClientArgs : ErrorArgs<ClientErrorType>
    {
        public ErrorClientArgs(ClientErrorType type, string message) : base(type, message) { }
    }
}
