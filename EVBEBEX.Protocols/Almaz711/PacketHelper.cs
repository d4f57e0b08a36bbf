/*
 * Splits raw text into pieces at the 0x10 character and expands a parsed packet into one message
 * item per code, each carrying the packet's start code, channel and number.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EVBEBEX.Protocols.Almaz711
{
    public class PacketHelper
    {
        /// <summary>
        /// Empty pieces are removed, so adjacent separators produce no blank entries.
        /// </summary>
        public static string[] DataSeparator(string value)
            => value.Split(Encoding.ASCII.GetChars(new byte[] { 0x10 }), StringSplitOptions.RemoveEmptyEntries);

        /// <summary>
        /// Разделяет пакет на собщения
        /// </summary>
        public static List<ItemMainPacket> ParsePacket(PacketStructure value)
        {
            List<ItemMainPacket> retVal = new List<ItemMainPacket>();

            foreach (var item in value.Codes.ToArray())
            {
                retVal.Add(new ItemMainPacket(
                    value.StartCode,
                    value.Kanal,
                    value.Number,
                    item,
                    ResourceStrings.GetString(0),
                    ResourceStrings.GetString(0)));
            }

            return retVal;
        }
    }
}
