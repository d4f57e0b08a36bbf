using System;
using System.Linq;
using System.Text;
using CYSANIX.Sockets.Value;
using EVBEBEX.Protocols.Arguments;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace EVBEBEX.Protocols.Almaz711
{
    /// <summary>
    /// Splits each received message into packets, parses each into items, updates the session for
    /// each item's Number, and passes every item to the packet queue and then to one of two receive
    /// callbacks.
    /// </summary>
    public class TcpServer : BaseClasses.MainTcpServer
    {
        public override ProtocolType  DataType
        {
            get { return ProtocolType.Almaz711;}
        }
        public TcpServer() : base() { }

        public TcpServer(int port) : base(port) { }

        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            try
            {
                // One message can hold several packets; each is built on its own, and any for
                // which Build returns null is skipped.
                string[] packets = PacketHelper.DataSeparator(e.MessageString);

                PacketStructure packetStructure = null;

                for (int l = 0; l < packets.Length; ++l)
                    if
                    ((packetStructure = PacketStructure.Build(packets[l])) != null)
                {

                    // Parsed items are put into an array so the loop can index them; null items
                    // are skipped below.
                    ItemMainPacket[] message = PacketHelper.ParsePacket(packetStructure).ToArray();
                    //находим соединние с полученным сокет  ид
                    SocketValue currentConnection = SocketServer.ConnectionList.Find(x => x.SocketID.Equals(e.ClientID));

                    for (int i = 0; i < message.Length; ++i)
                    {
                        ItemMainPacket currentPacket = message[i];

                        if (currentPacket != null)
                        {
                            if (currentConnection != null)
                            {
                                // Sessions are keyed by the item's Number; when AddSession returns
                                // false, the existing session is refreshed with this client ID
                                // instead. This only happens when the client is found in the
                                // connection list.
                                if (!SessionsManager.AddSession(currentPacket.Number, e.ClientID, currentConnection.RemoteIP, 0))
                                    SessionsManager.RefreshSession(e.ClientID, currentPacket.Number);
                            }

                            // Counts every non-null item, whichever callback it goes to next.
                            ReceivePacket++;

                            // When Upsert returns true, the item goes to CallReceiveDataDouble
                            // instead of CallReceiveData; FilterTimeout and FilterOnlyMain are
                            // passed through to that check.
                            if (GetPacketQueue().Upsert(currentPacket, FilterTimeout, FilterOnlyMain))
                                CallReceiveDataDouble(currentPacket);
                            else
                                CallReceiveData(currentPacket);
                        }
                    }

                    // The echo is sent once per packet, after all its items. String concatenation
                    // appends the text 1040 to RawValue before ASCII encoding.
                    if (packetStructure.Echo)
                    {
                        Send
                        (e.ClientID, UTF8Encoding.ASCII.GetBytes(packetStructure.RawValue + 1040));
                    }
                }
            }
            catch (Exception er)
            {
                // Any exception stops the remaining packets of this message; it is reported here
                // and not rethrown.
                CallErrorMessage(new DataErrorArgs(er.StackTrace, "SocketServer_ClientReceiveMessage" + er.Message));
            }
        }

        protected internal override void SendHeartbeat(byte[] data)
        {
            // The data argument is ignored; the heartbeat is always the single byte 0x10.
            base.SendHeartbeat(new byte[] { 0x10 });
        }
    }
}
