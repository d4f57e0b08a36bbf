/*
 * Each test makes a loopback listener stand in for the cloud: the constructor stops the cloud
 * client the program started, initialises it and starts it on the listener's port, keeps the
 * accepted socket and marks the client authorised. Packets for the monitor are PacketServer
 * objects serialised and encrypted with PacketHelper; packets from it are read up to a 0x14 byte,
 * decrypted and filtered by query. Dispose closes the socket and waits for the client's job flag
 * to drop.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.CloudClient;
using AlarmButtonMonitor.Protocols;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using static AlarmButtonMonitor.Tests.ProgramTests;

namespace AlarmButtonMonitor.Tests
{
    // The monitor's cloud client against a socket of the test speaking the cloud's format
    [Collection("Program")]
    public class CloudTests : IDisposable
    {
        private readonly ProgramFixture program;
        private readonly AlarmMonitor monitor = AlarmMonitor.Instance;
        private readonly Socket cloud;

        public CloudTests(ProgramFixture fixture)
        {
            program = fixture;
            // the program's own start of the client has run
            Assert.True(WaitFor(() => monitor.Client.StatusStart));

            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            monitor.Client.Stop(); // its reconnect timer starts afresh with Start
            monitor.Client.ClientInit(new byte[0], 1, "KEY", 1);
            monitor.Client.Start("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // Blocks until the client connects; a test needs only this one connection, so the
            // listener stops.
            cloud = listener.AcceptSocket();
            listener.Stop();
            Assert.True(WaitFor(() => monitor.Client.Status_job));
            // authorised as after the cloud's Auth answer: the licence check itself is not passed
            monitor.Client.Status_auth = true;
            cloud.ReceiveTimeout = 5000;
            Send(MonitorPacketType.Ping, null);
        }

        public void Dispose()
        {
            cloud.Close();
            WaitFor(() => !monitor.Client.Status_job);
        }

        private void Send(MonitorPacketType type, object data, string message = "")
        {
            // success is true and querytype is the enum's name; data goes as JSON, or null.
            var packet = new PacketServer { success = true, querytype = type.ToString(), data = data == null ? null : JToken.FromObject(data), message = message };
            cloud.Send(PacketHelper.PacketEncrypt(PacketHelper.SerializeData(packet)));
        }

        // The next packet of this type from the monitor
        private PacketClient Receive(MonitorPacketType type)
        {
            var one = new byte[1];
            while (true)
            {
                var hex = new StringBuilder();
                // Reads byte by byte up to the 0x14 separator; with the 5 s ReceiveTimeout, a
                // packet that never comes throws instead of hanging.
                while (cloud.Receive(one) == 1 && one[0] != 0x14)
                    hex.Append((char)one[0]);
                var packet = JsonConvert.DeserializeObject<PacketClient>(PacketHelper.PacketDecrypt(hex.ToString()));
                // Packets of other queries are skipped.
                if (packet.query == type.ToString())
                    return packet;
            }
        }

        [Fact]
        public void AlarmOfKnownButtonIsStoredAndShownUnknownOnlyAccepted()
        {
            monitor.MButtons.AddButton(new ItemButton { ButtonID = "A1A1A1A1A1", Name = "Аптека" });

            Send(MonitorPacketType.Alarm, new DataAlarm { index = 7, button_id = "A1A1A1A1A1", geo_location = "55.75, 37.61" });
            Send(MonitorPacketType.Alarm, new DataAlarm { index = 8, button_id = "FFFFFFFFF0" });

            // Both alarms are acknowledged by index in the order sent, including the unknown one.
            Assert.Equal(7, ((JObject)Receive(MonitorPacketType.AlarmAccepted).data)["index"]);
            Assert.Equal(8, ((JObject)Receive(MonitorPacketType.AlarmAccepted).data)["index"]);
            // Alarm rows show the name with the button id in brackets.
            Assert.True(WaitFor(() => ListHas(program.Form.listAlarms, "Аптека (A1A1A1A1A1)") && ListHas(program.Form.listEvents, "Тревожная кнопка")));
            Assert.Equal("55.75", monitor.MAlarms.Alarms.Single(a => a.DeviceID == "A1A1A1A1A1").Location.Latitude);
            // The unknown button's alarm is acknowledged but not kept.
            Assert.DoesNotContain(monitor.MAlarms.Alarms, a => a.DeviceID == "FFFFFFFFF0");
        }

        [Fact]
        public void PushedButtonAddUpdateDeleteAndLocation()
        {
            var repository = new ButtonsRepository();
            ItemButtonLocation location = null;
            monitor.Locations.LocationAdd += l => location = l;

            Send(MonitorPacketType.ButtonAdd, new DataButton { button_id = "B2B2B2B2B2", name = "Склад", phone = "79001112233" });
            Assert.True(WaitFor(() => ListHas(program.Form.listButtons, "B2B2B2B2B2")));

            // ButtonSend carries changed phones, and the second one is checked in the database.
            Send(MonitorPacketType.ButtonSend, new DataButton { button_id = "B2B2B2B2B2", phone = "79004445566", phone2 = "79007778899" });
            Assert.True(WaitFor(() => repository.GetButton("B2B2B2B2B2")?.Phone2 == "79007778899"));

            Send(MonitorPacketType.LocationUpdate, new DataLocation { button_id = "B2B2B2B2B2", geo_location = "50.45, 30.52" });
            Assert.True(WaitFor(() => location?.Location.Latitude == "50.45"));

            Send(MonitorPacketType.ButtonDelete, new DataButton { button_id = "B2B2B2B2B2" });
            Assert.True(WaitFor(() => !ListHas(program.Form.listButtons, "B2B2B2B2B2") && repository.GetButton("B2B2B2B2B2") == null));
        }

        [Fact]
        public void ButtonAddIsSentAndItsResultRaised()
        {
            ButtonEditeResult result = ButtonEditeResult.None;
            monitor.Client.ButtonEditeResult += (s, e) => result = e;

            monitor.Send_ButtonAdd("C3C3C3C3C3");
            Assert.Equal("C3C3C3C3C3", (string)((JObject)Receive(MonitorPacketType.ButtonAdd).data)["button_id"]);

            // The result comes as the enum's name in message, with no data.
            Send(MonitorPacketType.ButtonAddResult, null, nameof(ButtonEditeResult.AddSuccess));
            Assert.True(WaitFor(() => result == ButtonEditeResult.AddSuccess));
        }
    }
}
