using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CYSANIX.Encryption
{
    /// <summary>
    /// Classe de criptografia XOR.
    /// </summary>
    public class XOR : IKey, IEncryptor, IDecryptor
    {
        /// <summary>
        /// Gera uma chave aleatória segura.
        /// </summary>
        public void GenerateKey()
        {
            // Replaces Key with 8 bytes from the cryptographic random generator.
            using (var rand = RandomNumberGenerator.Create())
            {
                this.Key = new byte[8];
                rand.GetBytes(this.Key);
            }
        }

        /// <summary>
        /// Criptografa um valor.
        /// </summary>
        /// <param name="value">Valor a ser criptografado</param>
        /// <returns>Retorna o valor criptografado</returns>
        public byte[] Encrypt(byte[] value)
        {
            var key = this.Key;
            // With no key, the input array itself is returned, not a copy.
            if (key == null || key.Length == 0)
            {
                return value;
            }

            // Works on a clone so the caller's array is never changed. Key bytes repeat
            // cyclically: with a 3-byte key, byte 4 uses key[1].
            value = (byte[])value.Clone();
            var currentByteKeyIndex = 0;
            for (var i = 0; i < value.Length; i++)
            {
                value[i] = (byte)(value[i] ^ key[currentByteKeyIndex]);
                currentByteKeyIndex = currentByteKeyIndex == (key.Length - 1) ? 0 : (currentByteKeyIndex + 1);
            }

            return value;
        }

        /// <summary>
        /// Criptografa e converte para Base64.
        /// </summary>
        /// <param name="value">Valor a ser criptografado</param>
        /// <returns>Retorna texto em Base64</returns>
        public string EncryptToBase64(byte[] value)
        {
            return Convert.ToBase64String(this.Encrypt(value));
        }

        /// <summary>
        /// Criptografa e converte para Hex.
        /// </summary>
        /// <param name="value">Valor a ser criptografado</param>
        /// <returns>Retorna texto em Hex</returns>
        public string EncryptToHex(byte[] value)
        {
            // BitConverter gives "0A-FF"; removing the dashes yields "0AFF", which DecryptFromHex
            // reads back.
            return BitConverter.ToString(this.Encrypt(value)).Replace(@"-", "");
        }

        /// <summary>
        /// Descriptografa um determinado valor.
        /// </summary>
        /// <param name="value">Valor a ser descriptografado</param>
        /// <returns>Retorna o valor descriptografado</returns>
        public byte[] Decrypt(byte[] value)
        {
            // This is the same operation as Encrypt: XOR undoes itself, so Decrypt(Encrypt(x))
            // returns x for the same key.
            var key = this.Key;
            if (key == null || key.Length == 0)
            {
                return value;
            }

            value = (byte[])value.Clone();
            var currentByteKeyIndex = 0;
            for (var i = 0; i < value.Length; i++)
            {
                value[i] = (byte)(value[i] ^ key[currentByteKeyIndex]);
                currentByteKeyIndex = currentByteKeyIndex == (key.Length - 1) ? 0 : (currentByteKeyIndex + 1);
            }

            return value;
        }

        /// <summary>
        /// Descriptografa um determinado texto em Base64.
        /// </summary>
        /// <param name="value">Texto a ser descriptografado</param>
        /// <returns>Retorna o valor descriptografado</returns>
        public byte[] DecryptFromBase64(string value)
        {
            return this.Decrypt(Convert.FromBase64String(value));
        }

        /// <summary>
        /// Descriptografa um determinado texto em Hex.
        /// </summary>
        /// <param name="value">Texto a ser descriptografado</param>
        /// <returns>Retorna o valor descriptografado</returns>
        public byte[] DecryptFromHex(string value)
        {
            // Reads two hex digits from each even offset; an odd-length string throws on its last
            // character.
            byte[] bytes =
                Enumerable.Range(0, value.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(value.Substring(x, 2), 16)).ToArray();
            return this.Decrypt(bytes);
        }

        /// <summary>
        /// Chave.
        /// </summary>
        public byte[] Key { get; set; } = new byte[0];
    }
}
