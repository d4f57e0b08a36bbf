/*
 * Records one connected peer: an object number, a socket handle, the remote address and port, and
 * the time the record was created. The setters and constructors are internal, so only code in this
 * assembly can create or fill in a session.
 */
using System;
using System.Runtime.CompilerServices;

namespace EVBEBEX.Protocols
{
    public class ItemSession
    {
        #region Information Session
        public string ObjectNumber { get; internal set; }

        public IntPtr SocketID { get; internal set; }

        public string IPAddress { get; internal set; }

        public int RemotePort { get; internal set; }

        public DateTime TimeActive { get; internal set; }
        #endregion
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ItemSession()
        {
            ObjectNumber = string.Empty;
            // RemotePort is not assigned in this constructor and stays 0.
            SocketID = IntPtr.Zero;
            IPAddress = string.Empty;
            TimeActive = DateTime.Now;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ItemSession(string object_number, IntPtr socket_id, string ip_address, int port)
        {
            ObjectNumber = object_number;
            SocketID = socket_id;
            IPAddress = ip_address;
            RemotePort = port;
            // TimeActive is set from the local clock at construction; nothing in this class
            // updates it afterwards.
            TimeActive = DateTime.Now;
        }
    }
}
