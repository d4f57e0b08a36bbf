/*
 * Decodes a packet string of hex characters: the first four give a channel flag and the packet
 * number, an even length adds a fifth character with an echo flag and start code, and the
 * remaining character pairs become decimal code strings. Build turns any constructor exception
 * into null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EVBEBEX.Protocols.Almaz711
{
    public class PacketStructure
    {
        public string RawValue { get; private set; } = null;
        public bool IsNewPacket { get; private set; }
        public bool Echo { get; private set; }
        public string Kanal { get; private set; }
        public string StartCode { get; private set; }
        public string Number { get; private set; }
        public List<string> Codes { get; private set; }

        public PacketStructure(string value)
        {
            RawValue = value;

            //Проверка на валидность пакета
            bool Even = (value.Length % 2) == 0;

            //Проверяем на начало нового пакета
            IsNewPacket = Even;

            byte[] Prefix = HelpersMain.HextToBytes(value.Substring(0, 4));
            BitArray StartBits = new BitArray(Prefix);

            //На следующей позиции в структуре пакета идёт данные о канале посылки пакета
            Kanal = Convert.ToInt32(StartBits.Get(7)).ToString();

            StartBits.Set(7, false);
            StartBits.CopyTo(Prefix, 0);

            Number = HelpersMain.HexToInt(HelpersMain.BytesToHex(Prefix)).ToString();

            string data;

            if (Even)
            {
                //Код ЭПД
                byte[] CodeBytes = HelpersMain.HextToBytes(string.Concat(ResourceStrings.GetString(0), value.Substring(4, 1)));

                BitArray BitCode = new BitArray(CodeBytes);

                //Эхо
                Echo = BitCode.Get(3);

                BitCode.Set(3, false);
                BitCode.CopyTo(CodeBytes, 0);

                StartCode = HelpersMain.HexToInt(HelpersMain.BytesToHex(CodeBytes)).ToString();

                data = value.Substring(5);
            }
            else
            {
                Echo = false;
                StartCode = ResourceStrings.GetString(18);

                data = value.Substring(4);
            }

            Codes = new List<string>();

            for (int i = 0; i < data.Length;)
            {
                // Data always has odd length here (even length minus five, odd length minus four),
                // so its last lone character is never added.
                if (i + 2 > data.Length)
                    break;

                Codes.Add(HelpersMain.HexToInt(data.Substring(i, 2)).ToString());
                i += 2;
            }
        }

        /// <summary>
        /// Собирает структуру пакета
        /// </summary>
        public static PacketStructure Build(string value)
        {
            // A null value or one of four characters or fewer throws inside the constructor and
            // comes back as null, so callers must check the result.
            try
            {
                return new PacketStructure(value);
            }
            catch
            {
                return null;
            }
        }
    }
}
