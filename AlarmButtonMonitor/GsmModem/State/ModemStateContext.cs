/*
 * Turns repeated Connected and Disconnected reports into events that fire only when the reported
 * state changes. The context forwards each report to its current state object. When the report
 * differs from the value that object remembers, the object replaces itself in the context with a
 * new state holding the new value, then raises the matching event through PushConnected or
 * PushDisconnected. Refresh resets to an unknown state.
 */
using System;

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
            /// <summary>
            /// A null value means the state is unknown, so neither early return fires: the first
            /// report after construction or Refresh always raises its event.
            /// </summary>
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
