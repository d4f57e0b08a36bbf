/*
 * Parses a Kondor packet from raw bytes. It checks a two-byte marker, reads the length and
 * identifier in clear, and passes the identifier to ByteSlicer to decrypt the remainder. It then
 * splits the header fields and payload and checks a CRC-16 seeded with the packet number. Any bad
 * input ends in an exception from the constructor.
 */
using fWiKddq5FcDwLmf5Ti;
using System;
using System.Linq;

namespace EVBEBEX.Protocols.Kondor
{
    public class PacketStructure
    {
        public ushort PacketLen { get; set; }
        public uint Identifier { get; set; }
        public ushort PacketNumber { get; set; }
        public byte Flags { get; set; }
        public byte Status { get; set; }
        public ushort Command { get; set; }
        public ushort DataLen { get; set; }
        public byte[] Data { get; set; } = new byte[0];
        public byte[] CRC { get; set; } = new byte[2];

        public PacketStructure(byte[] value)
        {
            if (!value[0].Equals((byte)0x23) || !value[1].Equals((byte)0))
            {
                throw new ArgumentException("Invalid packet format");
            }

            // Bytes 2-3 hold the length and bytes 4-7 the identifier, both read with BitConverter
            // in host byte order.
            var subTotal = value.Skip(2).Take(2).ToArray();
            var subIdentifier = value.Skip(4).Take(4).ToArray();

            PacketLen = BitConverter.ToUInt16(subTotal, 0);
            Identifier = BitConverter.ToUInt32(subIdentifier, 0);

            var data = (byte[])ByteSlicer.DecyreptData(value.Skip(8).ToArray(), Identifier);

            // The decrypted block holds the packet number at 0-1, flags at 2, status at 3, command
            // at 4-5, payload length at 6-7, then the payload, with the CRC in its last two bytes.
            var subPacketNumber = data.Take(2).ToArray();
            var subCommand = data.Skip(4).Take(2).ToArray();
            var subDataLen = data.Skip(6).Take(2).ToArray();

            PacketNumber = BitConverter.ToUInt16(subPacketNumber, 0);
            Flags = data[2];
            Status = data[3];
            Command = BitConverter.ToUInt16(subCommand, 0);
            DataLen = BitConverter.ToUInt16(subDataLen, 0);

            Data = new byte[DataLen];

            // Array.Copy throws if DataLen runs past the decrypted block.
            Array.Copy(data, 8, Data, 0, DataLen);
            Array.Copy(data, data.Length - 2, CRC, 0, 2);

            // The CRC covers the 8 header bytes plus DataLen payload bytes. For example, DataLen 5
            // checks the first 13 bytes.
            var crcValue = Crc16.ComputeCrc(data.Take(DataLen + 8).ToArray(), PacketNumber);

            if (!crcValue.Equals(BitConverter.ToUInt16(CRC, 0)))
            {
                throw new ArgumentException("Wrong crc");
            }
        }

        /// <summary>
        /// Build turns any exception, such as a bad marker, a CRC mismatch or a short buffer, into
        /// null.
        /// </summary>
        public PacketStructure Build(byte[] value)
        {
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
