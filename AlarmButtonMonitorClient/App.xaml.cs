/*
 * Sets the thread culture and then lets only one copy of the program run, using a named system
 * mutex. The first process builds and runs the WPF application; any later process shows a warning
 * and exits.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace AlarmButtonMonitorClient {
    public partial class App : Application {
        private const string MutexName = "MUTEX_NAME";
        private const string CultureName = "CULTURE_NAME";
        private const string AlreadyRunningText = "ALREADY_RUNNING_TEXT";
        private const string AlreadyRunningCaption = "ALREADY_RUNNING_CAPTION";

        /// <summary>
        /// Held in a static field so the mutex stays referenced while the application runs.
        /// </summary>
        private static Mutex _instanceMutex;

        private static bool IsFirstInstance() {
            bool createdNew;
            // createdNew is true only when no mutex with this name existed yet, so a second
            // process gets false.
            _instanceMutex = new Mutex(true, MutexName, out createdNew);
            return createdNew;
        }

        [STAThread]
        public static void Main() {
            // Set before the application is built so that windows and formatting use this culture.
            var culture = new CultureInfo(CultureName);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            if (IsFirstInstance()) {
                var app = new App();
                app.InitializeComponent();
                app.Run();
                return;
            }

            MessageBox.Show(AlreadyRunningText, AlreadyRunningCaption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            Environment.Exit(0);
        }
    }
}
