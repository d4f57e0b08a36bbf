/*
 * Parses one item of a text-mode message listing into storage index, category, sender and decoded
 * text. The first line is a comma-separated header, and its first three fields, with quotes
 * removed, give Index, Category and Phone. The rest is treated as UCS2 hex and decoded by
 * UCS2ToString, which returns its input unchanged if decoding fails. build wraps the constructor
 * so that malformed input yields null instead of an exception.
 */
using System;
using System.Linq;
using System.Text;

namespace CYSANIX.GSM.Messages
{
    /// <summary>
    /// Элемент входящего сообщения
    /// </summary>
    public class MessageIn
    {
        /// <summary>
        /// Kept as a string because the terminal passes it straight to CMGD, which deletes the
        /// message once it has been reported.
        /// </summary>
        internal string Index { get; private set; } = "0";
        /// <summary>
        /// Тип сообщения
        /// </summary>
        public string Category { get; private set; } = string.Empty;
        /// <summary>
        /// Номер отправителя
        /// </summary>
        public string Phone { get; private set; } = string.Empty;
        /// <summary>
        /// Тест сообщения
        /// </summary>
        public string Message { get; private set; } = string.Empty;
        /// <summary>
        /// Сырое содержимое сообщения в текстовом варианте
        /// </summary>
        public string RawData { get; private set; } = string.Empty;

        private MessageIn() { }
        internal MessageIn(string value)
        {
            // The header is the first line, whatever line ending is used.
            string header = value.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).FirstOrDefault();
            // Split on every comma with no quote handling. A header with fewer than three fields
            // throws here, and build catches it.
            string[] parse = header.Split(new string[] { "," }, StringSplitOptions.None);
            Index = parse[0].Replace("\"", "");
            Category = parse[1].Replace("\"", "");
            // Both quotes and any plus sign are removed from the sender number.
            Phone = parse[2].Replace("\"", "").Replace("+", "");
            // Replace removes every occurrence of the header text, then surrounding CR, LF and
            // spaces are trimmed before decoding.
            Message = UCS2ToString(value.Replace(header, "").Trim(new char[] { '\r', '\n', ' ' }));
            RawData = value;
        }

        public static MessageIn build(string value)
        {
            try
            {
                return new MessageIn(value);
            }
            catch
            {
                return null;
            }
        }
        internal static string UCS2ToString(string value)
        {
            try
            {
                // Takes the hex digits in pairs, so "0041" gives bytes 00 and 41. An odd length
                // makes the last Substring throw, and the input is returned as it is.
                byte[] array = (from x in Enumerable.Range(0, value.Length)
                                where x % 2 == 0
                                select Convert.ToByte(value.Substring(x, 2), 16)).ToArray();
                // Swaps each byte pair from big-endian into the little-endian order
                // UnicodeEncoding reads: 00 41 becomes 41 00, which decodes to "A".
                for (int i = 0; i < array.Length; i += 2)
                {
                    byte b = array[i + 1];
                    array[i + 1] = array[i];
                    array[i] = b;
                }
                return new UnicodeEncoding().GetString(array);
            }
            catch 
            {
                return value;
            }
        }
    }
}
