/*
 * Lists the packet kinds; the StringEnumConverter makes Newtonsoft.Json write them as their names,
 * not numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace EVBEBEX.AlarmButtonMonitorApi {
	#region Packet types

	/**
	* @enum PacketType
	*/
	[JsonConverter(typeof(StringEnumConverter))]
	public enum PacketType
	{
		Error,
		Auth,
		Ping,
		Alarm,
		Report,
	}
	#endregion
}
