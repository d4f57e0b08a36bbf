using System;
using System.Linq;
using System.Text;
using EVBEBEX.Protocols;

namespace EVBEBEX.Protocols.Surgard
{
    /// <summary>
    /// Parses and builds packets of the <see cref="ProtocolType.Surgard"/> protocol
    /// </summary>
    internal static class PacketCodec
    {
        /// <summary>
        /// Splits received text into single packets on the packet terminator
        /// </summary>
        /// <param name="data">Received text</param>
        /// <returns>The packets without empty entries</returns>
        public static string[] SplitByDelimiter(string data)
        {
            // The terminator is byte 20. Empty pieces are dropped, so repeated terminators produce
            // no blank packets.
            char[] separators = Encoding.ASCII.GetChars(new byte[] { 20 });
            return data.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Checks the start character and the protocol identifier of a packet
        /// </summary>
        /// <param name="data">Packet text</param>
        public static bool IsValidHeader(string data)
        {
            // Non-empty text shorter than 7 characters throws at Substring instead of returning
            // false. ParseItemPacket catches this.
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }

            if (data.Substring(0, 1) != ResourceStrings.GetString(60))
            {
                return false;
            }

            string protocolId = data.Substring(5, 2);
            // The text must start with "5", and characters 5–6 must be "18" or "98".
            return protocolId == ResourceStrings.GetString(66) || protocolId == ResourceStrings.GetString(74);
        }

        /// <summary>
        /// Parses a packet text into an item
        /// </summary>
        /// <param name="data">Packet text</param>
        /// <param name="convertHex">Convert hexadecimal account numbers</param>
        /// <returns>The parsed item, or null if the text is not a valid packet</returns>
        public static ItemMainPacket ParseItemPacket(string data, bool convertHex)
        {
            try
            {
                if (!IsValidHeader(data))
                {
                    return null;
                }

                // The account number is 4 characters wide, or 6 at length 22 and 8 at length 24.
                // At length 24 the code is at 15–18, the section at 19–20 and the zone at 21–23.
                // Text shorter than 20 throws and yields null.
                int extra = 0;
                if (data.Length == 22)
                {
                    extra += 2;
                }
                if (data.Length == 24)
                {
                    extra += 4;
                }

                string receiver = data.Substring(1, 2);
                string line = data.Substring(3, 1);
                string number = HelpersMain.NullDelete(data.Substring(7, 4 + extra));
                // The number is replaced only when NumIsHex reports success; otherwise it is kept
                // as read.
                if (convertHex)
                {
                    Tuple<bool, string> hex = HelpersMain.NumIsHex(number);
                    if (hex.Item1)
                    {
                        number = hex.Item2;
                    }
                }
                string code = HelpersMain.AdemcoCodeReplace(data.Substring(11 + extra, 4));
                string section = HelpersMain.NullDelete(data.Substring(15 + extra, 2));
                string zone = HelpersMain.NullDelete(data.Substring(17 + extra, 3));

                // Arguments are passed in the order line first, then receiver.
                return new ItemMainPacket(line, receiver, number, code, section, zone);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the bytes to be sent for an item
        /// </summary>
        /// <param name="packet">Item to be sent</param>
        /// <returns>Packet bytes including the terminator</returns>
        public static byte[] BuildPacketBytes(ItemMainPacket packet)
        {
            string receiver = HelpersMain.NullAdd(packet.Receiver, 2);
            string line = HelpersMain.NullAdd(packet.Line, 1);
            string number = packet.Number;
            // Numbers of 1–3, 5 and 7 characters are padded to 4, 6 and 8, giving the 20, 22 and
            // 24 character layouts ParseItemPacket reads. An empty number stays empty, and numbers
            // of 4, 6, 8 or more characters are kept as they are.
            if (number.Length > 6 && number.Length < 8)
            {
                number = HelpersMain.NullAdd(number, 8);
            }
            else if (number.Length > 4 && number.Length < 6)
            {
                number = HelpersMain.NullAdd(number, 6);
            }
            else if (number.Length > 0 && number.Length < 4)
            {
                number = HelpersMain.NullAdd(number, 4);
            }
            string code = HelpersMain.NullAdd(packet.Code, 4);

            string text = string.Format(ResourceStrings.GetString(82), receiver, line, number, code, HelpersMain.NullAdd(packet.Section, 2), HelpersMain.NullAdd(packet.Zone, 3));
            // The text is UTF-8 encoded, then terminator byte 20 is appended.
            return Encoding.UTF8.GetBytes(text).Concat(new byte[] { 20 }).ToArray();
        }
    }
}
