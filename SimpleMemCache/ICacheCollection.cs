using System.Collections.Generic;

namespace SimpleMemCache
{
    /// <summary>
    /// Read view of a cache: current items plus an emptiness check.
    /// </summary>
    public interface ICacheCollection<T>
    {
        /// <summary>
        /// Получить все актуальные элементы, не просроченные
        /// </summary>
        /// <returns></returns>
        IEnumerable<T> GetCollection();
        /// <summary>
        /// Пусто ли
        /// </summary>
        /// <returns></returns>
        bool IsEmpty();
    }
}
