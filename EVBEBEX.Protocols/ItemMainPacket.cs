/*
 * Holds one item record made of six string fields plus a local creation time and an integer key,
 * and compares two records by their string content. The three constructors differ only in which
 * strings the caller supplies; any field not supplied starts as an empty string rather than null.
 * EqualsData compares a core set of four fields, while EqualsDataFull compares all six strings.
 */
using System;
using System.Runtime.CompilerServices;

namespace EVBEBEX.Protocols
{
    public class ItemMainPacket
    {
        #region Properties
        public DateTime PacketTime { get; set; }

        public int IndexKey { get; set; }

        public string Line { get; set; }

        public string Receiver { get; set; }

        public string Number { get; set; }

        public string Code { get; set; }

        public string Section { get; set; }

        public string Zone { get; set; }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemMainPacket()
        {
            // Each constructor stamps the local clock time at creation, so two records built from
            // the same values still differ in PacketTime.
            PacketTime = DateTime.Now;
            // All three constructors start IndexKey at -1; only the public setter changes it
            // afterwards.
            IndexKey = -1;
            Line = string.Empty;
            Receiver = string.Empty;
            Number = string.Empty;
            Code = string.Empty;
            Section = string.Empty;
            Zone = string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemMainPacket(string number, string code, string section, string zone)
        {
            this.PacketTime = DateTime.Now;
            this.IndexKey = -1;
            // Arguments are stored as given; a null here makes EqualsData or EqualsDataFull throw
            // when they call Equals on that field.
            this.Number = number;
            this.Code = code;
            this.Section = section;
            this.Zone = zone;
            this.Line = string.Empty;
            this.Receiver = string.Empty;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemMainPacket(string line, string receiver, string number, string code, string section, string zone)
        {
            this.PacketTime = DateTime.Now;
            this.IndexKey = -1;
            this.Line = line;
            this.Receiver = receiver;
            this.Number = number;
            this.Code = code;
            this.Section = section;
            this.Zone = zone;
        }


        #region Public Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool EqualsData(ItemMainPacket obj)
        {
            // Uses case-sensitive ordinal string comparison and ignores Line, Receiver, PacketTime
            // and IndexKey, so two records that differ only in Receiver still return true; a null
            // obj throws.
            if (Number.Equals(obj.Number) && Code.Equals(obj.Code) && Section.Equals(obj.Section) && Zone.Equals(obj.Zone))
                return true;
            else return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool EqualsDataFull(ItemMainPacket obj)
        {
            // Extends EqualsData with Line and Receiver but still ignores PacketTime and IndexKey.
            if (Line.Equals(obj.Line) && Receiver.Equals(obj.Receiver) && Number.Equals(obj.Number) && Code.Equals(obj.Code) && Section.Equals(obj.Section) && Zone.Equals(obj.Zone))
                return true;
            else return false;
        }
        #endregion
    }
}
