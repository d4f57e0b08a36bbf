/*
 * Static helpers that read modem replies as ASCII text. They decide when a buffered reply is
 * complete, detect errors, strip the CRLF and OK framing, and pull single values out of +CSQ,
 * +CREG, +COPS and +CPMS answers. Most value readers go through GetClearCommand and return a
 * default (99, 0, empty or false) when the text doesn't fit.
 */
using System;
using System.Text;
using System.Linq;

namespace CYSANIX.GSM.Data
{
	internal class Parser
	{
		/// <summary>
		/// A reply counts as finished on an error line, a &gt; prompt, a final OK, or a RING with
		/// +CLIP that ends in CRLF; case is ignored.
		/// </summary>
		public static bool CheckEndMessage(byte[] byte_arr)
        {
			string value = Encoding.ASCII.GetString(byte_arr).ToUpperInvariant();
			if (value.Contains("\r\n" + "error".ToUpperInvariant()))
			{
				return true;
			}
			if (value.Contains(">"))
			{
				return true;
			}
			if (value.Contains("error: ".ToUpperInvariant()))
			{
				return true;
			}
			if (value.Contains("\r\nOK\r\n".ToUpperInvariant()))
			{
				return true;
			}
			if(value.Contains("RING")&& value.Contains("+CLIP") && value.EndsWith("\r\n"))
            {
				return true;
            }

			return false;
		}
		public static MessageRequestType GetMessageRequestType(byte[] byte_arr)
		{
			string value = Encoding.ASCII.GetString(byte_arr).ToUpperInvariant();
			if (value.Contains(">"))
			{
				return MessageRequestType.Settext;
			}
			if (value.Contains("\r\n" + "OK" + "\r\n"))
			{
				return MessageRequestType.Ok;
			}
			return MessageRequestType.Error;
		}

		public static bool CheckError(byte[] byte_arr)
        {
			return Encoding.ASCII.GetString(byte_arr).ToUpperInvariant().Contains("ERROR");
		}

		public static string GetClearText(byte[] value)
		{
			string st = Encoding.ASCII.GetString(value);
			if (st.Substring(0, 2).Equals("\r\n"))
			{
				st = st.Substring(2);
			}
			return st.Replace("\r\n" + "OK" + "\r\n", string.Empty);
		}

		public static string GetClearCommand(byte[] value)
		{
			return GetClearCommand(Encoding.ASCII.GetString(value));
		}


		public static string GetClearCommand(string txt)
		{
			// Drops OK and every CRLF, then keeps what follows the first ": ", so "\r\n+CSQ:
			// 17,99\r\n\r\nOK\r\n" becomes "17,99".
			txt = txt.Replace("\r\n" + "OK" + "\r\n", string.Empty).Replace("\r\n", string.Empty);

			int index = txt.IndexOf(": ");
			if(index != -1)
            {
				txt = txt.Substring(index + 2);
			}
			return txt;
		}

		public static string[] GetMessagePacket(byte[] value)
		{
			return Encoding.ASCII.GetString(value).Split(new string[] { "+CMGL:" }, StringSplitOptions.None);
		}

		public static int GetSignalLevel(byte[] value)
        {
			string ss = GetClearCommand(value);

			// The level is the field before the first comma, so "17,99" gives 17.
			int index = ss.IndexOf(",");
			if (index == -1)
            {
				return 99;
            }
            try
            {
				return int.Parse(ss.Substring(0, index));
			}
            catch
            {
				return 99;
            }
		}

		public static CommandType GetModemReport(byte[] value)
		{
			string txt = GetClearText(value);
			int index = txt.IndexOf(": ");
			if(index != -1)
            {
				// The report name is the text before ": " without + or ^, so "+CMGL: ..." gives
				// CMGL.
				txt = txt.Substring(0, index).Replace("+", "").Replace("^", "").Replace("\r\n", "");
            }

			if (txt.Contains("RING"))
            {
				return CommandType.RING;
            }
			if (txt == "CMGL")
			{
				return CommandType.CMGL;
			}

			return CommandType.None;
		}

		public static int GetRegStatus(byte[] value)
		{
			string ss = GetClearCommand(value);
			int index = ss.IndexOf(",");
			if (index == -1)
			{
				return 0;// unknown
			}
			try
			{
				// Reads exactly one character after the first comma: "0,1" gives 1.
				return int.Parse(ss.Substring(index + 1, 1));
			}
			catch
			{
				return 0; //cant convert;
			}

		}

		public static string GetOperatorName(byte[] value)
		{
			string ss = GetClearCommand(value);
			// The name is the text after the last comma with quotes removed: 0,0,"Name" gives
			// Name.
			int index = ss.LastIndexOf(",");
			if (index == -1)
			{
				return string.Empty;
			}
			try
			{
				return ss.Substring(index + 1).Replace("\"",string.Empty);
			}
			catch
			{
				return string.Empty;
			}

		}

		public static bool GetIssetMessage(byte[] value)
        {
			string ss = GetClearCommand(value);
			string[] str = ss.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			
			int sIndex = 0;
			// Checks every third field from index 1, the number after each storage name:
			// "SM",0,20,"SM",2,20 returns true at field 4.
			for (int ww = 1; ww < str.Length; ww += 3)
			{
				if (int.TryParse(str[ww],out sIndex))
				{
					if (sIndex > 0)
					{
						return true;
					}
				}
			}
			return false;
		}

	}
}
