namespace Checksum
{
    internal class Crc16
    {
        private static readonly char[] Table;

        public static ushort ComputeCrc(byte[] data, ushort crc)
        {
            for (int i = 0; i < data.Length; i++)
            {
                ushort tableValue = Table[((crc >> 8) ^ data[i]) & 255];
                crc = (ushort)((crc << 8) ^ tableValue);
            }

            return crc;
        }
    }
}
