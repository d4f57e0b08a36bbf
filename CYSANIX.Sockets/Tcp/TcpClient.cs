/*
 * A TCP client whose connect, read and send results all arrive as events rather than return
 * values. Connect hands the work to the thread pool. Open connects, replaces any current socket,
 * raises Connected, then reads until the peer closes or a read fails, raising ReceiveMessage for
 * each chunk on a pool thread. The shared field socket marks the live connection. Close clears it
 * with a compare-and-swap, so whichever of Disconnect, a failed Send or the end of reading comes
 * first raises Disconnected once for that socket.
 */
using CYSANIX.Sockets.Arguments;
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CYSANIX.Sockets.Tcp
{
    /// <summary>
    /// TCP клиент: отдаёт прочитанные данные как есть
    /// </summary>
    public class TcpClient
    {
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler<ErrorClientArgs> ClientErrors;
        public event EventHandler<ReceiveClientArgs> ReceiveMessage;

        private Socket socket;

        public bool IsConnected => socket != null;

        /// <summary>
        /// Подключиться; итог приходит событием Connected или ClientErrors
        /// </summary>
        public void Connect(string host, int port)
        {
            // Returns at once; the connection outcome is reported from a thread-pool thread.
            Task.Run(() => Open(host, port));
        }

        private async Task Open(string host, int port)
        {
            Socket current = new Socket(SocketType.Stream, ProtocolType.Tcp);
            try
            {
                await Task.Factory.FromAsync(current.BeginConnect, current.EndConnect, host, port, null);
            }
            catch (Exception ex)
            {
                current.Close();
                ClientErrors?.Invoke(this, new ErrorClientArgs(ClientErrorType.ErrorConnection, ex.Message));
                return;
            }
            // Closes any previous connection first, raising Disconnected for it, before the new
            // socket becomes current.
            Disconnect();
            socket = current;
            Connected?.Invoke(this, EventArgs.Empty);
            Exception error = await Read(current, data => ReceiveMessage?.Invoke(this, new ReceiveClientArgs(data)));
            // An error is reported only while this socket is still current. Once Disconnect or a
            // failed Send has cleared it, the resulting read failure stays silent.
            if (error != null && socket == current)
                ClientErrors?.Invoke(this, new ErrorClientArgs(ClientErrorType.Exception, error.Message));
            // After reading stops, this raises Disconnected unless another path has already closed
            // the socket.
            Close(current);
        }

        public void Disconnect()
        {
            Close(socket);
        }

        private void Close(Socket current)
        {
            // CompareExchange nulls socket only if it still holds current, so a second close of
            // the same socket, or a close of a socket already replaced, does nothing.
            if (current == null || Interlocked.CompareExchange(ref socket, null, current) != current)
                return;
            current.Close();
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        public void Send(byte[] data)
        {
            Socket current = socket;
            if (current == null)
                return;
            try
            {
                // Locking on the socket keeps sends from several threads from interleaving their
                // bytes.
                lock (current)
                    current.Send(data);
            }
            catch (Exception ex)
            {
                ClientErrors?.Invoke(this, new ErrorClientArgs(ClientErrorType.Exception, ex.Message));
                Close(current);
            }
        }

        public void Send(string data)
        {
            Send(Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// Читает сокет до закрытия, каждую порцию отдаёт в received; возвращает ошибку чтения
        /// </summary>
        internal static async Task<Exception> Read(Socket current, Action<byte[]> received)
        {
            byte[] buffer = new byte[8192];
            try
            {
                // Passing false leaves the socket open when the stream is disposed; Close is what
                // closes it.
                using (NetworkStream stream = new NetworkStream(current, false))
                {
                    int count;
                    while ((count = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    {
                        // The buffer is reused by the next read, so each chunk gets its own array
                        // of exactly the read length: a 300-byte read hands over a 300-byte copy.
                        byte[] data = new byte[count];
                        Array.Copy(buffer, data, count);
                        received(data);
                    }
                }
                // ReadAsync returning 0 means the peer closed the connection, which counts as no
                // error.
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }
    }
}
