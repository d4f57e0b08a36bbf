/*
 * Routes status reports to two outputs. Each report raised by ReportStatusManager is matched to a
 * button by phone and pushed to long-poll clients. If that button allows events and has a number,
 * the report is also queued in the Surgard buffer. The handler subscribes in its constructor, so
 * it works from construction, and Execute adds nothing.
 */
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.CallbackAPI;
using AlarmButtonMonitor.Database;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Setting;
using EVBEBEX.Buffers.Surgard;
using TinyFactory.FirstLoader;

namespace AlarmButtonMonitor.Services
{
    public class ReportStatusHandler : IFirstLoader
    {
        private readonly ReportStatusManager? _manager;
        private readonly BufferManager _buffer;
        private readonly ButtonsManager _buttons;
        private readonly LongPollServer? _pollServer;
        private readonly AppConfig _app_config = AppConfig.Instance();

        public ReportStatusHandler(ReportStatusManager reports, BufferManager buffer,
            ButtonsManager buttons, LongPollServer pollServer)
        {
            _buffer = buffer;
            _buttons = buttons;
            _pollServer = pollServer;
            _manager = reports;

            reports.OnReport += AddEvents;
        }

        public void Execute()
        {

        }

        private void AddEvents(ReportStatus e)
        {
            // A report whose phone matches no button is dropped before anything is sent.
            var button = _buttons.GetPhone(e.Phone);

            if (button == null)
            {
                return;
            }

            // The long-poll report goes out even when SendEvents is off or Number is blank; only
            // the buffer step is gated by those checks.
            _pollServer?.SendReport(e, button);

            if (!button.SendEvents)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(button.Number))
            {
                return;
            }

            // IsFail chooses between the two configured Surgard codes, and the zone is the
            // button's current zone at the time the report arrives.
            _buffer.Add(new EVBEBEX.Buffers.Surgard.BufferData(1, -1,
                    button.Number,
                   e.IsFail ? _app_config.SurgardCodePointFail : _app_config.SurgardCodePoint,
                    "104", button.GetCurrentZone())
                );
        }
    }
}
