/*
 * Describes one queued AT command: the text to send, whether a reply is awaited, a CommandType tag
 * that decides how Data.Manager parses the reply, and the Completed and Content values set once
 * the reply arrives. Static factories build each command with its fixed text, wait flag and tag,
 * so callers can queue them through Manager.SetCommand without writing command strings.
 */
using System;

namespace CYSANIX.GSM.Data
{
	internal class ItemCommand
    {
		public string Send { get; set; } = string.Empty;

		public string Receive { get; set; } = string.Empty;

		/// <summary>
		/// Not set here. Manager.GetCommand drops a sent command whose WaitReceive is false, and
		/// ExecutionCommand only takes a reply for a command with this flag set.
		/// </summary>
		public bool GetToSend { get; set; } = false;

		public bool Completed { get; set; } = false;

		public bool WaitReceive { get; set; } = true;

		public CommandType Type { get; set; }

		public object Content { get; set; }

		/// <summary>
		/// w defaults to true, so Create and this constructor wait for a reply unless told
		/// otherwise.
		/// </summary>
		public ItemCommand(string s,bool w = true, CommandType type = CommandType.None){
			Send = s;
			WaitReceive = w;
			Type = type;
		}

		public void SetContent(object obj)
		{
			Content = obj;
		}

		public static ItemCommand Create(string command,bool wait_receive = true)
        {
			return new ItemCommand(command, wait_receive, CommandType.None);
        }

		public static ItemCommand Attention()
        {
			return new ItemCommand("AT", false, CommandType.AT);
        }

		public static ItemCommand ATE(bool on = false)
		{
			return new ItemCommand(on?"ATE1":"ATE0", true, CommandType.ATE);
		}

		public static ItemCommand ATZ0()
		{
			return new ItemCommand("ATZ0", false, CommandType.ATZ);
		}

		public static ItemCommand ATF()
		{
			return new ItemCommand("AT&F", false, CommandType.ATF);
		}

		public static ItemCommand ATV(bool on = false)
		{
			// The wait flag follows the argument, so ATV(true) waits for a reply and ATV(false)
			// does not.
			return new ItemCommand(on ? "ATV1" : "ATV0", on, CommandType.ATV);
		}

		public static ItemCommand CFUN(int mode = 1, bool restart = true)
		{
			// Only mode 1 may carry the restart suffix: CFUN() gives "AT+CFUN=1,1", while CFUN(0,
			// true) gives "AT+CFUN=0".
			if(mode != 1)
            {
				restart = false;
            }
			return new ItemCommand("AT+CFUN=" + mode.ToString() + (restart?",1":""), false, CommandType.CFUN);
		}

		public static ItemCommand CURC(string value)
		{
			return new ItemCommand("AT^CURC=" + value, false, CommandType.CURC);
		}

		public static ItemCommand CMEE(int num = 1)
		{
			// Out-of-range values fall back to 1, so CMEE(5) sends "AT+CMEE=1"; CMGF below does
			// the same.
			if(num < 0 || num > 2)
            {
				num = 1;
            }
			return new ItemCommand("AT+CMEE=" + num.ToString(), true, CommandType.CMEE);
		}

		public static ItemCommand CMGF(int num = 1)
		{
			if (num < 0 || num > 2)
			{
				num = 1;
			}
			return new ItemCommand("AT+CMGF=" + num.ToString(), false, CommandType.CMGF);
		}

		public static ItemCommand TerminalProduct()
		{
			return new ItemCommand("AT+CGMI", true, CommandType.CGMI);
		}

		public static ItemCommand TerminalImei()
		{
			return new ItemCommand("AT+CGSN", true, CommandType.CGSN);
		}

		public static ItemCommand HardVersion()
		{
			return new ItemCommand("AT+CGMM", true, CommandType.CGMM);
		}

		public static ItemCommand SoftVersion()
		{
			return new ItemCommand("AT+CGMR", true, CommandType.CGMR);
		}

		public static ItemCommand SignalLevel()
		{
			return new ItemCommand("AT+CSQ", true, CommandType.CSQ);
		}

		public static ItemCommand RegStatus_Q()
		{
			return new ItemCommand("AT+CREG?", true, CommandType.CREG_Q);
		}

		public static ItemCommand PinCode_Q()
		{
			return new ItemCommand("AT+CPIN?", true, CommandType.CPIN_Q);
		}

		public static ItemCommand OperatorName_Q()
		{
			return new ItemCommand("AT+COPS?", true, CommandType.COPS_Q);
		}

		/// <summary>
		/// message_len is appended as given, with no checks.
		/// </summary>
		public static ItemCommand CMGS(string message_len)
        {
			return new ItemCommand("AT+CMGS=" + message_len, false, CommandType.CMGS);
        }

		public static ItemCommand CPMS()
		{
			return new ItemCommand("AT+CPMS=\"SM\",\"SM\",\"SM\"", false, CommandType.CPMS);
		}

		public static ItemCommand CPMS_Q()
		{
			return new ItemCommand("AT+CPMS?", true , CommandType.CPMS_Q);
		}

		public static ItemCommand CMGL(MessageReadType read_type)
		{
			string type_msg = "ALL";
			// ALL is the initial value, so MessageReadType.ALL needs no case; READ gives
			// AT+CMGL="REC READ".
			switch (read_type)
            {
				case MessageReadType.UNREAD:
					type_msg = "REC UNREAD";
					break;
				case MessageReadType.READ:
					type_msg = "REC READ";
					break;
            }
			return new ItemCommand("AT+CMGL=\"" + type_msg + "\"", false, CommandType.CMGL);
		}

		public static ItemCommand CMGD(string index)
		{
			// index is appended unchanged, so the caller passes it already as text.
			return new ItemCommand("AT+CMGD=" + index, true, CommandType.CMGD);
		}

		public static ItemCommand CLIP(bool status = true)
        {
			return new ItemCommand("AT+CLIP=" + (status?"1":"0"), false, CommandType.CLIP);
		}

		public static ItemCommand GSMBUSY(bool status = true)
		{
			return new ItemCommand("AT+GSMBUSY=" + (status ? "1" : "0"), false, CommandType.GSMBUSY);
		}

		public static ItemCommand ATA()
		{
			return new ItemCommand("ATA", false, CommandType.ATA);
		}

		public static ItemCommand ATH(string value = "0")
		{
			// value is appended directly: ATH() sends "ATH0", and ATH("") sends "ATH".
			return new ItemCommand("ATH"+ value, false, CommandType.ATH);
		}

	}

}
