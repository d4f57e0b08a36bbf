using System;

namespace CYSANIX.Encryption
{
    /// <summary>
    /// Interface para classes de criptografia.
    /// </summary>
    public interface IEncryptor
    {
        /// <summary>
        /// Criptografa um array de bytes.
        /// </summary>
        /// <param name="value">Array a ser criptografado</param>
        /// <returns>Retorna um array criptografado</returns>
        byte[] Encrypt(byte[] value);

        /// <summary>
        /// Criptografa e converte para Hex.
        /// </summary>
        /// <param name="value">Valor a ser criptografado</param>
        /// <returns>Retorna o valor em Hex</returns>
        string EncryptToHex(byte[] value);

        /// <summary>
        /// Criptografa e converte para Base64.
        /// </summary>
        /// <param name="value">Valor a ser criptografado</param>
        /// <returns>Retorna o valor em Base64</returns>
        string EncryptToBase64(byte[] value);
    }
}
