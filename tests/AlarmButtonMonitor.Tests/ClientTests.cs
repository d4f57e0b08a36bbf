/*
 * Checks the program's long-poll API server from both sides: a raw Peer sends and reads JSON
 * packets to test login, ping, refusal and dropping, while the client library's Client and
 * MainMonitorClient are aimed at the server by overwriting their fixed port through reflection.
 * Each test instance starts its own LongPollServer on a free port with a key derived from company
 * uid 5 and "KEY", and Dispose stops it. The monitor tests share the client's singleton and one
 * temporary data folder, so its history and settings carry over between them.
 */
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
using static AlarmButtonMonitor.Tests.ProgramTests;

namespace AlarmButtonMonitor.Tests
{
    // The program's API server and the client app's library on 127.0.0.1
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// The server's AuthKey; a client must log in with this same string.
        /// </summary>
        private readonly string Key = new AppConfig { CompanyUid = 5, SoftwareKey = (SecureString)"KEY" }.GetKeyApi();
        private readonly int Port;
        private readonly LongPollServer Server;
        /// <summary>
        /// Static, so every test here shares it; it ends in a slash so file names can be appended
        /// directly, as with Setting.ini below.
        /// </summary>
        private static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "abmc-" + Guid.NewGuid().ToString("N")) + "/";

        public ClientTests()
        {
            Port = ProtocolsTests.FreePort();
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
                // Reads give up after 40 s, and the silent-client test needs the server's keep-up
                // check to come before that.
                tcp = new System.Net.Sockets.TcpClient("127.0.0.1", port) { ReceiveTimeout = 40000 };
                // Lets one reader take packet after packet from the stream with nothing between
                // the JSON objects.
                reader = new JsonTextReader(new StreamReader(tcp.GetStream())) { SupportMultipleContent = true };
            }

            public void Send(MainPacket packet)
            {
                // Raw UTF-8 JSON with no frame around it.
                byte[] data = Encoding.UTF8.GetBytes(Parser.ToJson(packet));
                tcp.GetStream().Write(data, 0, data.Length);
            }

            // null once the server has closed the connection
            public MainPacket Read() => reader.Read() ? JToken.ReadFrom(reader).ToObject<MainPacket>() : null;
        }

        // On a thread of its own: xunit would wait for a connection begun on the test's context to end
        private static void OffContext(ThreadStart action)
        {
            // Joined, so the action has returned before the test goes on.
            var thread = new Thread(action);
            thread.Start();
            thread.Join();
        }

        // The client's port is fixed (12500): pointed at this test's server
        private void UsePort(object client) => typeof(Client).GetField("PORT", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(client, Port);

        // The client app's singleton, its data folder a temporary one, its API client on this test's server
        private MainMonitorClient Monitor()
        {
            // Set before the singleton is read; its history and Setting.ini then live in the
            // temporary folder.
            SettingManager.PathData = DataFolder;
            var monitor = MainMonitorClient.Instance;
            // The monitor's private _Client, the connection whose port is changed.
            UsePort(typeof(MainMonitorClient).GetProperty("_Client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(monitor));
            return monitor;
        }

        private void SendAlarmAndReport()
        {
            Server.SendAlarm(new ItemAlarm { DeviceID = "0A1B2C3D4E", Location = new GeoLocation("55.75", "37.61") }, new ItemButton { ButtonID = "0A1B2C3D4E", Name = "Касса" });
            // Keeps the alarm ahead of the report, and the Peer test reads them in that order.
            Thread.Sleep(200);
            Server.SendReport(new ReportStatus { IsFail = false }, new ItemButton { Phone1 = "79001234567", Name = "Склад" });
        }

        [Fact]
        public void LoggedInClientGetsAlarmsAndReports()
        {
            var peer = new Peer(Port);
            peer.Send(Builder.Auth(Key));
            // A good key is answered with an Auth packet, and a ping with a ping.
            Assert.Equal(PacketType.Auth, peer.Read().type);
            peer.Send(Builder.Ping());
            Assert.Equal(PacketType.Ping, peer.Read().type);

            SendAlarmAndReport();
            var alarm = peer.Read().data.ToObject<Alarm>();
            Assert.Equal("0A1B2C3D4E", alarm.button_id);
            // Latitude and longitude are joined with a comma and a space.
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
            // After the error the server closes the connection, so Read gives null.
            Assert.Null(peer.Read());
        }

        [Fact]
        public void SilentClientIsDroppedAtKeepUpCheck()
        {
            var peer = new Peer(Port);
            // Sends nothing: the server's keep-up check answers with an error, then closes.
            Assert.Equal(PacketType.Error, peer.Read().type);
            Assert.Null(peer.Read());
        }

        [Fact]
        public void ClientLogsInAndRaisesAlarmAndReport()
        {
            var client = new Client();
            UsePort(client);
            bool auth = false;
            DataAlarmArgs alarm = null;
            DataReportArgs report = null;
            // The |= keeps true once Auth is seen, whatever status comes later.
            client.ConnectionStatus += (s, e) => auth |= e.ConnectionStatus == ClientStatus.Auth;
            client.ReceiveAlarm += (s, e) => alarm = e;
            client.ReceiveReport += (s, e) => report = e;
            client.SetSetting("127.0.0.1", Key);
            OffContext(client.Start);

            Assert.True(WaitFor(() => auth, 10));
            SendAlarmAndReport();
            Assert.True(WaitFor(() => alarm != null && report != null, 10));
            // The location string parses back, and longitude is its second half.
            Assert.Equal("37.61", new AlarmButtonMonitorClient.GeoLocation(alarm.Location).Longitude);
            Assert.Equal("79001234567", report.Phone);
            client.Stop();
        }

        [Fact]
        public void ClientIsToldOfRefusedLogin()
        {
            var client = new Client();
            UsePort(client);
            bool refused = false;
            client.ConnectionStatus += (s, e) => refused |= e.ConnectionStatus == ClientStatus.ErrorAuth;
            client.SetSetting("127.0.0.1", "wrong");
            OffContext(client.Start);

            Assert.True(WaitFor(() => refused, 10));
            client.Stop();
        }

        [Fact]
        public void HistoryKeepsAlarmsAndReportsOfTheLast24Hours()
        {
            var monitor = Monitor();
            // Opens the client's history file in the same folder directly, so records are written
            // around the monitor and read back through it.
            var db = new AlarmButtonMonitorClient.DatabaseAlarm(DataFolder, "AlarmHistory.db", SynchronousType.Normal, JournalMode.WAL, false);
            int index = db.InsertAlarm(new AlarmHistoryItem { DeviceID = "7", Location = new AlarmButtonMonitorClient.GeoLocation("55.75, 37.61") });
            // 25 hours old, outside the 24-hour window the history returns.
            db.InsertAlarm(new AlarmHistoryItem { DeviceID = "8", TimeAlarm = DateTime.Now.AddHours(-25) });
            db.InsertReport(new ReportHistoryItem { Phone = "79001234568", IsFail = false });

            Assert.Equal("37.61", monitor.GetHistoryAlarm().Single(a => a.DeviceID == "7").Location.Longitude);
            Assert.DoesNotContain(monitor.GetHistoryAlarm(), a => a.DeviceID == "8");
            Assert.False(monitor.GetHistoryReport().Single(r => r.Phone == "79001234568").IsFail);
            // Deleted by the index InsertAlarm returned.
            Assert.True(db.DeleteAlarm(index));
            Assert.Null(db.GetSingleAlarm(index));
        }

        [Fact]
        public void SavedSettingsAreKeptAndClientRestartsOnNewHost()
        {
            var monitor = Monitor();
            ClientStatus? status = null;
            monitor.ConnectionStatus += (s, e) => status = e.ConnectionStatus;
            // Waits for the monitor's first status event before changing its settings.
            Assert.True(WaitFor(() => status != null, 10));

            OffContext(() => monitor.SaveSetting("127.0.0.1", Key));
            // Saved under the data folder, after which the client reconnects to the new host and
            // logs in.
            Assert.Contains("ServerHost=127.0.0.1", File.ReadAllText(DataFolder + "Setting.ini"));
            Assert.Equal(Key, monitor.setting.Key);
            Assert.True(WaitFor(() => status == ClientStatus.Auth, 10));
        }

        [Fact]
        public void SettingsAreSavedInTheDefaultFolder()
        {
            string config = Path.Combine(Path.GetTempPath(), "abmx-" + Guid.NewGuid().ToString("N"));
            // Points the default settings folder at a temporary one; the save runs in a new
            // AppDomain so the singleton and PathData start unset there, and the variable is
            // cleared afterwards.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            InNewDomain(SaveHostInDefaultFolder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);

            // The default folder is expected to be AlarmButtonMonitorClient under that config
            // home.
            Assert.Contains("ServerHost=127.0.0.1", File.ReadAllText(Path.Combine(config, "AlarmButtonMonitorClient", "Setting.ini")));
        }

        private static void SaveHostInDefaultFolder() => SettingManager.Instance.ServerHost = "127.0.0.1";

        [Fact]
        public void MonitorClientStoresAndRaisesWhatArrives()
        {
            var monitor = Monitor();
            bool auth = false;
            AlarmHistoryItem alarm = null;
            ReportHistoryItem report = null;
            monitor.ConnectionStatus += (s, e) => auth |= e.ConnectionStatus == ClientStatus.Auth;
            monitor.ReceiveAlarm += (s, e) => alarm = e;
            monitor.ReceiveReport += (s, e) => report = e;
            OffContext(() => monitor.SaveSetting("127.0.0.1", Key));

            Assert.True(WaitFor(() => auth, 10));
            SendAlarmAndReport();
            Assert.True(WaitFor(() => alarm != null && report != null, 10));
            // Both arrivals are stored in history as well as raised.
            Assert.Contains(monitor.GetHistoryAlarm(), a => a.DeviceID == "0A1B2C3D4E" && a.Location.Latitude == "55.75");
            Assert.Contains(monitor.GetHistoryReport(), r => r.Phone == "79001234567" && !r.IsFail);
            // Build accepts alarm args with no location.
            Assert.NotNull(AlarmHistoryItem.Build(new DataAlarmArgs { DeviceID = "79001234567", Location = null }));
        }
    }
}
