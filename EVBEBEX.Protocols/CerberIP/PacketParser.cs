/*
 * Parses the CerberIP receive stream, which arrives as one string of records separated by the
 * character with byte value 20. ClassifyMessage decides each record's kind from its first one or
 * two characters. The Main and Answer parsers call it first, then cut fixed-width fields by
 * position. The classifying and parsing methods catch every exception and fall back to None or
 * null. Prefixes and replacement texts come from ResourceStrings by numeric id.
 */
using System;
using System.Text;
using EVBEBEX.Protocols;

namespace EVBEBEX.Protocols.CerberIP
{
    internal static class PacketParser
    {
        public static string[] SplitRecords(object receiveBuffer)
        {
            var separator = Encoding.ASCII.GetChars(new byte[] { 20 });
            // The buffer must be a string, because any other object becomes null here.
            // RemoveEmptyEntries drops the empty pieces left by adjacent or trailing separators.
            return (receiveBuffer as string).Split(separator, StringSplitOptions.RemoveEmptyEntries);
        }

        public static MessageKind ClassifyMessage(object arrAnswer)
        {
            MessageKind result = MessageKind.None;
            try
            {
                // Short requires a length of at most 2. A 1-character record that is not Short
                // makes Substring(0, 2) throw, and an empty string fails Substring(0, 1), so both
                // end as None.
                if ((arrAnswer as string).Length <= 2 && (arrAnswer as string).Substring(0, 1).Equals(LookupString(836)))
                    result = MessageKind.Short;
                else if ((arrAnswer as string).Substring(0, 2).Equals(LookupString(842)))
                    result = MessageKind.Main;
                else if ((arrAnswer as string).Substring(0, 2).Equals(LookupString(850)))
                    result = MessageKind.Answer;
            }
            catch
            {
            }
            return result;
        }

        public static AnswerType ParseAnswerType(object answer)
        {
            try
            {
                // Matching is exact string equality. A non-string argument throws on the cast and
                // is caught, giving None.
                if ((string)answer == LookupString(858))
                    return AnswerType.CommandArm;
                if ((string)answer == LookupString(866))
                    return AnswerType.CommandDisarm;
                if ((string)answer == LookupString(874))
                    return AnswerType.CommandOutOn;
                if ((string)answer == LookupString(882))
                    return AnswerType.CommandOutOff;
            }
            catch
            {
            }
            return AnswerType.None;
        }

        public static ItemMainPacket ParseMainPacket(object arrTx, bool mode)
        {
            try
            {
                if (ClassifyMessage(arrTx) == MessageKind.Main)
                {
                    // The Main layout is: characters 2–3, then additions at 4, the code at 5–12,
                    // the customer number at 13–16, temp at 17–18 and hw at 19–21. A record
                    // shorter than 22 characters throws and yields null.
                    string additions = (arrTx as string).Substring(4, 1);

                    string codeStr = ((arrTx as string).Substring(5, 8)).NullDelete();

                    // Hex conversion applies only when mode is true. Otherwise the trimmed code
                    // text is kept as is.
                    if (mode)
                    {
                        var hexStrCheck = codeStr.NumIsHex();
                        if (hexStrCheck.Item1)
                            codeStr = hexStrCheck.Item2;
                    }

                    string numCust = (arrTx as string).Substring(13, 4);
                    // Only the first character of the 4-character number goes through the two
                    // replacements, in order. The remaining three characters are appended
                    // unchanged.
                    numCust = numCust.Substring(0, 1).Replace(LookupString(18), LookupString(24)).Replace(LookupString(30), LookupString(36)) + numCust.Substring(1);

                    string temp = ((arrTx as string).Substring(17, 2)).NullDelete();

                    string hw = ((arrTx as string).Substring(19, 3)).NullDelete();

                    var result = new ItemMainPacket(
                        additions,
                        (arrTx as string).Substring(2, 2),
                        codeStr,
                        numCust,
                        temp,
                        hw
                    );
                    return result;
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        public static ItemAnswerPacket TryConvertToAnswer(object arrAnswer, bool hexMode)
        {
            try
            {
                // The Answer layout is: the code at 2–9, the answer type at 10–11, two fields at
                // 12–13 and 14–16, and a flag at 17. The record therefore needs at least 18
                // characters.
                if (ClassifyMessage(arrAnswer) != MessageKind.Answer)
                    return null;

                var codeStr = ((arrAnswer as string).Substring(2, 8)).NullDelete();

                if (hexMode)
                {
                    var hexStrCheck = codeStr.NumIsHex();
                    if (hexStrCheck.Item1)
                        codeStr = hexStrCheck.Item2;
                }

                var result = new ItemAnswerPacket(
                    ParseAnswerType((arrAnswer as string).Substring(10, 2)),
                    codeStr,
                    (arrAnswer as string).Substring(12, 2),
                    (arrAnswer as string).Substring(14, 3),
                    (arrAnswer as string).Substring(17, 1).Equals(LookupString(18))
                );
                return result;
            }
            catch
            {
                return null;
            }
        }

        internal static string LookupString(int id)
        {
            return ResourceStrings.GetString(id);
        }
    }
}
