using System;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.MapProviders;

namespace AlarmButtonMonitor
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            GMapProvider.WebProxy = System.Net.WebRequest.GetSystemWebProxy();
            GMapProvider.WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            Application.Run(new AlarmButtonMonitor());
        }
    }
}
