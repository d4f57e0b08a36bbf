/*
 * Turns received ring reports into IncomingCall events, each raised on a started task so
 * subscribers don't block Ring.
 */
using System;
using System.Threading.Tasks;
using CYSANIX.GSM.Data;

namespace CYSANIX.GSM.Calls
{
	internal class Manager
	{
		public event CallInHandler IncomingCall;

		public Manager()
		{

		}

		public void Ring(byte[] value)
		{
			string[] pack = Parser.GetClearText(value).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			// A lone RING line gives a CallIn with an empty number. Otherwise the second line,
			// such as a +CLIP report, is parsed, and it is dropped if build returns null.
			if(pack.Length == 1 && pack[0].Equals("RING"))
            {
				Task.Factory.StartNew(()=>IncomingCall?.Invoke(this,new CallIn()));
				return;
            }
			if (pack.Length > 1)
            {
				CallIn call = CallIn.build(Parser.GetClearCommand(pack[1]));
				if (call != null)
				{
					Task.Factory.StartNew(() => IncomingCall?.Invoke(this, call));
				}
			}
		}

	}
}
