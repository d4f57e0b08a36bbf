/*
 * Sends alarms from the shared running program through the Surgard buffer and client to a local
 * Surgard TCP receiver. Each test gets a receiver on a free port that is not yet listening, and
 * points the shared AppConfig at it with alarm and recovery codes. Tests start the receiver when
 * they want packets delivered, and WaitFor polls until those packets arrive. Start switches the
 * monitor to Surgard mode, sets the button zone and registers the button; Alarm then raises an
 * alarm for that ID.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using EVBEBEX.Buffers.Surgard;
using EVBEBEX.Protocols;
using Xunit;
using static AlarmButtonMonitor.Tests.ProgramTests;

namespace AlarmButtonMonitor.Tests
{
    // Alarms forwarded through the buffer and the Surgard client to the protocols library's receiver on 127.0.0.1
    [Collection("Program")]
    public class SurgardTests : IDisposable
    {
        private readonly ProgramFixture program;
        private readonly EVBEBEX.Protocols.Surgard.TcpServer receiver;
        /// <summary>
        /// Concurrent, so the receive handler can enqueue while the test thread polls.
        /// </summary>
        private readonly ConcurrentQueue<ItemMainPacket> received = new ConcurrentQueue<ItemMainPacket>();
        /// <summary>
        /// Shared singleton: each test sets the flags it depends on, such as SendRecoveryEvent.
        /// </summary>
        private readonly AppConfig config = AppConfig.Instance();

        public SurgardTests(ProgramFixture fixture)
        {
            program = fixture;
            receiver = new EVBEBEX.Protocols.Surgard.TcpServer(ProtocolsTests.FreePort());
            receiver.ReceiveData += (s, p) => received.Enqueue(p);

            config.SendSurgard = true;
            config.ServerHost = "127.0.0.1";
            config.ServerPort = receiver.ServerPort;
            config.SurgardCodeAlarm = "1120";
            config.SurgardCodeRecovery = "3120";
        }

        public void Dispose() => receiver.Stop();

        private static void Start(ItemButton button)
        {
            AlarmMonitor.Instance.SetSurgard();
            // Sent zone "007" arrives as zone "7" in received packets.
            button.Zone = "007";
            button.SendEvents = true;
            AlarmMonitor.Instance.MButtons.AddButton(button);
        }

        private static void Alarm(string id, string number)
        {
            Start(new ItemButton { ButtonID = id, Number = number });
            AlarmMonitor.Instance.MAlarms.Add(new ItemAlarm(id, ""));
        }

        [Fact]
        public void AlarmReachesReceiverFollowedByRecovery()
        {
            config.SendRecoveryEvent = true;
            receiver.Start();
            Alarm("1A2B3C4D5E", "7101");

            // Filtering by button number ignores packets left over from other tests.
            Func<string[]> records = () => received.Where(p => p.Number == "7101").Select(p => p.Code + " " + p.Zone).ToArray();
            Assert.True(WaitFor(() => records().Length >= 2, 5));
            // The alarm code must arrive before the recovery code.
            Assert.Equal(new[] { "1120 7", "3120 7" }, records());
            Assert.Equal("Подключено", program.Form.lbSurgardStatus.Text);
        }

        [Fact]
        public void AlarmWaitsInBufferWhileReceiverIsDown()
        {
            config.SendRecoveryEvent = false;
            Alarm("2A2B3C4D5E", "7102");
            // With no listener, the alarm has time to be stored in the buffer.
            Thread.Sleep(1000);

            // The undelivered event must be present in the buffer's thread-1 entries.
            Assert.Contains(new BufferManager(PathHelper.PathData, "Surgard.bsqlite").Get_ThreadIndex(1), d => d.Number == "7102");
            Assert.NotEqual("Подключено", program.Form.lbSurgardStatus.Text);
            receiver.Start();
            // Starting the receiver late must still deliver the buffered alarm.
            Assert.True(WaitFor(() => received.Any(p => p.Number == "7102" && p.Code == "1120"), 10));
        }

        [Fact]
        public void FailReportReachesReceiverWithItsCode()
        {
            config.SurgardCodePointFail = "1302";
            receiver.Start();
            Start(new ItemButton { IsMobileApp = false, Phone1 = "79005550101", Number = "7103" });

            // A report for the button's phone must reach the receiver as code 1302 with that
            // button's number and zone.
            AlarmMonitor.Instance.reportStatusManager.AddReport("79005550101");

            Assert.True(WaitFor(() => received.Any(p => p.Number == "7103" && p.Code == "1302" && p.Zone == "7"), 5));
        }
    }
}
