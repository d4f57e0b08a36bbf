/*
 * Keeps values in a list, each wrapped with the time it was last added or refreshed, and treats a
 * value as expired once that time is older than LifeTime. Values are matched with object.Equals or
 * a caller predicate, so AddOrUpdate with an equal value refreshes the existing entry instead of
 * adding a second one. Readers skip expired entries; TakeAll and TakeFirst also delete the expired
 * matches they meet, and AutoRemove sweeps the rest when the LifeService timer runs it. Every
 * access to the list happens under locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SimpleMemCache
{
    /// <summary>
    /// Кэш коллекция, возможность перебора всех с сохранением элементов в кэше.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class FunctionalCache<T> : LifeService, ICacheCollection<T>
    {
        private List<CacheContainer<T>> cache = new List<CacheContainer<T>>();
        object locker = new object();

        public FunctionalCache() : base() { }
        public FunctionalCache(TimeSpan life_time, bool timer = false) : base(life_time, timer) { }

        protected override void AutoRemove()
        {
            // Takes a snapshot under the lock, then checks ages outside it and relocks only for
            // each removal, so other callers are not blocked for the whole sweep; removing a row
            // that is already gone does nothing.
            CacheContainer<T>[] rows;
            lock (locker)
                rows = cache.ToArray();
            foreach (var row in rows)
            {
                if (!timeServices.CheckAlive(row.Time, LifeTime))
                    lock (locker)
                    {
                        cache.Remove(row);
                    }
            }
        }

        /// <summary>
        /// Все указанные элементы
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetCollection()
        {
            lock (locker)
            {
                return cache.Where(o => timeServices.CheckAlive(o.Time, LifeTime)).Select(o => o.Data).ToList();
            }
        }

        public bool IsEmpty()
        {
            lock (locker)
            {
                // Also true when entries remain but all of them are expired; nothing is removed
                // here.
                return cache.Count == 0 || cache.Count(o => timeServices.CheckAlive(o.Time, LifeTime)) == 0;
            }
        }

        /// <summary>
        /// Отфильтрованная по предикату коллекция
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public bool TakeAll(Func<T, bool> predicate, out IEnumerable<T> collection)
        {
            lock (locker)
            {
                var result = new List<T>(cache.Count);

                // ToArray snapshots the matches because the loop removes from the same list, which
                // would break a live enumeration.
                foreach (var row in cache.Where(o => predicate.Invoke(o.Data)).ToArray())
                {
                    if (timeServices.CheckAlive(row.Time, LifeTime))
                        result.Add(row.Data);
                    else
                        cache.Remove(row);
                }

                collection = result;
                // With no live match this returns false together with an empty list, not null.
                return result.Count > 0;
            }
        }

        /// <summary>
        /// Первый отфильтрованный по предикату результат
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public bool TakeFirst(Func<T, bool> predicate, out T value)
        {
            lock (locker)
            {
                // Only the first match is checked: if it has expired it is deleted and false is
                // returned, without looking at later matches.
                var row = cache.FirstOrDefault(o => predicate.Invoke(o.Data));
                if (row != null)
                {
                    if (timeServices.CheckAlive(row.Time, LifeTime))
                    {
                        value = row.Data;
                        return true;
                    }
                    else
                        cache.Remove(row);
                }
                value = default;
                return false;
            }
        }

        /// <summary>
        /// Добавляет или обновляет если найден такой экземпляр value (используется FirstOrDefault)
        /// </summary>
        /// <param name="value"></param>
        public void AddOrUpdate(T value)
        {
            lock (locker)
            {
                var now = timeServices.GetNow();
                // Equal values only get a new time; the instance already stored is kept, not
                // replaced by value.
                var row = cache.Find(o => Equals(o.Data, value));
                if (row != null)
                    row.Time = now;
                else
                    cache.Add(new CacheContainer<T>(now, value));
            }
        }

        /// <summary>
        /// Удаление по предикату
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public bool Remove(Func<T, bool> predicate)
        {
            lock (locker)
            {
                // Expiry is ignored, so expired matches count toward a true result.
                return cache.RemoveAll(o => predicate.Invoke(o.Data)) > 0;
            }
        }

        /// <summary>
        /// Удаление всех равных значений
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Remove(T value)
        {
            lock (locker)
            {
                return cache.RemoveAll(o => Equals(o.Data, value)) > 0;
            }
        }
    }
}
