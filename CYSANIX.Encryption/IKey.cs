namespace CYSANIX.Encryption
{
    /// <summary>
    /// Interface para chaves de criptografia.
    /// </summary>
    public interface IKey
    {
        /// <summary>
        /// Gera uma nova chave.
        /// </summary>
        void GenerateKey();
        
        /// <summary>
        /// Chave.
        /// </summary>
        byte[] Key { get; set; }
    }
}
