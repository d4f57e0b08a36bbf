using System;
using System.Runtime.CompilerServices;
using TinyFactory;

namespace AlarmButtonMonitor
{
    public enum ButtonDeviceType
    {
        Unknown,
        Evotor,
        Android,
        IOS,
        Windows
    }

    public enum ButtonEditeResult
    {
        None,
        AddSuccess,
        AddError,
        NotExist,
        AnotherCompany,
        DeleteSuccess,
        DeleteError,
        UsedMaxLimit
    }

    public enum KnowEventsType
    {
        Default,
        System,
        Error,
        Alarm,
        Point,
        PointFail
    }

    public enum KnowSettingType
    {
        Cloud,
        Modem,
        Modem2,
        Surgard,
        Company,
        Sound,
        Push,
        LocationLog,
        MapProvider
    }

    public enum KnowSoundType
    {
        Alarm
    }

    public enum ModemEventType
    {
        Call,
        Sms
    }

    public enum Client2ServerQueryType
    {
        NN
    }

    public enum MonitorPacketType
    {
        None,
        Ping,
        Auth,
        GetCompany,
        SetCompany,
        ButtonSend,
        ButtonGet,
        ButtonAdd,
        ButtonAddResult,
        ButtonDelete,
        ButtonDeleteResult,
        Alarm,
        AlarmAccepted,
        LocationUpdate
    }
}

namespace AlarmButtonMonitor.GsmModem.State
{
    public interface IModemState
    {
        void Connected();
        void Disconnected();
    }

    public interface IModemStateContext : IModemState
    {
        // Events
        event EventHandler OnConnected;
        event EventHandler OnDisconnected;

        void SetState(IModemState state);
        void Refresh();
        void PushConnected();
        void PushDisconnected();
    }

    // Состояние модема: события только при смене состояния
    public class ModemStateContext : IModemStateContext
    {
        private IModemState _state;

        public event EventHandler OnConnected;
        public event EventHandler OnDisconnected;

        public ModemStateContext()
        {
            Refresh();
        }

        public void SetState(IModemState state) => _state = state;
        public void Refresh() => SetState(new ModemState(this, null));
        public void Connected() => _state.Connected();
        public void Disconnected() => _state.Disconnected();
        public void PushConnected() => OnConnected?.Invoke(this, EventArgs.Empty);
        public void PushDisconnected() => OnDisconnected?.Invoke(this, EventArgs.Empty);

        private class ModemState : IModemState
        {
            private readonly ModemStateContext _context;
            private readonly bool? _connected;

            public ModemState(ModemStateContext context, bool? connected)
            {
                _context = context;
                _connected = connected;
            }

            public void Connected()
            {
                if (_connected == true) return;
                _context.SetState(new ModemState(_context, true));
                _context.PushConnected();
            }

            public void Disconnected()
            {
                if (_connected == false) return;
                _context.SetState(new ModemState(_context, false));
                _context.PushDisconnected();
            }
        }
    }
}

namespace AlarmButtonMonitor.Buttons
{
    public class ItemAlarmPhone
    {
    }
}

namespace AlarmButtonMonitor.Maps
{
    public static class Description
    {
        public const string SURGARD_ALARM_DEFAULT = "1120";
        public const string SURGARD_RECOVERY_DEFAULT = "3120";
    }
}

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
