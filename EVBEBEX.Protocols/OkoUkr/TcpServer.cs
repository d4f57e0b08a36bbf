/*
 * Handles messages from OkoUkr TCP clients. Each message is split into packet strings, and each
 * string is parsed. For a parsed packet, the sender's session is added or refreshed under the
 * packet number, and the packet is counted. It is then raised through CallReceiveDataDouble when
 * the queue's Upsert returns true, and through CallReceiveData otherwise.
 */
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Value;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.BaseClasses;
using System;

namespace EVBEBEX.Protocols.OkoUkr
{
    public class TcpServer : MainTcpServer
    {
        public override ProtocolType DataType => ProtocolType.OkoUkr;

        public TcpServer() { }
        public TcpServer(int port) : base(port) { }

        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            // The base handler runs before any parsing.
            base.SocketServer_ReceiveMessage(sender, e);

            try
            {
                string[] data = PacketHelper.DataSeparator(e.MessageString);

                for (int i = 0; i < data.Length; i++)
                {
                    ItemMainPacket packetData = PacketHelper.ParsePacket(data[i]);

                    // Parts that do not parse are skipped without being counted.
                    if (packetData == null)
                    {
                        continue;
                    }

                    // If the client is not in the connection list, the session step is skipped,
                    // but the packet is still delivered.
                    SocketValue connection = SocketServer.ConnectionList.Find(x => x.SocketID.Equals(e.ClientID));

                    if (connection != null)
                    {
                        // When AddSession returns false, the existing session is refreshed
                        // instead.
                        if (!SessionsManager.AddSession(packetData.Number, e.ClientID, connection.RemoteIP, 0))
                        {
                            SessionsManager.RefreshSession(e.ClientID, packetData.Number);
                        }
                    }

                    ReceivePacket += 1;

                    if (GetPacketQueue().Upsert(packetData, this.FilterTimeout, this.FilterOnlyMain))
                    {
                        this.CallReceiveDataDouble(packetData);

                        continue;
                    }

                    this.CallReceiveData(packetData);
                }
            }
            catch (Exception ex)
            {
                // An exception abandons the remaining parts of this message.
                this.CallErrorMessage(new DataErrorArgs(ex.StackTrace, ex.Message));
            }
        }
    }
}
