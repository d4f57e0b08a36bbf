/*
 * Gives the local machine's network name, read from the environment on every call.
 */
using System;

namespace CYSANIX.ComputerProperties
{
    public static class Medod
    {
        // Сетевое имя компьютера
        public static string localNameComputer()
        {
            return Environment.MachineName;
        }
    }
}
