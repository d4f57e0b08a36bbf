using System;

namespace SimpleMemCache
{
    /// <summary>
    /// Кэш коллекция с индексом
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class IndexedCache<T> : KeyCache<int, T>
    {
        public IndexedCache() : base() { }
        /// <summary>
        /// Keys are int; both constructors only forward to KeyCache.
        /// </summary>
        public IndexedCache(TimeSpan life_time, bool timer = false) : base(life_time, timer) { }
    }
}
