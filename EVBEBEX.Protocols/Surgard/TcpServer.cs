/*
 * Handles the Surgard protocol over TCP. Each incoming message is split into packets, and each
 * packet is parsed. A session is recorded for the sender's number, the packet is counted, and it
 * is checked against the shared packet queue. Duplicates and new data are raised through separate
 * events, and every piece is acknowledged. Heartbeats are not sent.
 */
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Value;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.BaseClasses;
using System;

namespace EVBEBEX.Protocols.Surgard
{
    public sealed class TcpServer : MainTcpServer
    {
        public TcpServer() { }

        public TcpServer(int port) : base(port) { }

        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            base.SocketServer_ReceiveMessage(sender, e);
            try
            {
                foreach (string itemS in PacketCodec.SplitByDelimiter(e.MessageString))
                {
                    // NumberIsHEX tells the codec how to read the number field.
                    ItemMainPacket data = PacketCodec.ParseItemPacket(itemS, NumberIsHEX);
                    if (data != null)
                    {
                        // The sender's connection record supplies the remote IP for a new session.
                        var client = SocketServer.ConnectionList.Find((p) => p.SocketID.Equals(e.ClientID));
                        if (client != null)
                        {
                            // AddSession returning false is treated as "already known", so the
                            // existing session is refreshed with the current number.
                            if (!SessionsManager.AddSession(data.Number, e.ClientID, client.RemoteIP, 0))
                                SessionsManager.RefreshSession(e.ClientID, data.Number);
                        }
                        ReceivePacket++;
                        // Upsert returns true when the packet repeats one already queued within
                        // FilterTimeout, so it is reported as a duplicate.
                        if (GetPacketQueue().Upsert(data, FilterTimeout, FilterOnlyMain))
                            CallReceiveDataDouble(data);
                        else
                            CallReceiveData(data);
                    }
                    // The ACK is sent for every split piece, including those that failed to parse.
                    Send(e.ClientID, new byte[] { HelpMe.ACK });
                }
            }
            catch (Exception ex)
            {
                // An exception stops the rest of this message's pieces; no further ACKs are sent
                // for it.
                CallErrorMessage(new DataErrorArgs(ex.StackTrace, "Ошибка приняти от протока = " + ex.Message));
            }
        }

        private readonly ProtocolType dataType = ProtocolType.Surgard;
        public override ProtocolType DataType => dataType;

        /// <summary>
        /// Left empty, so this protocol sends no heartbeat.
        /// </summary>
        protected internal override void SendHeartbeat(byte[] data)
        {
        }
    }
}
