/*
 * Computes a CRC-16 over a byte array using a 256-entry lookup table that the static constructor
 * fills once. ComputeCrc folds in one byte per step, starting from the value the caller passes in.
 */
namespace EVBEBEX.Protocols.Kondor
{
    internal class Crc16
    {
        private static readonly char[] Table;

        // Таблица CRC-16 с полиномом 0x1021 (CCITT), сдвиг старшим битом вперёд, как в ComputeCrc
        static Crc16()
        {
            Table = new char[256];
            for (int i = 0; i < 256; i++)
            {
                int value = i << 8;
                for (int bit = 0; bit < 8; bit++)
                    value = (value & 0x8000) != 0 ? (value << 1) ^ 0x1021 : value << 1;
                // The cast keeps only the low 16 bits, because the left shifts can carry value
                // past bit 15.
                Table[i] = (char)value;
            }
        }

        public static ushort ComputeCrc(byte[] data, ushort crc)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // The table index is the high byte of the running CRC XORed with the next data
                // byte.
                ushort tableValue = Table[((crc >> 8) ^ data[i]) & 255];
                crc = (ushort)((crc << 8) ^ tableValue);
            }

            return crc;
        }
    }
}
