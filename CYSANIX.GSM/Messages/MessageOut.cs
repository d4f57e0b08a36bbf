using System;
using System.Collections.Generic;
using System.IO;
using System.Text;


namespace CYSANIX.GSM.Messages
{
    /// <summary>
    /// Класс, объект сообщений для отправки
    /// </summary>
    class MessageOut
    {
        /// <summary>
        /// Текушее значение индекса ID сообщения, для отправки
        /// </summary>
        static int ReferenceIndToSMS { get; set; }
        /// <summary>
        /// Номер телефона получателя
        /// </summary>
        public string Phone { get; set; } = string.Empty;
        /// <summary>
        /// Текст отправляемого сообщения
        /// </summary>
        public string Message { get; set; } = string.Empty;
        /// <summary>
        /// ID сообщения
        /// </summary>
        public int MessageID { get; set; } = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="phone">Номер телефона получателя</param>
        /// <param name="text">Текст сообщения</param>
        public MessageOut(string phone, string text)
        {
            Phone = phone;
            Message = text;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="phone">Номер телефона получателя</param>
        /// <param name="text">Текст сообщения</param>
        /// <param name="index">ID сообщения</param>
        public MessageOut(string phone, string text, int index)
        {
            Phone = phone;
            Message = text;
            MessageID = index;
        }

        /// <summary>
        /// Получение значения идентификатора коменды байтами
        /// </summary>
        /// <returns>Идентификатор коменды</returns>
        private string GetSMSRefID()
        {
            // Returns the current reference as two hex digits, then advances it, wrapping after
            // 255: "FF" is followed by "00". The counter is static, so all instances share it.
            int val = ReferenceIndToSMS;
            string val16 = val.ToString("X2");
            if (ReferenceIndToSMS < 255)
            {
                ReferenceIndToSMS++;
            }
            else
            {
                ReferenceIndToSMS = 0;
            }
            return val16;
        }

        /// <summary>
        /// Получить кол-во сообщений в посылке
        /// </summary>
        /// <returns>Если значение больше 1 - то сообщение будет отправлено пакетом</returns>
        public int GetMessageCount()
        {
            // Up to 70 characters fit one part. Longer text uses 67-character parts, since 67×2 +
            // 6 header octets = 140. 71 chars give 2 parts, 134 give 2, 135 give 3.
            return Convert.ToInt32(Math.Ceiling((this.Message.Length <= 70 ? 1 : this.Message.Length / 67.0)));
        }
        /// <summary>
        /// Кодек а отправляемый пакет
        /// </summary>
        public ItemSmsOut GetSingle()
        {
            // Multi-part text returns null; GetPackets handles that case.
            if (GetMessageCount() > 1)
            {
                return null;
            }
            return new ItemSmsOut(MessagePacketType.Single, this.GetSMSRefID(), Phone, Message, MessageID);
        }

        /// <summary>
        /// Кодек а отправляемый пакет
        /// </summary>
        /// <returns>Список пакетов сообщения</returns>
        public List<ItemSmsOut> GetPackets()
        {
            List<ItemSmsOut> tmp = new List<ItemSmsOut>();
            List<string> msg_par = GetMessageSplit();
            // One random reference shared by all parts ties them into a single message. Each part
            // still gets its own message reference from GetSMSRefID.
            string refid = new Random().Next(0, 255).ToString("X2");
            for (int i = 0; i < msg_par.Count; i++)
            {
                ItemSmsOut item = new ItemSmsOut(MessagePacketType.Multi, this.GetSMSRefID(), Phone, msg_par[i], MessageID);
                item.SetMultiConfig(msg_par.Count, i + 1, refid);
                tmp.Add(item);
            }
            return tmp;

        }

        /// <summary>
        /// Разбить сообщение на пакеты
        /// </summary>
        public List<string> GetMessageSplit()
        {
            List<string> result = new List<string>();
            // The last chunk takes the remainder: 150 chars give 67, 67, 16. Empty text yields no
            // chunks.
            for (int i = 0; i < this.Message.Length; i += 67)
            {
                string tmp = Message.Substring(i, i + 67 < Message.Length ? 67 : Message.Length - i);
                result.Add(tmp);
            }
            return result;
        }

        #region Кодеки
        private static string HexBytes2UnicodeStr(byte[] ba)
        {
            return Encoding.BigEndianUnicode.GetString(ba, 0, ba.Length);
        }
        private static byte[] HexStr2HexBytes(string strHex)
        {
            // Spaces are ignored, and an odd trailing digit is dropped by the integer halving.
            strHex = strHex.Replace(" ", "");
            int length = strHex.Length / 2;
            byte[] result = new byte[length];
            using (var sr = new StringReader(strHex))
            {
                for (int i = 0; i < length; i++)
                    result[i] = Convert.ToByte(new string(new char[2] { (char)sr.Read(), (char)sr.Read() }), 16);
            }
            return result;
        }
        /// <summary>
        /// Кодек для обработки номеров телефона
        /// </summary>
        public static string EncodePhoneNumber(string PhoneNumber)
        {
            // Semi-octet form: an odd digit count gets an F pad, then each pair is swapped.
            // "12345" becomes "2143F5".
            string sEncodedNumber = "";
            int EndPos = PhoneNumber.Length;
            if (EndPos % 2 > 0)
            {
                PhoneNumber = PhoneNumber + "F";
            }
            for (int Pos = 0; Pos < PhoneNumber.Length; Pos += 2)
            {
                sEncodedNumber = sEncodedNumber + PhoneNumber[Pos + 1].ToString() + PhoneNumber[Pos].ToString();
            }

            return sEncodedNumber.Trim();
        }
        /// <summary>
        /// Кодек сообщения для отправки
        /// </summary>
        public static string StringToUCS2(string str)
        {
            // UTF-16 little-endian bytes are swapped to big-endian: "A" gives "0041". Characters
            // outside the BMP become two units and count twice toward the 70/67 limits.
            byte[] bytes = new UnicodeEncoding().GetBytes(str);
            for (int i = 0; i < bytes.Length; i += 2)
            {
                byte num = bytes[i + 1];
                bytes[i + 1] = bytes[i];
                bytes[i] = num;
            }
            return BitConverter.ToString(bytes).Replace("-", "");
        }
        #endregion

    }
}
