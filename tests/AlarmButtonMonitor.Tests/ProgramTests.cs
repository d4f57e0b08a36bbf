using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using CYSANIX.ComputerProperties.Software;
using Xunit;

namespace AlarmButtonMonitor.Tests
{
    // The program in a temporary data folder: the main window is created, not shown, on a thread of its own running its messages
    public class ProgramFixture
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "abm-" + Guid.NewGuid().ToString("N"));
        public FormMain Form;

        public ProgramFixture()
        {
            // the autorun key the settings dialog reads (Mono keeps the registry under ~/.mono, at first without it)
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Close();
            PathHelper.PathData = Folder;
            PathHelper.PathBackup = Folder + "/backup";
            Directory.CreateDirectory(PathHelper.PathBackup);

            Factory.Resolve<CallbackAPI.LongPollServer>().ServerPort = ProtocolsTests.FreePort();

            var created = new ManualResetEvent(false);
            new Thread(() =>
            {
                Form = new FormMain();
                Form.Handle.ToString();
                Form.listButtons.Handle.ToString();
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
            PathHelper.PathData = fixture.Folder;
        }

        internal static bool WaitFor(Func<bool> done, int seconds = 5)
        {
            for (int i = 0; i < seconds * 20 && !done(); i++)
                Thread.Sleep(50);
            return done();
        }

        internal static bool ListHas(ListView list, string text)
        {
            return list.Items.Cast<ListViewItem>().Any(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == text));
        }

        [Fact]
        public void OldSettingsFileIsMigratedAndRemoved()
        {
            string old = Path.Combine(PathHelper.PathData, "AbmSettings.xml");
            File.WriteAllText(old, "<Values><CompanyUid>42</CompanyUid><SoftwareKey>KEY</SoftwareKey><ServerPort>1070</ServerPort></Values>");

            typeof(FormMain).Assembly.GetType("AlarmButtonMonitor.Program")
                .GetMethod("MigrateOldSettings", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            var config = new AppConfig();
            config.Initialize(null);
            Assert.Equal(42, config.CompanyUid);
            Assert.Equal("KEY", (string)config.SoftwareKey);
            Assert.Equal(1070, config.ServerPort);
            Assert.False(File.Exists(old));
        }

        [Fact]
        public void SecondInstanceIsRefused()
        {
            string name = "abm-" + Guid.NewGuid().ToString("N");

            Assert.True(RunningProcesses.BlockingRunProcces(name));
            Assert.False(RunningProcesses.BlockingRunProcces(name));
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

            Assert.True(AlarmMonitor.Instance.MButtons.AddButton(button));

            Assert.True(WaitFor(() => ListHas(program.Form.listButtons, "0A1B2C3D4E")));
            Assert.Contains(new ButtonsManager(new ButtonsRepository()).Buttons, b => b.ButtonID == "0A1B2C3D4E" && b.Name == "Касса");
        }
    }
}
