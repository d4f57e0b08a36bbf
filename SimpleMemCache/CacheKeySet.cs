/*
 * Records keys with the time each was last added, answering whether a key is still live without
 * storing any value. A key counts as present while its age is under LifeTime. Contains deletes an
 * expired key when it finds one, and AutoRemove, called by the LifeService timer when enabled,
 * removes the rest. All dictionary changes happen under locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimpleMemCache
{
    /// <summary>
    /// Ключ без значения для проверки
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class KeySet<T> : LifeService, ICacheCollection<T>
    {
        private Dictionary<T, DateTime> cache = new Dictionary<T, DateTime>();
        object locker = new object();

        public KeySet() : base() { }
        public KeySet(TimeSpan life_time, bool timer = false) : base(life_time, timer) { }

        public IEnumerable<T> GetCollection()
        {
            List<T> result = new List<T>(cache.Count);
            KeyValuePair<T, DateTime>[] rows;
            // Entries are copied under the lock and filtered by age outside it, so the result
            // reflects the moment of the copy.
            lock (locker)
                rows = cache.ToArray();

            foreach (var row in rows)
            {
                if (timeServices.CheckAlive(row.Value, LifeTime))
                    result.Add(row.Key);
            }
            return result;
        }

        public bool IsEmpty()
        {
            lock (locker)
            {
                // True also when keys remain but all of them are expired.
                return cache.Count == 0 || cache.Count(o => timeServices.CheckAlive(o.Value, LifeTime)) == 0;
            }
        }

        protected override void AutoRemove()
        {
            KeyValuePair<T, DateTime>[] rows;
            // Snapshot under the lock, then relock per removal, keeping each lock hold short.
            lock (locker)
                rows = cache.ToArray();
            foreach (var row in rows)
            {
                if (!timeServices.CheckAlive(row.Value, LifeTime))
                    lock (locker)
                    {
                        cache.Remove(row.Key);
                    }
            }
        }

        /// <summary>
        /// Присутствует ли ключ
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Contains(T key)
        {
            lock (locker)
            {
                // A key that is found but expired is removed and reported as absent.
                if (cache.TryGetValue(key, out DateTime time))
                {
                    if (timeServices.CheckAlive(time, LifeTime))
                        return true;
                    else
                        cache.Remove(key);
                }

                return false;
            }
        }

        /// <summary>
        /// Добавить или обновить время, если ключ уже присутствует
        /// </summary>
        /// <param name="key"></param>
        public void AddOrUpdate(T key)
        {
            lock (locker)
            {
                var now = timeServices.GetNow();

                // An existing key only has its time reset to now, e.g. a key added 4 minutes ago
                // with a 5 minute LifeTime gets a fresh 5 minutes.
                if (cache.ContainsKey(key))
                    cache[key] = now;
                else
                    cache.Add(key, now);
            }
        }

        /// <summary>
        /// Удалить по ключу
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Remove(T key)
        {
            lock (locker)
            {
                // Removes regardless of age, so it can return true for a key that had already
                // expired.
                return cache.Remove(key);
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
