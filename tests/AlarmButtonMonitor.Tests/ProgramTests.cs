/*
 * Tests of the whole program: settings migration, culture, restart through sudo, the
 * single-instance guard, windows and their lists. ProgramFixture points PathHelper at a fresh
 * temporary folder and gives the long-poll server a free port. It then builds FormMain on a
 * background thread that runs Application.Run, so other threads reach the window only through
 * Invoke. WaitFor, Select, ListHas and InNewDomain are shared helpers that ModemTests also uses.
 * InNewDomain stands in for a second start of the program: a static callback runs in a separate
 * AppDomain with statics of its own, and its input and result pass through the domain's data
 * slots.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using CYSANIX.ComputerProperties.Software;
using Xunit;

namespace AlarmButtonMonitor.Tests
{
    // The program in a temporary data folder: the main window is created, not shown, on a thread of its own running its messages
    public class ProgramFixture
    {
        public readonly string Folder;
        public FormMain Form;

        public ProgramFixture() : this(Path.Combine(Path.GetTempPath(), "abm-" + Guid.NewGuid().ToString("N"))) { }

        internal ProgramFixture(string folder)
        {
            // PathHelper is set before FormMain is built, so the program reads and writes only
            // this folder. Creating the backup folder also creates the data folder above it.
            Folder = folder;
            PathHelper.PathData = Folder;
            PathHelper.PathBackup = Folder + "/backup";
            Directory.CreateDirectory(PathHelper.PathBackup);

            // A free port keeps the long-poll server from clashing with anything already
            // listening.
            Factory.Resolve<CallbackAPI.LongPollServer>().ServerPort = ProtocolsTests.FreePort();

            var created = new ManualResetEvent(false);
            // Reading Handle forces the window and the three lists to create their handles on this
            // thread. They then belong to its message loop, and Invoke on them works although the
            // window is never shown.
            new Thread(() =>
            {
                Form = new FormMain();
                Form.Handle.ToString();
                Form.listButtons.Handle.ToString();
                Form.listAlarms.Handle.ToString();
                Form.listReports.Handle.ToString();
                // The event is set before Application.Run, which runs messages without a main form
                // until the thread ends. IsBackground lets the test process exit while that loop
                // still runs.
                created.Set();
                Application.Run();
            }) { IsBackground = true }.Start();
            created.WaitOne();
        }
    }

    // One program for every test class that runs it
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }

    [Collection("Program")]
    public class ProgramTests
    {
        private readonly ProgramFixture program;

        public ProgramTests(ProgramFixture fixture)
        {
            program = fixture;
            // Every test starts with PathData pointing at the fixture's folder.
            PathHelper.PathData = fixture.Folder;
        }

        internal static bool WaitFor(Func<bool> done, int seconds = 5)
        {
            // Checks every 50 ms, for up to seconds × 20 tries, then checks once more for the
            // result. With the default of 5, that is at most 100 sleeps of 50 ms, about 5 seconds,
            // and a condition that turns true after the last sleep still counts.
            for (int i = 0; i < seconds * 20 && !done(); i++)
                Thread.Sleep(50);
            return done();
        }

        // Runs the callback in an AppDomain of its own, as another start of the program; "data" goes in, "result" comes back
        internal static object InNewDomain(CrossAppDomainDelegate callback, object data = null)
        {
            // The new domain reuses the current setup, so it loads the same assemblies from the
            // same base directory.
            var domain = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("data", data);
            domain.DoCallBack(callback);
            // The result is read before the domain is unloaded, and it must be a value that can
            // cross domains, such as a string or a bool.
            object result = domain.GetData("result");
            AppDomain.Unload(domain);
            return result;
        }

        // Selects the button's row in the main window's list, once it is listed
        internal static void Select(ListView list, ItemButton button)
        {
            ListViewItem item = null;
            // The list fills asynchronously, so the row is waited for; it is matched by the
            // button's Index in the first column.
            Assert.True(WaitFor(() => (item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == button.Index.ToString())) != null));
            // Selection is changed on the list's own thread through Invoke.
            list.Invoke((Action)(() => item.Selected = true));
        }

        internal static bool ListHas(ListView list, string text)
        {
            // Every subitem is searched, the first column included, since SubItems starts with the
            // item's own text.
            return list.Items.Cast<ListViewItem>().Any(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == text));
        }

        [Fact]
        public void OldSettingsFileIsMigratedAndRemoved()
        {
            string old = Path.Combine(PathHelper.PathData, "AbmSettings.xml");
            // A settings file in the old XML format is written into the data folder.
            File.WriteAllText(old, "<Values><CompanyUid>42</CompanyUid><SoftwareKey>KEY</SoftwareKey><ServerPort>1070</ServerPort></Values>");

            // The private static MigrateOldSettings is called by reflection, and a new AppConfig
            // then reads the migrated values.
            typeof(FormMain).Assembly.GetType("AlarmButtonMonitor.Program")
                .GetMethod("MigrateOldSettings", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            var config = new AppConfig();
            config.Initialize(null);
            Assert.Equal(42, config.CompanyUid);
            Assert.Equal("KEY", (string)config.SoftwareKey);
            Assert.Equal(1070, config.ServerPort);
            // The old file must be removed once it has been migrated.
            Assert.False(File.Exists(old));
        }

        [Fact]
        public void CultureHoldsForEveryThread()
        {
            // The culture is set in a separate domain, so it does not carry over into other tests.
            Assert.Equal("ru-RU", InNewDomain(SetCultureAndReadItOnAPoolThread));
        }

        private static void SetCultureAndReadItOnAPoolThread()
        {
            // SetCulture runs on one thread that is then joined, and the culture is read on a pool
            // thread. The result shows the setting reaches threads other than the one that made
            // it.
            var main = new Thread(() => typeof(FormMain).Assembly.GetType("AlarmButtonMonitor.Program")
                .GetMethod("SetCulture", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            main.Start();
            main.Join();
            AppDomain.CurrentDomain.SetData("result", Task.Run(() => CultureInfo.CurrentCulture.Name).Result);
        }

        [Fact]
        public void RestartAsAdministratorRunsTheProgramWithItsArguments()
        {
            // a user who is not root, a sudo that prints what it is asked to run
            string folder = Path.Combine(Path.GetTempPath(), "abms-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The build output is copied into the folder so the program can run from there.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            // The fake sudo only echoes its arguments. The folder is placed first in PATH so this
            // script is found before any real sudo.
            File.WriteAllText(Path.Combine(folder, "sudo"), "#!/bin/sh\necho \"$@\"\n");
            Process.Start("chmod", "-R a+rwx " + folder).WaitForExit();
            // setpriv runs mono as user and group 65534 with no extra groups, so the program
            // starts as a user who is not root. HOME points at the writable folder.
            var start = new ProcessStartInfo("setpriv", $"--reuid=65534 --regid=65534 --clear-groups mono {folder}/AlarmButtonMonitor.exe -tray")
                { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["PATH"] = folder + ":" + start.EnvironmentVariables["PATH"];
            start.EnvironmentVariables["HOME"] = folder;

            string output = Process.Start(start).StandardOutput.ReadToEnd();

            // Trim drops echo's trailing newline. The last output must end with the program's path
            // and its -tray argument, as passed to sudo.
            Assert.EndsWith($"{folder}/AlarmButtonMonitor.exe -tray", output.Trim());
        }

        [Fact]
        public void PushIsShownOnTheMainWindowsThread()
        {
            var form = program.Form;
            // ShowPush is called from a pool thread, not from the window's thread.
            ThreadPool.QueueUserWorkItem(_ => form.pushManager.ShowPush(CYSANIX.SimplePush.ItemPush.Build(null).SetTitle("Тревожное сообщение").SetContent("Касса")));

            Form push = null;
            Assert.True(WaitFor(() => (push = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Тревожное сообщение")) != null));
            // InvokeRequired is asked on the main window's thread, so false means the popup's
            // handle belongs to that same thread.
            Assert.False((bool)form.Invoke((Func<bool>)(() => push.InvokeRequired)));
            push.Invoke((Action)push.Close);
        }

        [Fact]
        public void SelectButtonHintIsMadeOnTheMainWindowsThread()
        {
            var form = program.Form;
            // The private tabControl1 field is read by reflection to switch tabs.
            var tabs = (TabControl)typeof(FormMain).GetField("tabControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // shown, with no button selected: "Выбранная кнопка" in the open alarms tab, then in the open reports tab, shows the hint
            form.Invoke((Action)(() => { form.Show(); form.listButtons.SelectedItems.Clear(); tabs.SelectedIndex = 1; form.rdOnly.Checked = true; }));
            bool shown = WaitFor(() => form.lbAlarmObjectSelect.Visible);
            form.Invoke((Action)(() => { tabs.SelectedIndex = 2; form.rdReportOnly.Checked = true; }));
            // The two waits are combined with &=, so both hints must appear.
            shown &= WaitFor(() => form.lbReportObjectSelect.Visible);
            // a hint made on a pool thread takes every later load to that thread, which runs no messages
            var madeElsewhere = (bool[])form.Invoke((Func<bool[]>)(() => new[] { form.lbAlarmObjectSelect.InvokeRequired, form.lbReportObjectSelect.InvokeRequired }));
            // The filters, tab and visibility of the shared window are restored before any assert,
            // so later tests get it back unchanged.
            form.Invoke((Action)(() => { form.rdAll.Checked = true; form.rdReportAll.Checked = true; tabs.SelectedIndex = 0; form.Hide(); }));

            Assert.True(shown);
            Assert.Equal(new[] { false, false }, madeElsewhere);
        }

        [Fact]
        public void StoredAlarmsAndReportsAreListedAtStart()
        {
            // An alarm and a report are stored through the running monitor, in the fixture's
            // folder.
            AlarmMonitor.Instance.MAlarms.Add(new ItemAlarm { DeviceID = "0F0F0F0F0F" });
            AlarmMonitor.Instance.reportStatusManager.AddReport("79001999999", false);

            Assert.True((bool)InNewDomain(StartAgainInSameFolder, program.Folder));
        }

        // Another program started on the same data folder
        private static void StartAgainInSameFolder()
        {
            // A second fixture is built inside the new domain on the same folder, with its own
            // statics and window.
            var form = new ProgramFixture((string)AppDomain.CurrentDomain.GetData("data")).Form;
            // The stored alarm is listed as "? 0F0F0F0F0F", and the report's fourth column ends
            // with its phone number.
            AppDomain.CurrentDomain.SetData("result", WaitFor(() => ListHas(form.listAlarms, "? 0F0F0F0F0F") && form.listReports.Items.Cast<ListViewItem>().Any(i => i.SubItems[3].Text.EndsWith("79001999999"))));
        }

        [Fact]
        public void SecondInstanceIsRefused()
        {
            // A fresh name, so no earlier run holds it: the first call claims the name and the
            // second is refused.
            string name = "abm-" + Guid.NewGuid().ToString("N");

            Assert.True(RunningProcesses.BlockingRunProcces(name));
            Assert.False(RunningProcesses.BlockingRunProcces(name));
        }

        [Fact]
        public void WelcomeWindowTextsStandOutFromItsBackground()
        {
            // The welcome window is created and shown on the main window's thread through Invoke.
            var hello = (Form)program.Form.Invoke((Func<Form>)(() => { var form = new FormHello(); form.Show(); return form; }));
            // LinkLabel derives from Label, so link labels are excluded to keep only the plain
            // texts.
            var labels = hello.Controls.OfType<Label>().Where(l => !(l is LinkLabel)).ToList();
            hello.Invoke((Action)hello.Close);

            // Exactly two plain labels are expected, and neither may use the window's background
            // colour as its text colour.
            Assert.Equal(2, labels.Count);
            Assert.DoesNotContain(labels, l => l.ForeColor == hello.BackColor);
        }

        [Fact]
        public void StartEventReachesEventsList()
        {
            Assert.True(WaitFor(() => ListHas(program.Form.listEvents, "Запуск программы")));
        }

        [Fact]
        public void AddedButtonIsListedAndKeptAfterRestart()
        {
            var button = new ItemButton { ButtonID = "0A1B2C3D4E", Name = "Касса" };

            // The button is added through the running monitor; it must then appear in the window's
            // list.
            Assert.True(AlarmMonitor.Instance.MButtons.AddButton(button));

            Assert.True(WaitFor(() => ListHas(program.Form.listButtons, "0A1B2C3D4E")));
            // A fresh manager on a fresh repository reads the stored buttons, which shows the
            // button was saved.
            Assert.Contains(new ButtonsManager(new ButtonsRepository()).Buttons, b => b.ButtonID == "0A1B2C3D4E" && b.Name == "Касса");
        }
    }
}
