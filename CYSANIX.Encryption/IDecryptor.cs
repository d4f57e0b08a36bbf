using System;

namespace CYSANIX.Encryption
{
    /// <summary>
    /// Interface para classes de descriptografia.
    /// </summary>
    public interface IDecryptor
    {
        /// <summary>
        /// Descriptografa um determinado array de bytes.
        /// </summary>
        /// <param name="value">Array a ser descriptografado</param>
        /// <returns>Retorna um array de bytes descriptografados</returns>
        byte[] Decrypt(byte[] value);

        /// <summary>
        /// Descriptografa um determinado valor em Hex.
        /// </summary>
        /// <param name="value">Valor a ser descriptografado</param>
        /// <returns>Retorna um array de bytes descriptografados</returns>
        byte[] DecryptFromHex(string value);

        /// <summary>
        /// Descriptografa um determinado valor em Base64.
        /// </summary>
        /// <param name="value">Valor a ser descriptografado</param>
        /// <returns>Retorna um array de bytes descriptografados</returns>
        byte[] DecryptFromBase64(string value);
    }
}
