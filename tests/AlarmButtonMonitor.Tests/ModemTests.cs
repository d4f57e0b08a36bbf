/*
 * Integration tests that feed raw modem replies into the running program's ModemController and
 * read the results at AlarmMonitor. The controller's private Terminal fields are reached by
 * reflection: calls are fed to _Alarm and SMS lists to _Point. Each test then polls AlarmMonitor's
 * alarms, events and reports with WaitFor. The Program collection gives every test the same
 * fixture, main window and AlarmMonitor.Instance, so each test adds a phone number of its own,
 * since added buttons stay for later tests.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.GsmModem;
using CYSANIX.GSM;
using CYSANIX.GSM.Data;
using Xunit;
using static AlarmButtonMonitor.Tests.ProgramTests;

namespace AlarmButtonMonitor.Tests
{
    // Modem replies fed into the controller's own terminals, results read at AlarmMonitor
    [Collection("Program")]
    public class ModemTests
    {
        private readonly AlarmMonitor monitor = AlarmMonitor.Instance;
        private readonly FormMain form;

        public ModemTests(ProgramFixture fixture)
        {
            // The window comes from the shared fixture, so state changed on it must be put back
            // for later tests.
            form = fixture.Form;
            // the monitor subscribes to the modems and applies their settings 3 s after start
            Assert.True(WaitFor(() => Field("OnReceivePoint") != null, 10));
            Thread.Sleep(200);
        }

        /// <summary>
        /// Flags selects private instance fields of ModemController.
        /// </summary>
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        private object Field(string name) => typeof(ModemController).GetField(name, Flags).GetValue(monitor.ModemController);

        /// <summary>
        /// The event list is copied with ToArray before the search, so the search runs over a
        /// snapshot rather than over the monitor's live list.
        /// </summary>
        private bool HasEvent(string description, string name) => monitor.MEvents.Events.ToArray().Any(e => e.Description == description && e.ObjectName == name);

        /// <summary>
        /// The named field is cast to Terminal and given the reply as ASCII bytes, as if it had
        /// come from the serial port.
        /// </summary>
        private void Receive(string terminal, string reply) => ((Terminal)Field(terminal)).Receive(Encoding.ASCII.GetBytes(reply));

        private ItemButton AddPhone(string phone, bool point)
        {
            // A phone button rather than a mobile-app one; PointReport decides whether its SMS
            // counts as a control-point report.
            var button = new ItemButton { IsMobileApp = false, Phone1 = phone, Name = "Склад", PointReport = point };
            // AddPhone must succeed, which needs a number not already used by another test.
            Assert.True(monitor.MButtons.AddPhone(button));
            return button;
        }

        [Fact]
        public void CallOnModem1RaisesOneAlarmAndUnknownPhoneEvent()
        {
            var button = AddPhone("79001230001", false);
            // the alarms tab shows the selected button's alarms only
            Select(form.listButtons, button);
            // The result is kept in listed and the filter is put back to rdAll before the assert.
            // That way the shared window is restored even when the wait fails.
            form.Invoke((Action)(() => form.rdOnly.Checked = true));
            string ring = "\r\nRING\r\n\r\n+CLIP: \"+{0}\",145,\"\",0,\"\",0\r\n";

            Receive("_Alarm", string.Format(ring, "79001230001"));
            // One call from a known number must give exactly one alarm and a call event named
            // after the button and its number.
            Assert.True(WaitFor(() => monitor.MAlarms.GetList("79001230001").Count == 1 && HasEvent("Звонок на СМС-ПУЛЬТ", "Склад (79001230001)")));
            bool listed = WaitFor(() => ListHas(form.listAlarms, "Склад (79001230001)"));
            form.Invoke((Action)(() => form.rdAll.Checked = true));
            Assert.True(listed);

            // A second call from the same number must not add a second alarm. A call from an
            // unknown number only raises an event that carries the number in both its description
            // and its object name.
            Receive("_Alarm", string.Format(ring, "79001230001"));
            Receive("_Alarm", string.Format(ring, "79009999999"));
            Assert.True(WaitFor(() => HasEvent("Неизвестный номер: 79009999999", "Номер: 79009999999")));
            Assert.Single(monitor.MAlarms.GetList("79001230001"));
        }

        [Fact]
        public void SmsOnModem2StoresReportAndPointTime()
        {
            var button = AddPhone("79001230002", true);

            // An SMS list with one message from the point phone is fed to the second modem.
            Receive("_Point", "\r\n+CMGL: 1,\"REC UNREAD\",\"+79001230002\",,\"24/01/01,10:00:00+04\"\r\n0041004C0041\r\n\r\nOK\r\n");

            Assert.True(WaitFor(() => HasEvent("SMS по контрольной точке", "Склад (79001230002)")));
            Assert.Contains(monitor.reportStatusManager.Reports, r => r.Phone == "79001230002" && !r.IsFail);
            // A fresh repository reads the stored point time, so a non-null LastReport shows the
            // report time was saved.
            Assert.NotNull(new ButtonsRepository().GetPointTimeBtnId(button.Index).LastReport);
        }

        [Fact]
        public void RegistrationPollRaisesConnectedAndDisconnected()
        {
            // the fixture's main window has no message loop: its balloon handler would stall the poll, so only the monitor listens
            var changeState = typeof(ModemController).GetField("OnChangeState", Flags);
            changeState.SetValue(monitor.ModemController, ((Delegate)changeState.GetValue(monitor.ModemController)).GetInvocationList().First(d => d.Target == monitor));
            // The private _enableAlarm flag is set to true before the registration replies are
            // fed.
            typeof(ModemController).GetField("_enableAlarm", Flags).SetValue(monitor.ModemController, true);
            // Counts events for "Modem 1" by description. The disconnect count taken first is a
            // baseline, since earlier activity may already have logged some.
            Func<string, int> count = d => monitor.MEvents.Events.ToArray().Count(e => e.Description == d && e.ObjectName.StartsWith("Modem 1"));
            int disconnected = count("Отключен модем");

            // Status 1 must give one "connected" event within 20 seconds; status 0 must then add
            // one "disconnected" event.
            Registration("1");
            Assert.True(WaitFor(() => count("Подключен модем") == 1, 20));
            Registration("0");
            Assert.True(WaitFor(() => count("Отключен модем") == disconnected + 1, 10));
        }

        // the modem's answer to AT+CREG?
        private void Registration(string status)
        {
            // The queue is cleared so AT+CREG? becomes the head command. It is marked as sent, and
            // the reply fed after it is taken as its answer.
            var terminal = (Terminal)Field("_Alarm");
            terminal.DataManager.ClearCommand();
            terminal.DataManager.SetCommand(ItemCommand.RegStatus_Q());
            terminal.DataManager.GetCommand().GetToSend = true;
            Receive("_Alarm", "\r\n+CREG: 0," + status + "\r\n\r\nOK\r\n");
        }
    }
}
