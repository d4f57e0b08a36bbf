/*
 * Checks the settings dialog, backups, autorun and the dialog's digit-only boxes against the
 * shared program fixture. Saved settings are read back with a fresh AppConfig, and the running
 * services are checked to take up the new key and port. The backup is written by the running
 * program, restored by another one in a new AppDomain with its own empty folder, and read by
 * switching PathHelper.PathData to that folder for a moment. Settings that would change the other
 * tests are set back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Services;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using Xunit;
using static AlarmButtonMonitor.Tests.ProgramTests;

namespace AlarmButtonMonitor.Tests
{
    [Collection("Program")]
    public class ConfigTests
    {
        public ConfigTests(ProgramFixture fixture)
        {
            // Data paths point at the running program's folder.
            PathHelper.PathData = fixture.Folder;
        }

        // The settings dialog shown, its message boxes answered as they come
        private static FormConfig ShowConfig()
        {
            var form = new FormConfig();
            var answer = new System.Windows.Forms.Timer { Interval = 100 };
            // Every 100 ms on the form's thread, closes each modal window other than the dialog,
            // so message boxes from saves do not block the test.
            answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != form).ToList().ForEach(f => f.Close());
            answer.Start();
            // Stopped with the dialog so it does not go on closing the windows of other tests.
            form.FormClosed += (s, e) => answer.Dispose();
            form.Show();
            return form;
        }

        [Fact]
        public void SettingsAreSavedAndServicesRestartedWithThem()
        {
            // the program's own start of its services has run
            var monitor = AlarmMonitor.Instance;
            Assert.True(WaitFor(() => monitor.Client.StatusStart));
            AppConfig.Instance().SendSurgard = false; // its codes are not filled in here
            var form = ShowConfig();
            form.txtCompanyUid.Text = "77";
            form.txtSoftwareKey.Text = "KEY77";
            form.btnCloudSave.PerformClick();
            form.tabControl1.SelectedIndex = 2;
            form.txtServerHost.Text = "localhost";
            form.txtServerPort.Text = "1070";
            form.btnSetupOutServSave.PerformClick();
            form.tabControl1.SelectedIndex = 1;
            form.cmbComPortsPoint.Text = "COM4";
            form.cmbComSpeed2.Text = "115200";
            form.btnModemSave2.PerformClick();
            form.tabControl1.SelectedIndex = 3;
            form.chkAlarmSound.Checked = form.chkAlarmPush.Checked = form.chkTopWindow.Checked = true;
            // The copy button fills txtKeyApi with the key and puts it on the clipboard as well.
            form.btnCopyKeyApi.PerformClick();
            string key = form.txtKeyApi.Text;
            form.Close();

            var saved = new AppConfig();
            // A fresh instance reads back what was written, not the shared instance's memory.
            saved.Initialize(null);
            Assert.Equal(new object[] { 77, "KEY77", "localhost", 1070, "COM4", 115200, true, true, true },
                new object[] { saved.CompanyUid, (string)saved.SoftwareKey, saved.ServerHost, saved.ServerPort, saved.ComPort2, saved.ComSpeed2, saved.SoundAlarm, saved.AlarmPush, saved.TopWindow });
            Assert.Equal(saved.GetKeyApi(), key);
            Assert.Equal(key, Clipboard.GetText());
            // The API server takes the new key and the Surgard client the new port.
            Assert.True(WaitFor(() => monitor.ServerApi.AuthKey == key && monitor.SurgardClient.ServerPort == 1070));
            AppConfig.Instance().AlarmPush = AppConfig.Instance().SoundAlarm = AppConfig.Instance().TopWindow = false; // no pop-ups in the other tests
        }

        [Fact]
        public void BackupIsRestoredIntoEmptyDataFolder()
        {
            var buttons = AlarmMonitor.Instance.MButtons;
            Assert.True(buttons.AddButton(new ItemButton { IsMobileApp = false, Phone1 = "79110001122", Name = "Склад", PointReport = true }));
            // A point time exists once a button with PointReport is added, so it is edited here
            // rather than created.
            var point = buttons.GetPointTime(buttons.GetPhone("79110001122").Index);
            point.IsControl = true;
            point.Days = "1,3,5";
            point.TimeStart = 480;
            buttons.EditPointTime(point);
            AppConfig.Instance().ServerHost = "pcn.local";

            // a backup that can't be written is not taken for one
            string backups = PathHelper.PathBackup;
            DateTime stamp = AppConfig.Instance().BackupTimeStamp;
            // A folder that does not exist, so the backup can't be written and the time stamp must
            // stay as it was.
            PathHelper.PathBackup = Path.Combine(backups, "missing");
            Utils.Factory.Resolve<BackupService>().ExecuteBackup();
            PathHelper.PathBackup = backups;
            Assert.Equal(stamp, AppConfig.Instance().BackupTimeStamp);

            Utils.Factory.Resolve<BackupService>().ExecuteBackup();

            // Single means the failed attempt left no backup file; the path goes to the new domain
            // as its "data".
            string restoredFolder = (string)InNewDomain(RestoreInNewProgram, Directory.GetFiles(PathHelper.PathBackup, "*.backup").Single());
            string folder = PathHelper.PathData;
            // Switched only while a fresh manager and AppConfig read the restored folder, then set
            // back.
            PathHelper.PathData = restoredFolder;
            var restored = new ButtonsManager(new ButtonsRepository());
            var settings = new AppConfig();
            settings.Initialize(null);
            PathHelper.PathData = folder;

            var button = restored.GetPhone("79110001122");
            Assert.Equal("Склад", button.Name);
            var restoredPoint = restored.PointTimes.Single(p => p.ButtonID == button.Index);
            Assert.Equal(new object[] { true, "1,3,5", 480 }, new object[] { restoredPoint.IsControl, restoredPoint.Days, restoredPoint.TimeStart });
            Assert.Equal("pcn.local", settings.ServerHost);
        }

        // Another program in its own empty data folder restores the backup
        private static void RestoreInNewProgram()
        {
            var program = new ProgramFixture();
            AlarmMonitor.Instance.GetBackup((string)AppDomain.CurrentDomain.GetData("data"));
            AppDomain.CurrentDomain.SetData("result", program.Folder);
        }

        [Fact]
        public void AutorunIsSetAndClearedOnAMachineWithoutTheRunKey()
        {
            // Whether autorun reads as set after setting it, and then after clearing it.
            Assert.Equal(new[] { true, false }, (bool[])InNewDomain(AutorunWithoutRunKey));
        }

        // Mono's registry has no Run key until something creates it
        private static void AutorunWithoutRunKey()
        {
            // With false, no exception is thrown when the key is already missing.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\Run", false);
            var config = new AppConfig();
            config.AutoloadSet(true);
            bool set = config.AutoloadCheck();
            config.AutoloadSet(false);
            AppDomain.CurrentDomain.SetData("result", new[] { set, config.AutoloadCheck() });
        }

        [Fact]
        public void CodeAndPhoneBoxesKeepTheirDigits()
        {
            var form = ShowConfig();
            form.txtCodeAlarm.Text = "1a2-b34 5";
            // Letters, dashes and spaces are dropped as the text is set.
            Assert.Equal("1234", form.txtCodeAlarm.Text);
            form.txtPhoneAlarm.Text = "8 (900) 123-45-67";
            // Brackets, spaces and dashes go, and the leading 8 becomes 7.
            Assert.Equal("79001234567", form.txtPhoneAlarm.Text);
            form.Close();
        }
    }
}
