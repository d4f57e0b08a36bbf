/*
 * Maps keys to values, each wrapped with the time it was last written, and hides a value once its
 * age reaches LifeTime. AddOrUpdate reuses the existing container for a key, updating value and
 * time together. TryGet and TakeFirst delete the expired entries they touch, GetKey and
 * GetCollection only skip them, and AutoRemove sweeps the dictionary when the LifeService timer is
 * on. All changes to the dictionary happen under locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimpleMemCache
{
    /// <summary>
    /// Кэш коллекция с указанием ключа
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class KeyCache<TKey, TValue> : LifeService, ICacheCollection<TValue>
    {
        private Dictionary<TKey, CacheContainer<TValue>> cache = new Dictionary<TKey, CacheContainer<TValue>>();
        object locker = new object();

        public KeyCache() : base() { }
        public KeyCache(TimeSpan life_time, bool timer = false) : base(life_time, timer) { }

        protected override void AutoRemove()
        {
            KeyValuePair<TKey, CacheContainer<TValue>>[] rows;
            // Snapshot first, then relock per row, so a long sweep does not hold the lock
            // throughout.
            lock (locker)
                rows = cache.ToArray();
            foreach (var row in rows)
            {
                if (!timeServices.CheckAlive(row.Value.Time, LifeTime))
                    lock (locker)
                    {
                        cache.Remove(row.Key);
                    }
            }
        }

        /// <summary>
        /// Все указанные значения
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TValue> GetCollection()
        {
            // cache.Count only sizes the list; the entries are copied under the lock in the next
            // step and filtered by age after it is released.
            List<TValue> result = new List<TValue>(cache.Count);
            KeyValuePair<TKey, CacheContainer<TValue>>[] rows;
            lock (locker)
                rows = cache.ToArray();

            foreach (var row in rows)
            {
                if (timeServices.CheckAlive(row.Value.Time, LifeTime))
                    result.Add(row.Value.Data);
            }
            return result;
        }

        public bool IsEmpty()
        {
            lock (locker)
            {
                // True also when entries remain but all of them have expired.
                return cache.Count == 0 || cache.Count(o => timeServices.CheckAlive(o.Value.Time, LifeTime)) == 0;
            }
        }

        /// <summary>
        /// Первый отфильтрованный по предикату результат
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public bool TakeFirst(Func<TValue, bool> predicate, out TValue value)
        {
            lock (locker)
            {
                // Iterates a copy so expired matches can be removed mid-loop; unlike
                // FunctionalCache.TakeFirst it keeps searching after an expired match, and "first"
                // follows Dictionary enumeration order, which is not defined.
                foreach (var row in cache.ToArray())
                    if (predicate.Invoke(row.Value.Data))
                    {
                        if (timeServices.CheckAlive(row.Value.Time, LifeTime))
                        {
                            value = row.Value.Data;
                            return true;
                        }
                        else
                            cache.Remove(row.Key);
                    }

                value = default;
                return false;
            }
        }

        /// <summary>
        /// Попутка получить элемент по ключу
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGet(TKey key, out TValue value)
        {
            lock (locker)
            {
                // An entry that is found but expired is removed and reported as missing, the same
                // as an absent key.
                if (cache.TryGetValue(key, out var container))
                {
                    if (timeServices.CheckAlive(container.Time, LifeTime))
                    {
                        value = container.Data;
                        return true;
                    }
                    else
                        cache.Remove(key);
                }

                value = default;
                return false;
            }
        }

        /// <summary>
        /// Ключ первого элемента, равного значению
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public TKey GetKey(TValue value)
        {
            lock (locker)
            {
                // Expired equal values are skipped but not removed; with no live match the result
                // is default(TKey), which is 0 for IndexedCache.
                foreach (var row in cache)
                    if (Equals(row.Value.Data, value) && timeServices.CheckAlive(row.Value.Time, LifeTime))
                        return row.Key;

                return default;
            }
        }

        /// <summary>
        /// Добавить или обновить элемент с указанием ключа
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddOrUpdate(TKey key, TValue value)
        {
            lock (locker)
            {
                var now = timeServices.GetNow();

                // Update sets value and time on the same container, so no new container is created
                // for an existing key.
                if (cache.TryGetValue(key, out CacheContainer<TValue> container))
                    container.Update(now, value);
                else
                    cache.Add(key, new CacheContainer<TValue>(now, value));
            }
        }

        /// <summary>
        /// Удаление по ключу
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Remove(TKey key)
        {
            lock (locker)
            {
                // Ignores age; true means an entry, live or expired, was removed.
                return cache.Remove(key);
            }
        }

        /// <summary>
        /// Удаление по равенству значению
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Remove(TValue value)
        {
            lock (locker)
            {
                // Removes only the first equal entry found in dictionary order, even if it has
                // expired; any other equal entries stay.
                foreach (var row in cache.ToArray())
                    if (Equals(row.Value.Data, value))
                    {
                        cache.Remove(row.Key);
                        return true;
                    }
                return false;
            }
        }

        /// <summary>
        /// Удаляет все результаты
        /// </summary>
        public void Clear()
        {
            lock (locker)
            {
                cache.Clear();
            }
        }
    }
}
