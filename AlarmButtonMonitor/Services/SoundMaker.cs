/*
 * Plays the embedded alarm sound when EventsManager raises a new PointFail or Alarm event,
 * provided the SoundAlarm setting is on. Playback runs on a thread-pool task, so the code raising
 * the event is not held up. The shared SoundPlayer is locked, so overlapping events load and play
 * it one at a time.
 */
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Properties;
using AlarmButtonMonitor.Setting;
using System;
using System.Media;
using System.Threading.Tasks;
using TinyFactory.FirstLoader;

namespace AlarmButtonMonitor.Services
{
    // проигрывание Звуков
    public class SoundMaker : IFirstLoader
    {
        private SoundPlayer? _player;
        private readonly AppConfig _settings = AppConfig.Instance();
        private EventsManager? _manager;

        public SoundMaker(EventsManager manager)
        {
            _player = new SoundPlayer(Resources.Sound);
            _manager = manager;

            manager.EventNew += Manager_EventNew;
        }

        private void Manager_EventNew(ItemEvent e)
        {
            // PointFail and Alarm lead to the same alarm sound; other event types play nothing.
            if (e.Type == KnowEventsType.PointFail)
            {
                PlaySound(KnowSoundType.Alarm);
                return;
            }

            if (e.Type == KnowEventsType.Alarm)
            {
                PlaySound(KnowSoundType.Alarm);
            }
        }

        public void PlaySound(KnowSoundType type = KnowSoundType.Alarm)
        {
            // The setting is read on every call, so switching SoundAlarm off silences the very
            // next event.
            if (!_settings.SoundAlarm) return;

            _ = Task.Run(() =>
            {
                // Any exception from loading or playing is caught and discarded, so a playback
                // failure ends inside the task.
                try
                {
                    lock (_player!)
                    {
                        _player?.Load();
                        _player?.Play();
                    }
                }
                catch { }
            });
        }

        public void Execute()
        {
        }
    }
}
