using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace CYSANIX.Encryption
{
    /// <summary>
    /// Classe de manipulação de cripitografia AES.
    /// </summary>
    public class AES : IKey, IVector, IEncryptor, IDecryptor
    {
        /// <summary>
        /// Gera uma chave com base na cripografia atual.
        /// </summary>
        public void GenerateKey()
        {
            using (var managedAlgorithm = Rijndael.Create())
            {
                // Each call replaces only Key, so the current IV stays as it is.
                managedAlgorithm.GenerateKey();
                this.Key = managedAlgorithm.Key;
            }
        }

        /// <summary>
        /// Cria o vetor de inicialização.
        /// </summary>
        public void GenerateIV()
        {
            using (var managedAlgorithm = Rijndael.Create())
            {
                // Each call replaces only IV, so the current Key stays as it is.
                managedAlgorithm.GenerateIV();
                this.IV = managedAlgorithm.IV;
            }
        }

        /// <summary>
        /// Descriptografa um determinado array de bytes.
        /// </summary>
        /// <param name="value">Bytes a serem descriptografados</param>
        /// <returns>Um array de bytes com os dados descriptografados</returns>
        public byte[] Decrypt(byte[] value)
        {
            using (var managedAlgorithm = Rijndael.Create())
            {
                // Key and IV start as empty arrays, which the algorithm rejects, so both must be
                // generated or set before Encrypt or Decrypt.
                managedAlgorithm.Key = this.Key;
                managedAlgorithm.IV = this.IV;

                var decryptor = managedAlgorithm.CreateDecryptor(managedAlgorithm.Key, managedAlgorithm.IV);
                using (var memoryStream = new MemoryStream())
                {
                    // A wrong key or IV, or damaged input, usually fails the padding check and
                    // throws when this stream closes.
                    using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(value, 0, value.Length);
                    }

                    // ToArray must come after the CryptoStream closes, because closing writes the
                    // final block and strips the padding; a closed MemoryStream still returns its
                    // contents.
                    return memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Descriptografa um determinado bloco de texto em Base64
        /// </summary>
        /// <param name="value">Texto a ser descriptografado</param>
        /// <returns>Array de bytes com o valor descriptografado</returns>
        public byte[] DecryptFromBase64(string value)
        {
            // Invalid Base64 throws FormatException before any decryption.
            return this.Decrypt(Convert.FromBase64String(value));
        }

        /// <summary>
        /// Descriptografa um determinado valor em Hex.
        /// </summary>
        /// <param name="value">Texto a ser descriptografado</param>
        /// <returns>Array de bytes com o valor descriptografado</returns>
        public byte[] DecryptFromHex(string value)
        {
            // Reads two characters per byte, in either case, e.g. "0AFF" gives {0x0A, 0xFF}; an
            // odd length fails on the last Substring, and a non-hex character throws.
            byte[] bytes =
                Enumerable.Range(0, value.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(value.Substring(x, 2), 16)).ToArray();
            return this.Decrypt(bytes);
        }

        /// <summary>
        /// Criptografa um array de bytes.
        /// </summary>
        /// <param name="value">Bytes a serem criptografados</param>
        /// <returns>Array de bytes criptografados</returns>
        public byte[] Encrypt(byte[] value)
        {
            using (var managedAlgorithm = Rijndael.Create())
            {
                managedAlgorithm.Key = this.Key;
                managedAlgorithm.IV = this.IV;

                var encryptor = managedAlgorithm.CreateEncryptor(managedAlgorithm.Key, managedAlgorithm.IV);
                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (var buffer = new BufferedStream(cryptoStream))
                        {
                            buffer.Write(value, 0, value.Length);
                        }

                        return memoryStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Criptografa um determinado array de bytes e converte para HEX.
        /// </summary>
        /// <param name="value">Array de bytes</param>
        /// <returns>Texto criptografado em Hex</returns>
        public string EncryptToHex(byte[] value)
        {
            // BitConverter gives "0A-FF"; removing the dashes leaves "0AFF", the uppercase form
            // DecryptFromHex reads back.
            return BitConverter.ToString(this.Encrypt(value)).Replace(@"-", "");
        }

        /// <summary>
        /// Criptografa um determinado array de bytes e converte para Base64.
        /// </summary>
        /// <param name="value">Array de bytes a ser criptografado</param>
        /// <returns>Retorna um text em Base64</returns>
        public string EncryptToBase64(byte[] value)
        {
            return Convert.ToBase64String(this.Encrypt(value));
        }

        /// <summary>
        /// Chave
        /// </summary>
        public byte[] Key { get; set; } = new byte[0];

        /// <summary>
        /// Vetor de inicialização.
        /// </summary>
        public byte[] IV { get; set; } = new byte[0];
    }
}
