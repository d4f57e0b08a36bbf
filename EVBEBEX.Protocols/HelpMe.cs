/*
 * Shared protocol constants: the acknowledge and negative-acknowledge control bytes and a CR LF
 * line ending.
 */
namespace EVBEBEX.Protocols
{
    /// <summary>
    /// Управляющие символы протоколов
    /// </summary>
    public static class HelpMe
    {
        public const byte ACK = 0x06;

        public const byte NAK = 0x15;

        public static class Symbols
        {
            public const string NewLine = "\r\n";
        }
    }
}
