using System.Runtime.CompilerServices;

using AlarmButtonMonitor.Protocols;

namespace AlarmButtonMonitor.CloudClient
{
    /// <summary>
    /// Every builder goes through Packet, so each packet's query is the name of its
    /// MonitorPacketType member.
    /// </summary>
    public static class PacketBuilder
    {
        /// <summary>
        /// Формирует пакет с типом
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient Packet(MonitorPacketType type, object data = null)
        {
            // The query is the enum member's name as text, so renaming a MonitorPacketType member
            // changes the string that is sent.
            PacketClient packet = new PacketClient()
            {
                query = type.ToString()
            };
            // Left null when no data is passed, as GetCompany and GetButtons do.
            packet.data = data;
            return packet;
        }
        /// <summary>
        /// Формирует пакет Авторизации
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient Auth(int uid, string key, int ver)
        {
            return Packet(MonitorPacketType.Auth, BuildData.Auth(uid, key, ver));
        }
        /// <summary>
        /// Формирует пакет пинга
        /// </summary>
        /// <param name="phone">Телефон</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient Ping(string phone = "")
        {
            // Always attaches a Phone payload, even when the caller gives no phone.
            return Packet(MonitorPacketType.Ping, BuildData.Phone(phone));
        }
        /// <summary>
        /// Формирует пакет запроса данных о компании
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient GetCompany()
        {
            return Packet(MonitorPacketType.GetCompany);
        }
        /// <summary>
        /// Формирует пакет установки данных о компании
        /// </summary>
        /// <param name="name">Название</param>
        /// <param name="phone_contact">Контактный телефон</param>
        /// <param name="phone_alarm">Телефон тревожной группы</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient SetCompany(string name, string phone_contact, string phone_alarm)
        {
            return Packet(MonitorPacketType.SetCompany, BuildData.Company(name, phone_contact, phone_alarm));
        }
        /// <summary>
        /// Формирует пакет сообщения о нажатии кнопки
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient ButtonSend(string id)
        {
            // ButtonSend, AddButton and DeleteButton build the same Button payload; only the query
            // type tells them apart.
            return Packet(MonitorPacketType.ButtonSend, BuildData.Button(id));
        }
        /// <summary>
        /// Формирует пакет запроса списка кнопок
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient GetButtons()
        {
            // The method is named GetButtons, but the query it sends is ButtonGet.
            return Packet(MonitorPacketType.ButtonGet);
        }
        /// <summary>
        /// Формирует пакет добавления кнопки
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient AddButton(string id)
        {
            return Packet(MonitorPacketType.ButtonAdd, BuildData.Button(id));
        }
        /// <summary>
        /// Формирует пакет удаления кнопки
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient DeleteButton(string id)
        {
            return Packet(MonitorPacketType.ButtonDelete, BuildData.Button(id));
        }
        /// <summary>
        /// Формирует пакет принятие тревоги
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PacketClient AlarmAccepted(int index, string id)
        {
            // The payload pairs the alarm index with the button id.
            return Packet(MonitorPacketType.AlarmAccepted, BuildData.Alarm(index, id));
        }
    }
}
