/*
 * Records what the factory must build: singleton types with an optional ready instance, first
 * loaders with a flag saying whether to keep them, and hosted services. FirstLoaders and
 * HostedServices keep registration order. Kept loaders and hosted services are also entered in
 * Singletons with a null instance, so the factory builds and caches them on the first Get. The
 * generic extensions only forward typeof(T).
 */
using System;
using System.Collections.Generic;

namespace TinyFactory
{
    // Регистрации фабрики
    public interface IFactoryCollection
    {
        void AddSingleton(Type type, object instance = null);
        void AddFirstLoader(Type type, bool singleton);
        void AddHostedService(Type type);
    }

    internal class FactoryCollection : IFactoryCollection
    {
        // Одиночки: тип -> экземпляр (null - ещё не создан)
        internal readonly Dictionary<Type, object> Singletons = new Dictionary<Type, object>();
        /// <summary>
        /// Value is the singleton flag; a type added twice is listed twice and executed twice.
        /// </summary>
        internal readonly List<KeyValuePair<Type, bool>> FirstLoaders = new List<KeyValuePair<Type, bool>>();
        internal readonly List<Type> HostedServices = new List<Type>();

        public void AddSingleton(Type type, object instance = null)
        {
            // Uses indexer assignment, so registering a type again replaces its entry: a later
            // call without an instance resets a given instance to null, and the factory builds a
            // new one.
            Singletons[type] = instance;
        }

        // singleton: созданный загрузчик остаётся доступен через Get
        public void AddFirstLoader(Type type, bool singleton)
        {
            FirstLoaders.Add(new KeyValuePair<Type, bool>(type, singleton));
            if (singleton)
                AddSingleton(type);
        }

        // Фоновая служба также доступна через Get
        public void AddHostedService(Type type)
        {
            HostedServices.Add(type);
            AddSingleton(type);
        }
    }

    public static class FactoryCollectionExt
    {
        public static void AddSingleton<T>(this IFactoryCollection collection) where T : class
        {
            collection.AddSingleton(typeof(T));
        }

        public static void AddSingleton<T>(this IFactoryCollection collection, T instance) where T : class
        {
            collection.AddSingleton(typeof(T), instance);
        }

        public static void AddFirstLoader<T>(this IFactoryCollection collection, bool singleton) where T : class, FirstLoader.IFirstLoader
        {
            collection.AddFirstLoader(typeof(T), singleton);
        }

        public static void AddHostedService<T>(this IFactoryCollection collection) where T : Background.LoopService
        {
            collection.AddHostedService(typeof(T));
        }
    }
}
