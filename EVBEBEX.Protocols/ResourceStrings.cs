using System.Collections.Generic;

namespace EVBEBEX.Protocols
{
    /// <summary>
    /// Строки сборки по номеру; номер - смещение строки в таблице, следующий номер = номер + 4 + 2 * длина
    /// </summary>
    internal static class ResourceStrings
    {
        /// <summary>
        /// Keys follow the summary rule: "18" at 66 has length 2, so the next key is 66 + 4 + 2 * 2
        /// = 74.
        /// </summary>
        private static readonly Dictionary<int, string> Strings = new Dictionary<int, string>
        {
            { 0, "0" },
            // Замена первого символа кода события: E -> 1, R -> 3
            { 18, "E" }, { 24, "1" }, { 30, "R" }, { 36, "3" },
            // Surgard: начало записи, коды протокола, формат записи
            { 60, "5" }, { 66, "18" }, { 74, "98" }, { 82, "5{0}{1} 18{2}{3}{4}{5}" },
            // CerberIP: проверка связи, событие, ответ, коды ответов на команды
            { 836, "H" }, { 842, "EV" }, { 850, "AN" }, { 858, "AR" }, { 866, "DA" }, { 874, "ON" }, { 882, "OF" },
            { 890, "Неизвестный вид записи" },
            { 1136, "127.0.0.1" }, { 1158, " : " }, { 1168, "Ошибка разбора посылки: " }
        };

        public const string Message4667 = "Ошибка приема данных: ";

        public static string GetString(int id)
        {
            // An id that is not in the table throws KeyNotFoundException.
            return Strings[id];
        }
    }
}
