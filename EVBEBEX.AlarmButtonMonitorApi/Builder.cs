/*
 * Static factory methods that build one MainPacket per PacketType. Each sets type and puts its
 * payload in data as a JToken: a bare string for Auth, a converted Alarm or Report object for
 * those two, or nothing for Ping and Error. message stays null except in Error. The packets are
 * plain objects; Parser.ToJson can turn them into text.
 */
using Newtonsoft.Json.Linq;
using EVBEBEX.AlarmButtonMonitorApi.Packets;

namespace EVBEBEX.AlarmButtonMonitorApi
{
    public class Builder
    {
        public static MainPacket Auth(string api_key)
        {
            MainPacket packet = new MainPacket();
            packet.type = PacketType.Auth;
            // JToken.FromObject on a string yields a JSON string value, so for Auth data holds the
            // key itself rather than an object.
            packet.data = JToken.FromObject(api_key);
            packet.message = null;
            return packet;
        }

        public static MainPacket Ping()
        {
            MainPacket packet = new MainPacket();
            packet.type = PacketType.Ping;
            // Ping carries no payload: both data and message stay null.
            packet.data = null;
            packet.message = null;
            return packet;
        }

        /// <summary>
        /// alarm_location goes into the Alarm's location property, and flag_app overwrites the
        /// constructor's default is_app of true.
        /// </summary>
        public static MainPacket Alarm(
            bool flag_app,
            string button_id,
            string number,
            string zone,
            string name,
            string city,
            string adds,
            string phone1,
            string phone2,
            string alarm_location
        )
        {
            Alarm data = new Alarm
            {
                is_app = flag_app,
                button_id = button_id,
                number = number,
                zone = zone,
                name = name,
                city = city,
                adds = adds,
                phone1 = phone1,
                phone2 = phone2,
                location = alarm_location
            };

            MainPacket packet = new MainPacket();
            packet.type = PacketType.Alarm;
            // The Alarm becomes a JObject whose property names are the C# names (is_app, button_id
            // and so on), since Alarm declares no JsonProperty names.
            packet.data = JToken.FromObject(data);
            packet.message = null;
            return packet;
        }

        /// <summary>
        /// Report takes Alarm's subscriber fields minus button_id, phone2 and location; is_fail is
        /// always set here, replacing the constructor's default of true.
        /// </summary>
        public static MainPacket Report(
            bool is_fail,
            string number,
            string zone,
            string name,
            string city,
            string adds,
            string phone1
        )
        {
            Report data = new Report
            {
                is_fail = is_fail,
                number = number,
                zone = zone,
                name = name,
                city = city,
                adds = adds,
                phone1 = phone1
            };

            MainPacket packet = new MainPacket();
            packet.type = PacketType.Report;
            packet.data = JToken.FromObject(data);
            packet.message = null;
            return packet;
        }

        public static MainPacket Error(string message)
        {
            MainPacket packet = new MainPacket();
            packet.type = PacketType.Error;
            // Error is the only builder that fills message, and it leaves data null.
            packet.data = null;
            packet.message = message;
            return packet;
        }
    }
}
