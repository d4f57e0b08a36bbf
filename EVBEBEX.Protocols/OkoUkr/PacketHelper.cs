/*
 * Splits raw text received from a connection into separate packets and parses each one into an
 * ItemMainPacket. Both methods are static, keep no state, and are meant to be called in turn: the
 * splitter first, then the parser on each piece.
 */
using EVBEBEX.Protocols.BaseClasses;
using System;

namespace EVBEBEX.Protocols.OkoUkr
{
	/// <summary>
	/// Помощник прием пакетов
	/// </summary>
	public class PacketHelper
    {
		/// <summary>
		/// Newlines are removed first, then the text is split on either control sequence. The
		/// two-character separator is listed first so it is matched before the single character.
		/// Empty pieces are dropped.
		/// </summary>
		public static string[] DataSeparator(string value) => value.Replace("\n", "").Split(new string[] { "\x6\x13", "\x6" }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>
        /// Проверка пакетов приема
        /// </summary>
        /// <param name="value">Строка с пакетом данных</param>
        public static ItemMainPacket ParsePacket(string value)
        {
			try
			{
				// A packet needs at least six "/DAT?"-separated fields, or the indexing below
				// throws and the method returns null.
				string[] fields = value.Split(new string[] { "/DAT?" }, StringSplitOptions.None);

				string version = "NoVersion",
						number = HelpersMain.HexToInt(fields[5]).ToString(),
						events = HelpersMain.NullDelete(fields[0].Length > 8 ? fields[0].Substring(fields[0].Length - 8, 8) : fields[0]),
						prefix = HelpersMain.HexToInt(fields[1]).ToString(),
						precence = "0",
						section = "0";

				return new ItemMainPacket(version, number, events, prefix, precence, section);
			}
			catch
			{
				return null;
			}
        }
	}
}
