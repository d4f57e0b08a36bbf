/*
 * Runs the startup sequence for a Windows Forms application and picks which window to open. The
 * culture is set first. The elevation and single-instance checks come next, and either can end the
 * process before any folder, setting or window is touched. Data folders and settings migration are
 * handled before AppConfig is first queried in Main. Then either the first-run form or the main
 * form runs the message loop.
 */
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using CYSANIX.ComputerProperties.Software;
using GMap.NET.MapProviders;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace AlarmButtonMonitor
{
    internal static class Program
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        private static void Main(string[] args)
        {
            SetCulture();
            RestartAsAdministratorIfNeeded(args);
            CreateDataFolders();
            MigrateOldSettings();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // GMapProvider.WebProxy is a static setting, so map requests made by any form go
            // through the system proxy with the current user's credentials.
            GMapProvider.WebProxy = System.Net.WebRequest.GetSystemWebProxy();
            GMapProvider.WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;

            // The first-run form opens only when no company is stored and NotAnswerReg is false.
            // Returning here means the main form is never created in that run.
            if (!AppConfig.Instance().IssetCompany() && !AppConfig.Instance().NotAnswerReg)
            {
                WriteEventLog(Strings.Get(14826));
                Application.Run(new FormHello());
                return;
            }

            FormMain form = new FormMain();
            // Each argument is compared with a single value. Every matching argument starts the
            // form hidden in the tray, and every other argument writes a different log entry, so
            // an empty args array logs nothing.
            foreach (string arg in args)
            {
                if (arg == Strings.Get(14600))
                {
                    // The state from before minimizing is stored so it stays available after the
                    // window is sent to the tray.
                    form.LastFormState = form.WindowState;
                    form.WindowState = FormWindowState.Minimized;
                    form.ShowInTaskbar = false;
                    form.trayIcon.Visible = true;
                    form.trayIcon.ShowBalloonTip(2000, form.Text, Strings.Get(14614), ToolTipIcon.Info);
                    WriteEventLog(Strings.Get(14688));
                }
                else
                {
                    WriteEventLog(Strings.Get(14756));
                }
            }
            Application.Run(form);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteEventLog(string message)
        {
            // Any event log failure, such as an unregistered source or missing rights, is
            // swallowed so that logging can never stop startup.
            try
            {
                using (EventLog log = new EventLog(Strings.Get(14910)))
                {
                    log.Source = Strings.Get(14936);
                    log.WriteEntry(message, EventLogEntryType.Information);
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetCulture()
        {
            // Setting the default cultures as well as the current thread's culture makes threads
            // created later use the same culture.
            CultureInfo culture = new CultureInfo(Strings.Get(14976));
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RestartAsAdministratorIfNeeded(string[] args)
        {
            // This is skipped under a debugger. Otherwise a non-admin start launches an elevated
            // copy with the same arguments, and this process exits with code 0.
            if (!Debugger.IsAttached && !OS.UserIsAdministartor())
            {
                string fileName = Process.GetCurrentProcess().MainModule.FileName;
                string arguments = args.Length != 0 ? string.Join(Strings.Get(4336), args) : "";
                // Под Mono процесс - это среда выполнения: программа передаётся ей первым аргументом
                if (Type.GetType("Mono.Runtime") != null)
                    arguments = "\"" + System.Reflection.Assembly.GetEntryAssembly().Location + "\" " + arguments;
                RunningProcesses.RunAsAdmin(fileName, arguments);
                Environment.Exit(0);
            }

            // The single-instance check runs only in a process that is already elevated, or when a
            // debugger is attached. If it fails, the log text is picked by whether arguments were
            // passed, then a warning is shown and the process exits.
            if (!RunningProcesses.BlockingRunProcces(Strings.Get(14936)))
            {
                WriteEventLog(string.Concat(Strings.Get(14990), args != null && args.Length != 0 ? Strings.Get(15068) : Strings.Get(15038)));
                MessageBox.Show(Strings.Get(15114), Strings.Get(15290), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Environment.Exit(0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateDataFolders()
        {
            PathHelper.IssetPath(PathHelper.PathData, true);
            PathHelper.IssetPath(PathHelper.PathBackup, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MigrateOldSettings()
        {
            MigrateSettings migrate = new MigrateSettings();
            Values values;
            // Migration continues only when old values are found, and a null result aborts it. The
            // old settings are deleted only after the new config is written, so if Write throws,
            // they are kept.
            if (!migrate.TryCheckToMigrate(out values))
            {
                return;
            }

            AppConfig config = migrate.Migrate(values);
            if (config == null)
            {
                return;
            }

            config.Write();
            migrate.Delete();
        }
    }
}
