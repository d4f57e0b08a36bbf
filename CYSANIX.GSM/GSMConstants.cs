/*
 * Shared enums and delegate signatures for the GSM library: connection states, registration and
 * message statuses, the CommandType tags that link each queued command to its reply parser, and
 * the event handler shapes.
 */
using System;
using System.IO.Ports;

namespace CYSANIX.GSM
{

	#region enums

	public enum ConnectionStatus
    {
		ComError = 0,
		ComConnected = 1,
		ComClosed = 2,
		TerminalNo = 3,
		TerminalConnected = 4,
		TerminalNoAnswer = 5
	}

	public enum DataThreadType
    {
		DataRead = 0,
		DataWrite = 1,
	}

	/// <summary>
	/// Registratoin type
	/// </summary>
	public enum RegistrationType
	{
		No = 0,
		Home = 1,
		Search = 2,
		Rejected = 3,
		Unknown = 4,
		Roaming = 5
	}
	/// <summary>
	/// Send Status for <see cref="Messages.MessageOut"/>
	/// </summary>
	public enum MessageSendStatus
	{
		/// <summary>
		/// message was sent
		/// </summary>
		Send = 0,
		/// <summary>
		/// message was not sent
		/// </summary>
		Error = 1
	}
	/// <summary>
	/// information type
	/// </summary>
	internal enum InformationType
	{
		Name = 0,
		Pin = 1,
		HardVer = 2,
		SoftVer = 3,
		Imei = 4,
		RegStatus = 5,
		SignalLevel = 6,
		Operator = 7
	}

	/// <summary>
	/// Command type
	/// </summary>
	internal enum CommandType
	{
		/// <summary>
		/// ItemCommand factories set these tags. Data.Manager.ExecutionCommand switches on them,
		/// and Parser.GetModemReport returns RING or CMGL for the reports it recognises.
		/// </summary>
		None = 0,
		AT = 1,
		CURC = 2,
		CMEE = 3,
		CMGF = 4,
		ATV = 5,
		ATE = 6,
		ATZ = 7,
		ATF = 8,
		CFUN = 9,
		CGMI = 10,
		CGMM = 11,
		CGMR = 12,
		CGSN = 13,
		CPIN_Q = 14,
		CSQ = 15,
		CREG_Q = 16,
		COPS_Q = 17,
		CMGS = 18,
		CNMI = 19,
		CPMS = 20,
		CPMS_Q = 21,
		CMGL = 22,
		CMGD = 23,
		CLIP = 24,
		GSMBUSY = 25,
		/// <summary>
		/// No ItemCommand factory uses RING; it only labels ring reports.
		/// </summary>
		RING = 26,
		ATA = 27,
		ATH = 28
	}

	/// <summary>
	/// type message packet
	/// </summary>
	internal enum MessagePacketType
	{
		Single = 0,
		Multi = 1
	}

	internal enum MessageRequestType
	{
		Settext = 0,
		Ok = 1,
		Error = 2
	}

	/// <summary>
	/// Selects the status filter that ItemCommand.CMGL sends; ALL is the fallback there.
	/// </summary>
	public enum MessageReadType
	{
		ALL = 0,
		UNREAD = 1,
		READ = 2
	}

	#endregion enums

	#region delegates

	public delegate void ConnectedHandler(object Sender, StatusArg e);

	/// <summary>
	/// Internal because it hands out the ItemCommand itself once its reply is parsed.
	/// </summary>
	internal delegate void CommandCompletedHandler(Data.ItemCommand e);

	public delegate void MessageReceiveHandler(object Sender, Messages.MessageIn e);

	public delegate void MessageSendStatusHandler(object Sender, SendStatusArg e);

	public delegate void SerialDataHandler(object Sender, SerialDataArg e);

	public delegate void TerminalInfoHandler(object Sender, Data.ModemInfo e);

	#endregion delegates
}
