/*
 * Tests of the alarm-receiver protocols over loopback TCP. Each server starts on a free port, and
 * a raw NetworkStream writes records in the wire format. The tests check both the bytes the server
 * answers with and the packet raised through ReceiveData. Events are caught with
 * TaskCompletionSource and awaited for up to ten seconds by Result. The tests also cover the
 * Surgard client, the protocol factory, a base TCP server whose connect handler throws, and the
 * DCS P6 listener, which is fed bytes directly through a subclass.
 */
using EVBEBEX.Protocols;
using EVBEBEX.Protocols.BaseClasses;
using EVBEBEX.Protocols.Interfaces;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ProtocolType = EVBEBEX.Protocols.ProtocolType;
using System.Threading.Tasks;
using Xunit;

namespace AlarmButtonMonitor.Tests
{
    public class ProtocolsTests
    {
        internal static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped again so the server
            // under test can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // Сервер на свободном порту и подключённый к нему объект
        static NetworkStream Connect(MainTcpServer server)
        {
            int port = FreePort();
            server.Start(port);
            var stream = new System.Net.Sockets.TcpClient("127.0.0.1", port).GetStream();
            // A 10-second read timeout makes a missing answer fail the test instead of hanging it.
            stream.ReadTimeout = 10000;
            return stream;
        }

        static void Write(NetworkStream stream, string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        static string Read(NetworkStream stream, int count)
        {
            byte[] data = new byte[count];
            // Reads until count bytes have arrived or the stream ends, because TCP may deliver the
            // answer in several pieces.
            for (int n = 0, r; n < count && (r = stream.Read(data, n, count - n)) > 0; n += r) ;
            return Encoding.ASCII.GetString(data);
        }

        static T Result<T>(TaskCompletionSource<T> source)
        {
            // A wait that times out fails here, before Result is read.
            Assert.True(source.Task.Wait(10000));
            return source.Task.Result;
        }

        [Fact]
        public void SurgardReceiverParsesRecordAnswersAckAndFiltersDouble()
        {
            var server = new EVBEBEX.Protocols.Surgard.TcpServer();
            var got = new TaskCompletionSource<ItemMainPacket>();
            var twice = new TaskCompletionSource<ItemMainPacket>();
            // TrySetResult keeps the first packet; any later events are ignored.
            server.ReceiveData += (s, p) => got.TrySetResult(p);
            server.ReceiveDataDouble += (s, p) => twice.TrySetResult(p);
            var stream = Connect(server);

            Write(stream, "5011 181234E13001003\x14");
            // The server answers the record with the single ACK byte 0x06.
            Assert.Equal("\x06", Read(stream, 1));
            ItemMainPacket packet = Result(got);
            Assert.Equal(new[] { "01", "1", "1234", "1130", "1", "3" }, new[] { packet.Receiver, packet.Line, packet.Number, packet.Code, packet.Section, packet.Zone });

            // The same record sent again is raised through ReceiveDataDouble.
            Write(stream, "5011 181234E13001003\x14");
            Assert.Equal("1234", Result(twice).Number);
        }

        [Fact]
        public void SurgardClientSendsPacketAndRaisesSendStatusOnAck()
        {
            var server = new EVBEBEX.Protocols.Surgard.TcpServer();
            var got = new TaskCompletionSource<ItemMainPacket>();
            server.ReceiveData += (s, p) => got.TrySetResult(p);
            int port = FreePort();
            server.Start(port);

            var client = new EVBEBEX.Protocols.Surgard.TcpClient("127.0.0.1", port);
            var connected = new TaskCompletionSource<ClientStatus>();
            var sent = new TaskCompletionSource<ItemMainPacket>();
            // Send waits until the Connect status has arrived.
            client.ClientStatus += (s, e) => { if (e == ClientStatus.Connect) connected.TrySetResult(e); };
            client.SendStatus += (s, p) => sent.TrySetResult(p);
            client.Connect();
            Result(connected);

            // SendStatus hands back the packet once the server's ACK comes in, and IndexKey 7
            // identifies which packet was sent.
            client.Send(new ItemMainPacket("1234", "1130", "01", "003") { IndexKey = 7 });
            Assert.Equal("1234", Result(got).Number);
            Assert.Equal(7, Result(sent).IndexKey);
            client.Disconnect();
        }

        [Fact]
        public void CerberIpAnswersEventAndCommandAnswerRaisesStatusData()
        {
            var server = new EVBEBEX.Protocols.CerberIP.TcpServer();
            var got = new TaskCompletionSource<ItemMainPacket>();
            var status = new TaskCompletionSource<ItemAnswerPacket>();
            server.ReceiveData += (s, p) => got.TrySetResult(p);
            server.StatusData += (s, a) => status.TrySetResult(a);
            var stream = Connect(server);

            Write(stream, "EV01100001234E1300100377\x14");
            // The event record is answered with ten characters.
            Assert.Equal("0000123477", Read(stream, 10));
            Assert.Equal("1130", Result(got).Code);

            server.CommandToArm("1234");
            server.CommandToDisarm("1234");
            server.CommandOutOn("1234", 2);
            // The three commands arrive back to back with no separator: 28 + 16 + 13 characters
            // make the 57 read.
            Assert.Equal("AN00001234AR3130303031303030AN00001234DA3100AN00001234ON2", Read(stream, 57));

            // The disarm answer is raised through StatusData, typed CommandDisarm, with the object
            // number and a true result.
            Write(stream, "AN00001234DA01002E\x14");
            ItemAnswerPacket answer = Result(status);
            Assert.Equal(AnswerType.CommandDisarm, answer.Type);
            Assert.Equal("1234", answer.Number);
            Assert.True(answer.Result);
            Assert.Equal(new EVBEBEX.Protocols.CerberIP.ControlMessage("EV01100001234E1300100377").GetCode(), new EVBEBEX.Protocols.CerberIP.ControlMessage("AN00001234DA01002E").GetCode());
        }

        [Fact]
        public void OkoUkrTurnsRecordIntoPacket()
        {
            var server = new EVBEBEX.Protocols.OkoUkr.TcpServer();
            var got = new TaskCompletionSource<ItemMainPacket>();
            server.ReceiveData += (s, p) => got.TrySetResult(p);
            // The DAT fields are hex: FF gives receiver 255 and 1A gives code 26.
            Write(Connect(server), "00001234/DAT?1A/DAT?0/DAT?0/DAT?0/DAT?FF\x06");
            ItemMainPacket packet = Result(got);
            Assert.Equal(new[] { "255", "1234", "26" }, new[] { packet.Receiver, packet.Number, packet.Code });
        }

        [Fact]
        public void Almaz711TurnsRecordIntoPacketAndEchoes()
        {
            var server = new EVBEBEX.Protocols.Almaz711.TcpServer();
            var got = new TaskCompletionSource<ItemMainPacket>();
            server.ReceiveData += (s, p) => got.TrySetResult(p);
            var stream = Connect(server);
            // In the record, 04D2 is hex for object 1234 and 3A is hex for code 58.
            Write(stream, "04D293A0\x10");
            ItemMainPacket packet = Result(got);
            Assert.Equal(new[] { "1", "0", "1234", "58" }, new[] { packet.Line, packet.Receiver, packet.Number, packet.Code });
            // The answer starts with the eight characters received, followed by four more.
            Assert.Equal("04D293A01040", Read(stream, 12));
        }

        [Fact]
        public void KondorPassesStreamAndSendsHeartbeat()
        {
            var server = new EVBEBEX.Protocols.Kondor.TcpServer();
            var read = new TaskCompletionSource<byte[]>();
            server.DataStream += (s, e) => { if (e.Type == DataStreamType.Read) read.TrySetResult(e.Data); };
            // With an interval of 1, the heartbeat timer fires every second.
            server.HeartbeatInterval = 1;
            var stream = Connect(server);
            stream.Write(new byte[] { 0x23, 0, 1 }, 0, 3);
            Assert.Equal(new byte[] { 0x23, 0, 1 }, Result(read));
            // One '#' comes from this direct call, the next from the timer.
            server.SendHeartbeat(new byte[1]);
            Assert.Equal("#", Read(stream, 1));
            Assert.Equal("#", Read(stream, 1)); // the heartbeat timer's, each second
        }

        [Fact]
        public void ServerWhoseConnectHandlerFailedFreesItsPort()
        {
            var server = new CYSANIX.Sockets.Tcp.TcpServer();
            // The connect handler throws on the first client.
            server.ClientConnect += (s, e) => throw new System.InvalidOperationException();
            int port = FreePort();
            server.Start(port);
            new System.Net.Sockets.TcpClient("127.0.0.1", port);
            // The server must stop listening after the failure; starting it again on the same port
            // then shows the port was released.
            Assert.True(ProgramTests.WaitFor(() => !server.IsListen));
            server.Start(port);
            Assert.True(server.IsListen);
            server.Stop();
        }

        [Fact]
        public void FactoryCreatesEachServerByType()
        {
            // Each listed type must give a server of that type with the port passed in. Kondor
            // gives null.
            foreach (ProtocolType type in new[] { ProtocolType.Surgard, ProtocolType.CerberIP, ProtocolType.Almaz711, ProtocolType.OkoUkr })
            {
                IProtocol server = ProtocolsFactory.TcpListener(type, 15001);
                Assert.Equal(type, server.DataType);
                Assert.Equal(15001, ((ISettingTcpServer)server).ServerPort);
            }
            Assert.Null(ProtocolsFactory.TcpListener(ProtocolType.Kondor, 15001));
        }

        // Приём ListenerP6 без COM-порта: байты порта в его буфер и разбор
        class ListenerP6Feed : EVBEBEX.Protocols.Dcs.ListenerP6
        {
            public void Feed(byte[] data)
            {
                // ByteBuffAdd and ProcessReceivedBytes are protected, so the subclass calls them
                // in the order used for bytes read from the port.
                ByteBuffAdd(data);
                ProcessReceivedBytes(data);
            }
        }

        [Fact]
        public void DcsListenerP6ScansFrameIntoPacket()
        {
            var listener = new ListenerP6Feed();
            var got = new TaskCompletionSource<ItemMainPacket>();
            listener.ReceiveData += (s, p) => got.TrySetResult(p);
            // the frame comes in two reads
            listener.Feed(new byte[] { 0xAA, 0, 0, 0, 0x12, 0x34 });
            listener.Feed(new byte[] { 0x50, 0x10, 0x01, 0x02, 0, 0xAA });
            ItemMainPacket packet = Result(got);
            Assert.Equal(new[] { "12345", "1", "1", "2" }, new[] { packet.Number, packet.Code, packet.Receiver, packet.Line });
            // Once the frame has been turned into a packet, ByteBuff must be empty.
            Assert.Empty(listener.ByteBuff);
        }
    }
}
