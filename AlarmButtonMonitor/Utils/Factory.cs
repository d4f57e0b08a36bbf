/*
 * Holds the program's single service container. ConfigureFactory registers most types as
 * singletons, three services as first loaders and two as hosted services. Resolve hands out
 * instances from this container. GetInstance builds the container on the first request under a
 * lock and returns the same one afterwards, so every Resolve call in the process draws from one
 * set of singletons. When ConfigureFactory runs relative to construction is decided by the
 * TinyFactoryService base class.
 */
using System.Runtime.CompilerServices;
using TinyFactory;

namespace AlarmButtonMonitor.Utils
{
    public class Factory : TinyFactoryService
    {
        // Fields
        private static readonly object instanceLock;
        private static Factory instance;

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void ConfigureFactory(TinyFactory.IFactoryCollection collection)
        {
            TinyFactory.FactoryCollectionExt.AddSingleton<AlarmButtonMonitor.Buttons.ButtonsRepository>(collection);
            TinyFactory.FactoryCollectionExt.AddSingleton<AlarmButtonMonitor.Database.ReportStatusRepository>(collection);
            TinyFactory.FactoryCollectionExt.AddSingleton<AlarmButtonMonitor.CallbackAPI.LongPollServer>(collection);
            TinyFactory.FactoryCollectionExt.AddSingleton<AlarmButtonMonitor.Buttons.ButtonsManager>(collection);
            TinyFactory.FactoryCollectionExt.AddSingleton<AlarmButtonMonitor.Events.EventsManager>(collection);
            TinyFactory.FactoryCollectionExt.AddSingleton<AlarmButtonMonitor.Events.AlarmManager>(collection);
            TinyFactory.FactoryCollectionExt.AddSingleton<AlarmButtonMonitor.Events.ReportStatusManager>(collection);
            TinyFactory.FactoryCollectionExt.AddSingleton<AlarmButtonMonitor.GsmModem.ModemController>(collection);
            // BufferManager is registered with a ready-made instance built from
            // PathHelper.PathData and the Surgard.bsqlite file name, rather than left for the
            // container to construct.
            TinyFactory.FactoryCollectionExt.AddSingleton<EVBEBEX.Buffers.Surgard.BufferManager>(collection, new EVBEBEX.Buffers.Surgard.BufferManager(PathHelper.PathData, "Surgard.bsqlite"));
            TinyFactory.FactoryCollectionExt.AddFirstLoader<AlarmButtonMonitor.Services.SoundMaker>(collection, true);
            TinyFactory.FactoryCollectionExt.AddFirstLoader<AlarmButtonMonitor.Services.LongPollHandler>(collection, true);
            TinyFactory.FactoryCollectionExt.AddFirstLoader<AlarmButtonMonitor.Services.ReportStatusHandler>(collection, true);
            TinyFactory.FactoryCollectionExt.AddHostedService<AlarmButtonMonitor.Services.PointTimeCheck>(collection);
            TinyFactory.FactoryCollectionExt.AddHostedService<AlarmButtonMonitor.Services.BackupService>(collection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Factory GetInstance()
        {
            // The lock makes concurrent first calls share one Factory. Without it, two threads
            // could both see null and build separate containers, each with its own singletons.
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new Factory();
                }

                return instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T Resolve<T>() where T : class
        {
            return GetInstance().Get<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Factory()
        {
            instanceLock = new object();
        }
    }
}
