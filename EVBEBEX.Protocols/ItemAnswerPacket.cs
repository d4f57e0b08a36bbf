/*
 * Holds one answer from an items module: answer type, device or gateway number, section, zone and
 * a true/false result, stamped with a local time. Setters and constructors are internal, so only
 * this assembly can create or fill an instance, and other code sees it as read-only.
 */
using System;
using System.Runtime.CompilerServices;

namespace EVBEBEX.Protocols
{
    //Класс для хранения ответов Items модуля
    public class ItemAnswerPacket
    {
        private DateTime ptPacketTime;
        public DateTime PacketTime
        {
            get { return this.ptPacketTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { this.ptPacketTime = value; }
        }

        private AnswerType tType;
        //Тип ответа
        public AnswerType Type
        {
            get { return this.tType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { this.tType = value; }
        }

        private string pNumber;
        //номер устройства/шлюза
        public string Number
        {
            get { return this.pNumber; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { this.pNumber = value; }
        }

        private string pSection;
        //раздел(subsystem, port)
        public string Section
        {
            get { return this.pSection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { this.pSection = value; }
        }

        private string pZone;
        //зона(address)
        public string Zone
        {
            get { return this.pZone; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { this.pZone = value; }
        }

        //результат(true, false)
        private bool pResult;
        public bool Result
        {
            get { return this.pResult; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { this.pResult = value; }
        }

        /// <summary>
        /// Sets the three strings to empty rather than null; Type keeps its default value and
        /// Result stays false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ItemAnswerPacket()
        {
            Number = string.Empty;
            Zone = string.Empty;
            Section = string.Empty;
            // DateTime.Now is local time, taken when the object is built.
            PacketTime = DateTime.Now;
        }

        /// <summary>
        /// Stores the arguments as given, with no checks, so a null string stays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ItemAnswerPacket(AnswerType type, string num, string section, string zone, bool result)
        {
            Type = type;
            Number = num;
            Section = section;
            Zone = zone;
            Result = result;
            // Like the parameterless constructor, stamps local construction time.
            PacketTime = DateTime.Now;
        }
    }
}
