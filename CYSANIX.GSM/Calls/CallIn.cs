/*
 * Parses an incoming-call line into a caller number and number type for IncomingCall subscribers.
 * build wraps the parsing constructor and returns null when it throws, so malformed input gives no
 * call instead of an exception.
 */
using System;

namespace CYSANIX.GSM.Calls
{
    public class CallIn
    {
        public string Phone { get; internal set; } = string.Empty;

        public CallInPhoneType PhoneType { get; internal set; } = CallInPhoneType.None;

        public CallIn()
        {

        }

        /// <summary>
        /// Expects at least two comma-separated fields: "+123",145 gives Phone 123 and PhoneType
        /// International. With no comma, str[1] throws, and build catches it.
        /// </summary>
        internal CallIn(string value)
        {
            string[] str = value.Split(new string[] { "," }, StringSplitOptions.None);
            Phone = str[0].Replace("\"", "").Replace("+", "").Trim();
            int te = (int)CallInPhoneType.None;
            
            // A second field that is not an integer falls back to None; any integer is cast as is,
            // even one not declared in the enum.
            if (!int.TryParse(str[1].Replace("\"", "").Trim(), out te))
                te = (int)CallInPhoneType.None;
            PhoneType = (CallInPhoneType)te;
        }

        public static CallIn build(string value)
        {
            try
            {
                return new CallIn(value);
            }
            catch
            {
                return null;
            }
        }

    }

}

namespace CYSANIX.GSM
{

    public delegate void CallInHandler(object Sender, Calls.CallIn e);

    public enum CallInPhoneType
    {
        None = 0x81,//129//Неизвестный формат
        National = 0xA1,//161//национальный формат
        International = 0x91,//145//международный формат
        special = 0xB1 //177 Используется для специальных номеров
    }

}
