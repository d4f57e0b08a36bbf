/*
 * Subclasses register types in ConfigureFactory, which the base constructor calls first; then
 * loaders run in registration order and hosted services are fetched and started. Objects are built
 * by reflection and cached in Singletons, so Get returns one shared object per registered type.
 */
using System;
using System.Linq;
using TinyFactory.Background;
using TinyFactory.FirstLoader;

namespace TinyFactory
{
    // Фабрика сервисов: регистрации из ConfigureFactory, затем загрузчики и фоновые службы
    public abstract class TinyFactoryService
    {
        private readonly FactoryCollection collection = new FactoryCollection();
        private readonly object padlock = new object();

        protected TinyFactoryService()
        {
            // Runs before the derived constructor's body, so fields that body assigns are still
            // unset here.
            ConfigureFactory(collection);

            foreach (var loader in collection.FirstLoaders)
                ((IFirstLoader)(loader.Value ? Get(loader.Key) : Create(loader.Key))).Execute();

            foreach (var service in collection.HostedServices)
                ((LoopService)Get(service)).Start();
        }

        protected abstract void ConfigureFactory(IFactoryCollection collection);

        public T Get<T>() where T : class
        {
            return (T)Get(typeof(T));
        }

        // Экземпляр зарегистрированного типа (null - тип не зарегистрирован)
        public object Get(Type type)
        {
            lock (padlock)
            {
                if (!collection.Singletons.TryGetValue(type, out var instance))
                    return null;

                // A stored null means not built yet; Create calls Get for parameters inside this
                // lock, which works because Monitor locks are reentrant.
                return instance ?? (collection.Singletons[type] = Create(type));
            }
        }

        // Конструктор с наибольшим числом параметров, параметры из регистраций
        private object Create(Type type)
        {
            // For constructors () and (A, B), (A, B) is chosen; an unregistered parameter type
            // gets null, and a type without public constructors makes First throw.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }
    }
}
