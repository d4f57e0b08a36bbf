namespace CYSANIX.Encryption
{
    /// <summary>
    /// Interface para classes de vetor de inicialização.
    /// </summary>
    public interface IVector
    {
        /// <summary>
        /// Gera um novo vetor de inicialização.
        /// </summary>
        void GenerateIV();

        /// <summary>
        /// Vetor de inicialização.
        /// </summary>
        byte[] IV { get; set; }
    }
}
