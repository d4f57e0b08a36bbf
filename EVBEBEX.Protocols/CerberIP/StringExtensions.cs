/*
 * Builds command strings and turns them into ASCII bytes. Command joins a looked-up prefix, the
 * object number passed through HelpersMain.NullAdd with 8, a looked-up command string and any
 * parameters. Each public Build method only picks the lookup number and the parameter order. Where
 * a section is given, it goes before the user.
 */
using System.Text;

namespace EVBEBEX.Protocols.CerberIP
{
    /// <summary>
    /// Сборка посылок CerberIP: команда = префикс ответа, номер объекта (8), код команды, параметры;
    /// объект отвечает записью с тем же кодом
    /// </summary>
    internal static class StringExtensions
    {
        public static byte[] ToBytes(this string value)
        {
            // Encoding.ASCII replaces any character outside ASCII with '?'.
            return Encoding.ASCII.GetBytes(value);
        }

        public static string ConcatStrings(params string[] values)
        {
            // string.Concat treats null elements as empty strings.
            return string.Concat(values);
        }

        private static string Command(int code, string number, params string[] values)
        {
            // The parts are joined with no separators or terminator.
            return ConcatStrings(PacketParser.LookupString(850), HelpersMain.NullAdd(number, 8), PacketParser.LookupString(code), ConcatStrings(values));
        }

        public static string BuildArmCommand(string number, string user) => Command(858, number, user);

        public static string BuildArmCommandWithSection(string number, string section, string user) => Command(858, number, section, user);

        public static string BuildDisarmCommand(string number, string user) => Command(866, number, user);

        public static string BuildDisarmCommandWithSection(string number, string section, string user) => Command(866, number, section, user);

        public static string BuildOutOnCommand(string number, string out_number) => Command(874, number, out_number);

        public static string BuildOutOffCommand(string number, string out_number) => Command(882, number, out_number);
    }
}
