/*
 * Two static helpers for process start-up: one starts a program elevated, the other claims a named
 * single-instance lock. The lock is a byte-range lock on a file in the temp folder. Its stream is
 * kept in the static dictionary, guarded by locking that dictionary, and is never released, so the
 * lock lasts for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;

namespace CYSANIX.ComputerProperties.Software
{
    public static class OS
    {
        // Администратор Windows; под Mono в Linux - root
        public static bool UserIsAdministartor()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }

    public static class RunningProcesses
    {
        // Файлы блокировки, удерживаемые до конца процесса
        private static readonly Dictionary<string, FileStream> blocks = new Dictionary<string, FileStream>();

        // Запуск с правами администратора (в Linux - через sudo)
        public static void RunAsAdmin(string file, string args)
        {
            // On Unix the quoted file is run through sudo. Elsewhere the runas verb asks Windows
            // for elevation, which works only with UseShellExecute.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("sudo", $"\"{file}\" {args}");
            else
                Process.Start(new ProcessStartInfo(file, args) { Verb = "runas", UseShellExecute = true });
        }

        // true для первого экземпляра с этим именем, false пока работает другой
        public static bool BlockingRunProcces(string name)
        {
            lock (blocks)
            {
                // A name this process already holds gives false without touching the file.
                if (blocks.ContainsKey(name))
                    return false;

                // FileShare.ReadWrite lets a second process open the same file (for example
                // app.lock in the temp folder for name app), so a conflict shows up in Lock rather
                // than when the file is opened.
                var file = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"),
                    FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    // Locking the first byte throws IOException while another process holds it;
                    // the stream is then closed and false is returned.
                    file.Lock(0, 1);
                }
                catch (IOException)
                {
                    file.Dispose();
                    return false;
                }

                blocks[name] = file;
                return true;
            }
        }
    }
}
