/*
 * Holds the state of one socket client: its handle, address, port, an authorization flag and two
 * timestamps. Both constructors set TimeAuth and TimePing to the current local time, so a new item
 * starts out alive. Alive checks TimePing against a 60 limit, so TimePing must be assigned again
 * for the item to stay alive.
 */
using System;
using TinyFactory;
using System.Runtime.CompilerServices;

namespace AlarmButtonMonitor.CallbackAPI
{
    /// <summary>
    /// Класс элемента ClientApi
    /// </summary>
    public class ItemClientApi
    {
        /// <summary>
        /// ID сокета
        /// </summary>
        public IntPtr SocketID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// IP адрес сокета
        /// </summary>
        public string IPAdress { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Порт сокета
        /// </summary>
        public int Port { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Состояние авторизации
        /// </summary>
        public bool Auth { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Время авторизации
        /// </summary>
        public DateTime TimeAuth { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// TimePing is the only value Alive reads, and nothing in this class refreshes it after
        /// construction.
        /// </summary>
        public DateTime TimePing { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Конструктор класса
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemClientApi()
        {
            // Port and Auth keep their defaults, 0 and false, and IPAdress starts as an empty
            // string rather than null.
            SocketID = IntPtr.Zero;
            IPAdress = "";
            TimeAuth = DateTime.Now;
            TimePing = DateTime.Now;
        }
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="id">ID сокета</param>
        /// <param name="ip">IP адрес</param>
        /// <param name="port">Порт</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemClientApi(IntPtr id, string ip, int port)
        {
            SocketID = id;
            IPAdress = ip;
            Port = port;
            // Auth stays false even though TimeAuth is set to now, so TimeAuth alone does not show
            // that authorization took place.
            TimeAuth = DateTime.Now;
            TimePing = DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Alive()
        {
            // Exactly 60 still counts as alive: a result of 60 returns true and 61 returns false.
            if (TimePing.DifferenceSeconds() > 60) { return false; }
            return true;
        }
    }
}
