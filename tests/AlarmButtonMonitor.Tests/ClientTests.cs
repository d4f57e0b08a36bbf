using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.CallbackAPI;
using AlarmButtonMonitor.Database;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitorClient;
using AlarmButtonMonitorClient.ClientApi;
using AlarmButtonMonitorClient.Model;
using AppNetConfiguration;
using CYSANIX.SqliteWrapper;
using EVBEBEX.AlarmButtonMonitorApi;
using EVBEBEX.AlarmButtonMonitorApi.Packets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AlarmButtonMonitor.Tests
{
    // The program's API server and the client app's library on 127.0.0.1
    public class ClientTests : IDisposable
    {
        private readonly string Key = new AppConfig { CompanyUid = 5, SoftwareKey = (SecureString)"KEY" }.GetKeyApi();
        private readonly int Port;
        private readonly LongPollServer Server;

        public ClientTests()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = new LongPollServer { ServerPort = Port, AuthKey = Key };
            Server.Start();
        }

        public void Dispose() => Server.Stop();

        // A raw API client reading the server's JSON packets one by one
        private class Peer
        {
            private readonly System.Net.Sockets.TcpClient tcp;
            private readonly JsonTextReader reader;

            public Peer(int port)
            {
                tcp = new System.Net.Sockets.TcpClient("127.0.0.1", port) { ReceiveTimeout = 40000 };
                reader = new JsonTextReader(new StreamReader(tcp.GetStream())) { SupportMultipleContent = true };
            }

            public void Send(MainPacket packet)
            {
                byte[] data = Encoding.UTF8.GetBytes(Parser.ToJson(packet));
                tcp.GetStream().Write(data, 0, data.Length);
            }

            // null once the server has closed the connection
            public MainPacket Read() => reader.Read() ? JToken.ReadFrom(reader).ToObject<MainPacket>() : null;
        }

        private static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(50);
            return done();
        }

        private void SendAlarmAndReport()
        {
            Server.SendAlarm(new ItemAlarm { DeviceID = "0A1B2C3D4E", Location = new GeoLocation("55.75", "37.61") }, new ItemButton { ButtonID = "0A1B2C3D4E", Name = "Касса" });
            Thread.Sleep(200);
            Server.SendReport(new ReportStatus { IsFail = false }, new ItemButton { Phone1 = "79001234567", Name = "Склад" });
        }

        [Fact]
        public void LoggedInClientGetsAlarmsAndReports()
        {
            var peer = new Peer(Port);
            peer.Send(Builder.Auth(Key));
            Assert.Equal(PacketType.Auth, peer.Read().type);
            peer.Send(Builder.Ping());
            Assert.Equal(PacketType.Ping, peer.Read().type);

            SendAlarmAndReport();
            var alarm = peer.Read().data.ToObject<Alarm>();
            Assert.Equal("0A1B2C3D4E", alarm.button_id);
            Assert.Equal("55.75, 37.61", alarm.location);
            var report = peer.Read().data.ToObject<Report>();
            Assert.False(report.is_fail);
            Assert.Equal("79001234567", report.phone1);
        }

        [Fact]
        public void WrongKeyIsRefusedAndDropped()
        {
            var peer = new Peer(Port);
            peer.Send(Builder.Auth("wrong"));
            var answer = peer.Read();
            Assert.Equal(PacketType.Error, answer.type);
            Assert.Equal("Ошибка авторизации.", answer.message);
            Assert.Null(peer.Read());
        }

        [Fact]
        public void SilentClientIsDroppedAtKeepUpCheck()
        {
            var peer = new Peer(Port);
            Assert.Equal(PacketType.Error, peer.Read().type);
            Assert.Null(peer.Read());
        }

        [Fact]
        public void ClientLogsInAndRaisesAlarmAndReport()
        {
            var client = new Client();
            typeof(Client).GetField("PORT", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(client, Port);
            bool auth = false;
            DataAlarmArgs alarm = null;
            DataReportArgs report = null;
            client.ConnectionStatus += (s, e) => auth |= e.ConnectionStatus == ClientStatus.Auth;
            client.ReceiveAlarm += (s, e) => alarm = e;
            client.ReceiveReport += (s, e) => report = e;
            client.SetSetting("127.0.0.1", Key);
            client.Start();

            Assert.True(WaitFor(() => auth));
            SendAlarmAndReport();
            Assert.True(WaitFor(() => alarm != null && report != null));
            Assert.Equal("37.61", new AlarmButtonMonitorClient.GeoLocation(alarm.Location).Longitude);
            Assert.Equal("79001234567", report.Phone);
            client.Stop();
        }

        [Fact]
        public void DatabaseKeepsAlarmsAndReports()
        {
            var db = new AlarmButtonMonitorClient.DatabaseAlarm(Path.GetTempPath(), Guid.NewGuid() + ".db", SynchronousType.Normal, JournalMode.WAL, true);
            int index = db.InsertAlarm(new AlarmHistoryItem { DeviceID = "7", Name = "Shop", Location = new AlarmButtonMonitorClient.GeoLocation("55.75, 37.61") });
            db.InsertReport(new ReportHistoryItem { Phone = "79001234567", IsFail = false });
            db.InsertReport(new ReportHistoryItem { Phone = "79001234568" });
            var alarm = db.GetSingleAlarm(index);
            Assert.Equal("37.61", alarm.Location.Longitude);
            Assert.Equal(new[] { false, true }, db.GetTableReport().Select(o => o.IsFail));
            Assert.True(db.DeleteAlarm(index));
            Assert.Empty(db.GetTableAlarm());
        }
    }
}
