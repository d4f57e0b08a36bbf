using System;
using EVBEBEX.Protocols.BaseClasses;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.Interfaces;
using static EVBEBEX.Protocols.HelpMe;

namespace EVBEBEX.Protocols.Surgard
{
    /// <summary>
    /// Main TcpClient class handler for <see cref="ProtocolType.Surgard"/> protocol
    /// </summary>
    public class TcpClient : MainTcpClient
    {
        /// <summary>
        /// Create initial instance
        /// </summary>
        public TcpClient()
        {

        }

        /// <summary>
        /// Create initial instance with specified host and port
        /// </summary>
        /// <param name="host">Server ip address or hostname</param>
        /// <param name="port">Server and listening port</param>
        public TcpClient(string host, int port) : base(host, port)
        {

        }

        /// <summary>
        /// Data protocol identifier
        /// </summary>
        public override ProtocolType DataType => ProtocolType.Surgard;

        /// <summary>
        /// Handle protocol receive state
        /// </summary>
        /// <param name="sender">Sender's object</param>
        /// <param name="e">Received  params</param>
        protected internal override void SocketClient_ReceiveMessage(object sender, CYSANIX.Sockets.Arguments.ReceiveClientArgs e)
        {
            base.SocketClient_ReceiveMessage(sender, e);
            try
            {
                // Only one-byte messages are read as a status reply. Longer messages are ignored
                // here.
                if (e.MessageBytes.Length == 1)
                {
                    byte recStatus = e.MessageBytes[0];
                    if (recStatus == ACK)
                    {
                        // An ACK with no pending item is ignored.
                        if (packetQueue.GetCurrentItem() == null) return;

                        // The current item is reported, then removed, and only after that is the
                        // next item selected and sent.
                        CallSendStatus(packetQueue.GetCurrentItem());
                        packetQueue.RemoveCurrentItem();
                        SendFromQueue(packetQueue.SelectNextItem());
                        return;
                    }
                    else if (recStatus == NAK)
                    {
                        // On NAK the item is dropped with no status callback, and nothing further
                        // is sent from here.
                        packetQueue.RemoveCurrentItem();
                        return;
                    }

                }
            }
            catch (Exception ex)
            {
                CallErrorMessage(new DataErrorArgs(ex.StackTrace, $"Target: SocketClient_ReceiveMessage" + Symbols.NewLine + ex.Message));
            }


        }

        /// <summary>
        /// Override the main send method
        /// </summary>
        /// <param name="packet">Packet to be sent</param>
        protected internal override void SendFromQueue(ItemMainPacket packet)
        {
            // While disconnected the packet is not sent, and it is not requeued here.
            if (!SocketClient.IsConnected)
            {
                return;
            }

            if (packet != null)
            {
                Send(PacketCodec.BuildPacketBytes(packet));
            }
        }
    }
}
