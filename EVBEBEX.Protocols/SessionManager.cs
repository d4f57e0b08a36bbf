/*
 * Keeps a list of ItemSession records, each tied to an object number and a socket handle, and lets
 * callers add, remove, timestamp and look them up. Each read or change of the list locks on the
 * list object itself. The lookup methods hand back new collections, so callers can iterate them
 * without holding that lock, while the ItemSession objects inside are shared with the manager.
 */
using CYSANIX.Sockets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVBEBEX.Protocols
{
    public class SessionManager
    {
        List<ItemSession> Sessions;
        public int CountSession => Sessions.Count;
        internal SessionManager()
        {
            Sessions = new List<ItemSession>();
        }

        /// <summary>
        /// Returns false only when the number already has a session and the socket does too. For
        /// example, with "A" on socket 5, adding ("A", 7) succeeds, but adding ("A", 5) returns
        /// false; a new number on socket 5 is added without any socket check.
        /// </summary>
        internal bool AddSession(string connection_number, IntPtr socket_id, string ip_address, int port)
        {
            if (GetSessions(connection_number).Count == 0)
            {
                lock (Sessions) {
                    Sessions.Add(new ItemSession(connection_number, socket_id, ip_address, port));
                }
                return true;
            }
            else
            {
                if (GetSessions(socket_id).Count == 0)
                {
                    lock (Sessions) {
                        Sessions.Add(new ItemSession(connection_number, socket_id, ip_address, port));
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        internal void RemoveByObjectNumber(string object_num)
        {
            lock (Sessions) {
                Sessions.RemoveAll(e => e.ObjectNumber.Equals(object_num));
            }
        }
        internal void RemoveBySocket(IntPtr socket_id)
        {
            lock (Sessions)
            {
                Sessions.RemoveAll(e => e.SocketID.Equals(socket_id));
            }
        }

        /// <summary>
        /// Stamps the current time only on records that match both the number and the socket, so
        /// other sockets under the same number keep their old time.
        /// </summary>
        internal void RefreshSession(IntPtr socket_id, string connection_number)
        {
            lock (Sessions) {
                var copySessions = Sessions.ToArray();
                foreach (var item in copySessions)
                {
                    if (item.ObjectNumber.Equals(connection_number))
                    {
                        if (item.SocketID.Equals(socket_id))
                        {
                            item.TimeActive = DateTime.Now;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stamps every record for the number, whatever its socket, with the field writes done
        /// after the lock is released.
        /// </summary>
        internal void ResetSessionConnection(string connection_number)
        {
            ItemSession[] copySessions;
            lock (Sessions)
                copySessions = Sessions.ToArray();
            foreach (var item in copySessions)
            {
                if (item.ObjectNumber.Equals(connection_number))
                {
                    item.TimeActive = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Stamps every record on the socket, whatever its number.
        /// </summary>
        internal void RefreshBySocket(IntPtr socket_id)
        {
            lock (Sessions) {
                var copySessions = Sessions.ToArray();
                foreach (var item in copySessions)
                {
                    if (item.SocketID.Equals(socket_id))
                    {
                        item.TimeActive = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// FindAll builds a fresh list, so a number with no sessions gives an empty list, not null.
        /// </summary>
        public List<ItemSession> GetSessions(string object_num)
        {
            var result = new List<ItemSession>();
            lock (Sessions)
                result = Sessions.FindAll(e => e.ObjectNumber.Equals(object_num));
            return result;
        }
        public List<ItemSession> GetSessions(IntPtr socket_id)
        {
            var result = new List<ItemSession>();
            lock (Sessions)
                result = Sessions.FindAll(e => e.SocketID.Equals(socket_id));
            return result;
        }
        /// <summary>
        /// ToArray gives a snapshot that later adds and removes do not change.
        /// </summary>
        public IReadOnlyList<ItemSession> GetSessions()
        {
            IReadOnlyList<ItemSession> result;
            lock (Sessions)
                result = Sessions.ToArray();
            return result;
        }

    }
}
