/*
 * Suppresses repeated packets. Upsert looks for a stored packet that matches the new one and
 * stores the new packet when none matches. It reports a duplicate only when the match was
 * refreshed fewer than the given number of seconds ago. Every match gets its timestamp reset to
 * now, so entries live on while repeats keep arriving. A timer started in the constructor purges
 * entries older than the lifetime once a minute, and that lifetime is the seconds value from the
 * most recent Upsert. List access is locked because the timer raises Elapsed on a thread-pool
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using EVBEBEX.Protocols;

namespace EVBEBEX.Protocols.Filtering
{
    internal class DuplicateFilter
    {
        private List<ItemMainPacket> packets;
        private System.Timers.Timer purgeTimer;
        private TimeSpan purgeInterval;
        /// <summary>
        /// Age in seconds at which PurgeExpired removes an entry; it starts at 3 and each Upsert
        /// call overwrites it.
        /// </summary>
        private int lifetimeSeconds;

        private List<ItemMainPacket> Packets
        {
            get { return packets; }
            set { packets = value; }
        }

        private int Lifetime
        {
            get { return lifetimeSeconds; }
            set { lifetimeSeconds = value; }
        }

        public DuplicateFilter()
        {
            packets = new List<ItemMainPacket>();
            purgeTimer = new System.Timers.Timer();
            // One minute, giving 60000 ms between purges.
            purgeInterval = new TimeSpan(0, 1, 0);
            lifetimeSeconds = 3;
            purgeTimer.Interval = purgeInterval.TotalMilliseconds;
            purgeTimer.Elapsed += new ElapsedEventHandler(OnPurgeTimerElapsed);
            purgeTimer.Enabled = true;
        }

        private void OnPurgeTimerElapsed(object sender, ElapsedEventArgs e)
        {
            PurgeExpired();
        }

        public void Clear()
        {
            lock (Packets)
            {
                Packets.Clear();
            }
        }

        public void PurgeExpired()
        {
            lock (Packets)
            {
                try
                {
                    Packets.RemoveAll(new Predicate<ItemMainPacket>(IsExpired));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// With seconds = 3, a match last seen 1 s ago returns true and one last seen 5 s ago
        /// returns false, and both get PacketTime reset to now. A packet with no match is added and
        /// returns false.
        /// </summary>
        public bool Upsert(ItemMainPacket packet, int seconds, bool compareDataOnly)
        {
            bool isDuplicate = false;
            Lifetime = seconds;
            lock (Packets)
            {
                try
                {
                    ItemMainPacket existing;
                    // compareDataOnly chooses between the EqualsData and EqualsDataFull
                    // comparisons, and Find returns the first match or null.
                    if (compareDataOnly)
                    {
                        existing = Packets.Find(p => p.EqualsData(packet));
                    }
                    else
                    {
                        existing = Packets.Find(p => p.EqualsDataFull(packet));
                    }

                    if (existing == null)
                    {
                        Packets.Add(packet);
                        isDuplicate = false;
                    }
                    else if (TimeHelpers.SecondsAgo(existing.PacketTime) >= seconds)
                    {
                        existing.PacketTime = DateTime.Now;
                        isDuplicate = false;
                    }
                    else
                    {
                        existing.PacketTime = DateTime.Now;
                        isDuplicate = true;
                    }
                }
                catch
                {
                    // Any exception during lookup or update lets the packet through as not a
                    // duplicate.
                    isDuplicate = false;
                }
            }
            return isDuplicate;
        }

        private bool IsExpired(ItemMainPacket packet)
        {
            // SecondsAgo truncates, so an entry 2.9 s old counts as 2 s and survives a 3 s
            // lifetime.
            return TimeHelpers.SecondsAgo(packet.PacketTime) >= Lifetime;
        }
    }
}
