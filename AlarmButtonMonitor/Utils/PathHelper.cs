/*
 * Builds the application, data and backup paths once from the base directory when the class is
 * first used, and offers a directory check that can also create the folder.
 */
using System;
using System.IO;

namespace AlarmButtonMonitor.Utils
{
    public class PathHelper
    {
        private static readonly string AppPath;
        public static string PathApp { get { return AppPath; } }

        public static string PathData;
        public static string PathBackup;

        public static bool IssetPath(string value, bool creat = false)
        {
            var isset = Directory.Exists(value);

            if (!isset)
            {
                if (creat)
                    Directory.CreateDirectory(value);
            }

            // Reports whether the folder existed before the call, so it returns false even after
            // creat has just made it.
            return isset;
        }

        static PathHelper()
        {
            AppPath = AppDomain.CurrentDomain.BaseDirectory
                .TrimEnd("/".ToCharArray()) + "/" + AppDomain.CurrentDomain.FriendlyName;

            // Trimming the trailing slash keeps a single separator, e.g. "/opt/app/" becomes
            // "/opt/app/app_data".
            PathData = AppDomain.CurrentDomain.BaseDirectory.TrimEnd("/".ToCharArray()) + "/app_data";
            PathBackup = AppDomain.CurrentDomain.BaseDirectory.TrimEnd("/".ToCharArray()) + "/backup";
        }
    }
}
