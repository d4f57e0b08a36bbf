using EVBEBEX.Protocols.BaseClasses;
using System;

namespace EVBEBEX.Protocols.OkoUkr
{
	/// <summary>
	/// Помощник прием пакетов
	/// </summary>
	public class PacketHelper
    {
		public static string[] DataSeparator(string value) => value.Replace("\n", "").Split(new string[] { "\x6\x13", "\x6" }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>
        /// Проверка пакетов приема
        /// </summary>
        /// <param name="value">Строка с пакетом данных</param>
        public static ItemMainPacket ParsePacket(string value)
        {
			try
			{
				string[] vs12 = value.Split(new string[] { "/DAT?" }, StringSplitOptions.None);

				string version = "NoVersion",
						number = HelpersMain.HexToInt(vs12[5]).ToString(),
						events = HelpersMain.NullDelete(vs12[0].Length > 8 ? vs12[0].Substring(vs12[0].Length - 8, 8) : vs12[0]),
						prefix = HelpersMain.HexToInt(vs12[1]).ToString(),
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
