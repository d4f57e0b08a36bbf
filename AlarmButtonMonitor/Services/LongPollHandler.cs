/*
 * Turns LongPollServer connection changes into entries in the event log. The constructor
 * subscribes to ClientConnected and ClientDisconnected, and each handler adds an event with the
 * client's IP address and socket ID as text. Execute does nothing, so all the work happens through
 * the subscriptions made at construction.
 */
using AlarmButtonMonitor.CallbackAPI;
using AlarmButtonMonitor.Events;
using TinyFactory.FirstLoader;

namespace AlarmButtonMonitor.Services
{
    public class LongPollHandler : IFirstLoader
    {
        private readonly LongPollServer pollServer;
        private readonly EventsManager eventsManager;

        public LongPollHandler(LongPollServer server, EventsManager manager)
        {
            pollServer = server;
            eventsManager = manager;

            server.ClientConnected += OnClientConnected;

            server.ClientDisconnected += OnClientDisconnected;
        }

        private void OnClientDisconnected(object sender, ItemClientApi e)
        {
            eventsManager.Add(ItemEvent.ApiDisconnect(e.IPAdress, e.SocketID.ToString()));
        }

        private void OnClientConnected(object sender, ItemClientApi e)
        {
            eventsManager.Add(ItemEvent.ApiConnect(e.IPAdress, e.SocketID.ToString()));
        }

        public void Execute()
        {

        }
    }
}
