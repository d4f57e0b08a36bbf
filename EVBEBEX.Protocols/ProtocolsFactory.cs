/*
 * Builds protocol endpoints. TcpListener picks a server class for a ProtocolType and TcpSender
 * picks a client, while Surgard, CerberIP, Almaz711 and OkoUkr each construct one server on the
 * given port. Callers receive only the IProtocol or IProtocolClient interface. The switch methods
 * return null for any type without a case, so their results must be checked before use.
 */
using EVBEBEX.Protocols.Interfaces;
using EVBEBEX.Protocols.Surgard;

namespace EVBEBEX.Protocols
{
    public static class ProtocolsFactory
    {
        /// <summary>
        /// Every factory method here carries NoInlining, so the JIT keeps each one as its own call
        /// frame.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IProtocol TcpListener(ProtocolType type, int port)
        {
            switch (type)
            {
                case ProtocolType.Surgard:
                    return new EVBEBEX.Protocols.Surgard.TcpServer(port);
                case ProtocolType.CerberIP:
                    return new EVBEBEX.Protocols.CerberIP.TcpServer(port);
                case ProtocolType.Almaz711:
                    return new EVBEBEX.Protocols.Almaz711.TcpServer(port);
                case ProtocolType.OkoUkr:
                    return new EVBEBEX.Protocols.OkoUkr.TcpServer(port);
                // Any other ProtocolType value, including an undefined value cast to the enum,
                // yields null rather than an exception.
                default:
                    return null;
            }
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IProtocolClient TcpSender(ProtocolType type, string host, int port)
        {
            switch (type)
            {
                // Only Surgard has a sending client, and the unqualified TcpClient is resolved by
                // name lookup, which includes the imported Surgard namespace.
                case ProtocolType.Surgard:
                    return new TcpClient(host, port);
                default:
                    return null;
            }
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IProtocol Surgard(int port)
        {
            // The unqualified TcpServer is also found by name lookup, while the other shortcuts
            // spell out their namespace.
            return new TcpServer(port);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IProtocol CerberIP(int port)
        {
            return new EVBEBEX.Protocols.CerberIP.TcpServer(port);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IProtocol Almaz711(int port)
        {
            return new EVBEBEX.Protocols.Almaz711.TcpServer(port);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IProtocol OkoUkr(int port)
        {
            return new EVBEBEX.Protocols.OkoUkr.TcpServer(port);
        }
    }
}
