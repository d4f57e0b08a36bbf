/*
 * Pairs a cached value with the time it was last stored or refreshed, which expiry checks measure
 * from.
 */
using System;

namespace SimpleMemCache
{
    internal class CacheContainer<T>
    {
        public DateTime Time;
        public T Data;

        public CacheContainer(DateTime time, T data)
        {
            Update(time, data);
        }

        public void Update(DateTime time, T data)
        {
            Time = time;
            Data = data;
        }

    }
}
