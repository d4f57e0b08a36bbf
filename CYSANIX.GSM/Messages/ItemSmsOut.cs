using System;

namespace CYSANIX.GSM.Messages
{
    /// <summary>
    /// Элемент пакетов исходящего сообщения
    /// </summary>
    class ItemSmsOut
    {
        /// <summary>
        /// тип посылки массис/одиночное
        /// </summary>
        public string PDU { get; set; } = string.Empty;

        /// <summary>
        /// Идентификатор
        /// </summary>
        public string REFID { get; set; } = string.Empty;

        /// <summary>
        /// Номер телефона
        /// </summary>
        public string Phone { get; set; } = string.Empty;

        /// <summary>
        /// Номер телефона в кодеке
        /// </summary>
        public string Phone_Encode { get; set; } = string.Empty;


        /// <summary>
        /// Текст сообщения
        /// </summary>
        public string Message { get; set; } = string.Empty;


        /// <summary>
        /// Текст сообщения в кодеке
        /// </summary>
        public string Message_Encode { get; set; } = string.Empty;
        /// <summary>
        /// ID сообщения
        /// </summary>
        public int MessageID { get; set; } = -1;

        /// <summary>
        /// Идентификатор длинного сообщения
        /// </summary>
        public string MULTI_REFID { get; set; } = string.Empty;
        /// <summary>
        /// Общее кол-во пакетов в Длинном сообщении
        /// </summary>
        public string MULTI_COUNT { get; set; } = string.Empty;
        /// <summary>
        /// Ид чпстт длинного сообщения
        /// </summary>
        public string MULTI_IND { get; set; } = string.Empty;
        /// <summary>
        /// Коструктор
        /// </summary>
        /// <param name="pdu_type">Тип, посылка одиночная/массив</param>
        /// <param name="ref_id">ID отправки</param>
        /// <param name="tel">Телефон отправамения</param>
        /// <param name="txt">Тест сообщения</param>
        /// <param name="index">ID сообщения</param>
        public ItemSmsOut(MessagePacketType pdu_type, string ref_id, string tel, string txt, int index = -1)
        {
            // First PDU octet: 01 is SMS-SUBMIT, and 41 also sets the UDHI bit so the user data
            // starts with a header.
            PDU = (pdu_type == MessagePacketType.Single ? "01" : "41");
            REFID = ref_id;
            Phone = tel;
            Phone_Encode = MessageOut.EncodePhoneNumber(tel);
            Message = txt;
            Message_Encode = MessageOut.StringToUCS2(txt);
            MessageID = index;
        }
        /// <summary>
        /// Установить конфигурацую для ланного сообщения
        /// </summary>
        /// <param name="count">кол-во пакетов в общем длинном сообщении</param>
        /// <param name="ind">Рядность пакетов</param>
        /// <param name="refid">Общий для всех пакетов идентификатор длинного сообщения</param>
        public void SetMultiConfig(int count, int ind, string refid)
        {
            MULTI_REFID = refid;
            // Count and index are two hex digits, so each must stay within 1..255 to fill one
            // octet.
            MULTI_COUNT = count.ToString("X2");
            MULTI_IND = ind.ToString("X2");
        }
        /// <summary>
        /// Возвращает длину коменды
        /// </summary>
        public string GetPacketLen()
        {
            // Octets are half the hex digits: a 40-digit packet gives "20".
            return (this.GetPacket().Length / 2).ToString();
        }
        /// <summary>
        /// Возвращает коменду для отравки
        /// </summary>
        /// <param name="end">True если коменда должна быть завершена</param>
        public string GetPacket(bool end = false)
        {
            string tmp = string.Empty;
            if (PDU.Equals("01"))
            {
                // Layout: first octet, reference, number length in digits, 91 (international),
                // swapped-nibble number, 00 protocol id, 08 (UCS2), text octet count, then text.
                // "Hi" encodes to "00480069" with length 04.
                tmp = PDU + REFID + Phone.Length.ToString("X2")
                      + "91" + Phone_Encode
                      + "0008" + (Message_Encode.Length / 2).ToString("X2")
                      + Message_Encode;
            }
            else if (PDU.Equals("41"))
            {
                // Header: length 05, element 00 (8-bit reference), element length 03, then
                // reference, total and sequence. Its length covers header plus text: 6 + 134 = 140
                // octets for a 67-character part.
                string Dlong = "050003" + MULTI_REFID + MULTI_COUNT + MULTI_IND;
                string Dlen = ((Dlong + Message_Encode).Length / 2).ToString("X2");
                tmp = PDU + REFID + Phone.Length.ToString("X2")
                      + "91" + Phone_Encode
                      + "0008" + Dlen + Dlong + Message_Encode;
            }
            if (end)
            {
                // Ctrl+Z (0x1A) ends PDU input after the ">" prompt.
                return tmp + Char.ConvertFromUtf32(26);
            }
            return tmp;
        }
    }
}
