/*
 * Wraps one received control record. The constructor classifies the raw text through
 * PacketParser.ClassifyMessage and rejects records it cannot classify. For Main and Answer records
 * it also extracts the 8-character code field. Argument and detail stay empty unless set through
 * their setters.
 */
using System;
using EVBEBEX.Protocols;

namespace EVBEBEX.Protocols.CerberIP
{
    internal partial class ControlMessage
    {
        private MessageKind kind;
        private string code;
        private string argument;
        private string detail;

        public ControlMessage(string raw)
        {
            code = string.Empty;
            argument = string.Empty;
            detail = string.Empty;
            // The fields are set to empty strings first, so OnCreated sees non-null values before
            // any parsing happens.
            OnCreated(this);

            MessageKind messageKind = PacketParser.ClassifyMessage(raw);
            // ClassifyMessage returns None for null or unmatched text because it swallows its own
            // exceptions, so the constructor throws here instead.
            if (messageKind == MessageKind.None)
                throw new ArgumentException(LookupText(890));
            SetKind(messageKind);

            if (messageKind != MessageKind.Main && messageKind != MessageKind.Answer)
                return;

            // Answer records carry the code at offset 2 and Main records at offset 5, always 8
            // characters, matching PacketParser's layouts. Hex conversion here is unconditional,
            // unlike the optional mode flags in PacketParser. Short records returned above with an
            // empty code.
            string value = HelpersMain.NullDelete(raw.Substring(messageKind == MessageKind.Answer ? 2 : 5, 8));
            var hexCheck = HelpersMain.NumIsHex(value);
            SetCode(hexCheck.Item1 ? hexCheck.Item2 : value);
        }

        public MessageKind GetKind()
        {
            return kind;
        }

        public void SetKind(MessageKind value)
        {
            kind = value;
        }

        public string GetCode()
        {
            return code;
        }

        public void SetCode(string value)
        {
            code = value;
        }

        public string GetArgument()
        {
            return argument;
        }

        public void SetArgument(string value)
        {
            argument = value;
        }

        public string GetDetail()
        {
            return detail;
        }

        public void SetDetail(string value)
        {
            detail = value;
        }

        /// <summary>
        /// Any constructor failure becomes null, including an unclassified record or a record too
        /// short for the Substring call.
        /// </summary>
        public ControlMessage TryCreate(string raw)
        {
            try
            {
                return new ControlMessage(raw);
            }
            catch
            {
                return null;
            }
        }

        internal static string LookupText(int id)
        {
            return ResourceStrings.GetString(id);
        }
    }
}
