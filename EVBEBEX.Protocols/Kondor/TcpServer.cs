using CYSANIX.Sockets.Arguments;
using EVBEBEX.Protocols.BaseClasses;

namespace EVBEBEX.Protocols.Kondor
{
    public class TcpServer : MainTcpServer
    {
        #region Properties

        /// <summary>
        /// Get the data
        /// </summary>
        public override ProtocolType DataType => ProtocolType.Kondor;

        #endregion
        #region Constructors

        public TcpServer()
        {
        }
        public TcpServer(int port) : base(port)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reciving data information
        /// </summary>
        /// <param name="sender">The server class</param>
        /// <param name="e">Arguments asociated</param>
        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            // Only the base handling runs; no packets are parsed from the received data for this
            // protocol.
            base.SocketServer_ReceiveMessage(sender, e);
        }
        /// <summary>
        /// Send the heartbeat using an especific protocol
        /// </summary>
        /// <param name="data">Heartbeat</param>
        protected internal override void SendHeartbeat(byte[] data)
        {
            // The data argument is ignored, so every heartbeat from this server is the single
            // fixed byte 35.
            base.SendHeartbeat(new byte[1]
            {
                35
            });
        }

        #endregion
    }
}
