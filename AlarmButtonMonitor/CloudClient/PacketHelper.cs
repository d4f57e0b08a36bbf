/*
 * Converts packets between objects and their wire form. On sending, SerializeData turns an object
 * into indented JSON, and PacketEncrypt passes it through the AES class's EncryptToHex with the
 * key and IV fields, then appends a 0x14 terminator byte. On receiving, GetPacketsList splits
 * incoming text on that same character, PacketDecrypt turns each piece back into JSON, and
 * DeserializeData yields a PacketServer. Failures are swallowed: decryption gives an empty string,
 * serialization and deserialization give null, and hex parsing gives an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

using CYSANIX.Encryption;
using Newtonsoft.Json;

using AlarmButtonMonitor.Protocols;

namespace AlarmButtonMonitor.CloudClient
{
    public static class PacketHelper
    {
        /// <summary>
        /// PacketEncrypt and PacketDecrypt both build their AES instance from these two fields, so
        /// changing one here affects both directions.
        /// </summary>
        private static string __sekr1 = "AbmCloudKey#2026";
        private static string __sekr2 = "AbmCloudIv##2026";

        /// <summary>
        /// Возвращает зашифрованную строку в байтовый массив пакет с EOF
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] PacketEncrypt(string json)
        {
            AES aes = new AES();
            aes.Key = Encoding.UTF8.GetBytes(__sekr1);
            aes.IV = Encoding.UTF8.GetBytes(__sekr2);
            string encryption = aes.EncryptToHex(Encoding.UTF8.GetBytes(json));
            // The appended 0x14 is the delimiter GetPacketsList splits on, which keeps packets
            // apart when several arrive in one read.
            return Encoding.UTF8.GetBytes(encryption).Concat(new byte[] { 0x14 }).ToArray();
        }
        /// <summary>
        /// Возвращает дешифрованную строку с пакетом
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string PacketDecrypt(string value)
        {
            AES aes = new AES() { Key = Encoding.UTF8.GetBytes(__sekr1), IV = Encoding.UTF8.GetBytes(__sekr2) };
            try
            {
                // Malformed or wrongly keyed input gives an empty string instead of an exception,
                // so an empty result marks a piece that could not be decrypted.
                return Encoding.UTF8.GetString(aes.DecryptFromHex(value));
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Разделяет данные на пакеты
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetPacketsList(string data)
        {
            // RemoveEmptyEntries drops the empty piece after a trailing delimiter, so "A\x14B\x14"
            // gives two items, not three. A packet cut off mid-read is still returned as an item.
            return new List<string>(data.Split(new string[] { "\x14" }, StringSplitOptions.RemoveEmptyEntries));
        }
        /// <summary>
        /// Преобразует объект в JSON строку
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SerializeData(object data)
        {
            try
            {
                return JsonConvert.SerializeObject(data, Formatting.Indented);
            }
            catch (Exception)
            {

                return null;
            }
        }
        /// <summary>
        /// Возвращает пакет из строки
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketServer DeserializeData(string json)
        {
            PacketServer packet = null;
            try
            {
                // Any parse exception leaves packet null, so a null result means the JSON could
                // not be read.
                packet = JsonConvert.DeserializeObject<PacketServer>(json);
            }
            catch
            {
            }
            return packet;
        }
        /// <summary>
        /// Возвращает строку в шестнадцатеричном формате из массива байтов
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToHexString(byte[] value)
        {
            // BitConverter produces text like "0A-FF"; removing the dashes gives "0AFF" in
            // uppercase.
            return BitConverter.ToString(value).Replace("-", "");
        }
        /// <summary>
        /// Возвращает массив байт из строки в шестнадцатеричном формате
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] HexStringToBytes(string value)
        {
            try
            {
                // Parses two characters at each even index, so "0AFF" gives {0x0A, 0xFF}. An odd
                // length, a non-hex character or null input makes this throw, and the catch then
                // returns an empty array rather than partial bytes.
                return Enumerable.Range(0, value.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(value.Substring(x, 2), 16)).ToArray();
            }
            catch
            {
                return new byte[0];
            }
        }
    }
}
