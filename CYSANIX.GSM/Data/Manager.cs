/*
 * Holds the queue of AT commands and matches modem replies to the command at its head. GetCommand
 * prunes finished entries and returns the first pending one. ExecutionCommand parses a reply into
 * that command's Content by its type, marks it completed and raises ExecutionCompleted; an error
 * reply only marks it completed. The class also keeps two timestamps for measuring seconds since a
 * test and since the last message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CYSANIX.GSM.Data
{
    internal class Manager
    {
		public event CommandCompletedHandler ExecutionCompleted;

		private List<ItemCommand> ListCommands { get; set; } = new List<ItemCommand>();

		public DateTime LastMsgTime { get; private set; } = DateTime.Now;

		public DateTime TestInterval { get; private set; } = DateTime.Now;


		public void SetTestInterval()
        {
			TestInterval = DateTime.Now;
        }

		public int GetTestInterval()
        {
			// Gives whole seconds, truncated: 2.9 s since SetTestInterval gives 2.
			return (int)((DateTime.Now.Ticks - TestInterval.Ticks) / TimeSpan.TicksPerSecond);
		}

		public void SetLastMessageInterval()
		{
			LastMsgTime = DateTime.Now;
		}

		public int GetLastMessageInterval()
		{
			return (int)(DateTime.Now - LastMsgTime).TotalSeconds;
		}

		public ItemCommand GetCommand()
		{
			ItemCommand[] cArr;
			// Copies the list under the lock so entries can be removed while the snapshot is
			// iterated.
			lock (ListCommands)
				cArr = ListCommands.ToArray();
			foreach (ItemCommand item in cArr)
			{
				if (item.Completed)
				{
					lock (ListCommands)
					{
						ListCommands.Remove(item);
					}
					continue;
				}
				// A command that was sent and expects no reply is finished once sent, so it is
				// removed without waiting.
				if (!item.WaitReceive && item.GetToSend)
				{
					lock (ListCommands)
					{
						ListCommands.Remove(item);
					}
					continue;
				}
				return item;
			}
			return null;
		}

		public void SetCommand(ItemCommand value)
        {
			lock (ListCommands)
			{
				ListCommands.Add(value);
			}
		}

		public void SetCommandInit()
        {
			// Queued in send order, because GetCommand hands out the earliest pending entry; the
			// operator queries go last.
			SetCommand(ItemCommand.Attention());
			SetCommand(ItemCommand.ATE(false));
			SetCommand(ItemCommand.ATV(true));
			SetCommand(ItemCommand.CURC("0"));
			SetCommand(ItemCommand.CMEE(2));
			SetCommand(ItemCommand.TerminalProduct());
			SetCommand(ItemCommand.TerminalImei());
			SetCommand(ItemCommand.HardVersion());
			SetCommand(ItemCommand.SoftVersion());
			SetCommand(ItemCommand.CMGF(1));
			SetCommand(ItemCommand.CLIP(true));
			SetCommandOperator();
		}
		public void SetCommandOperator()
		{
			SetCommand(ItemCommand.SignalLevel());
			SetCommand(ItemCommand.RegStatus_Q());
			SetCommand(ItemCommand.OperatorName_Q());
		}
		public void SetCommandCheckSms()
		{
			SetCommand(ItemCommand.CPMS_Q());
		}

		public void ClearCommand()
        {
			lock (ListCommands)
			{
				ListCommands.Clear();
			}
		}

		public void ReceiveCommand(byte[] value)
        {
			// Only error replies are handled here, and they complete the current command.
			if (Parser.CheckError(value))
            {
				ExecutionError(value);
				return;
			}
		}

		public bool ExecutionReport(byte[] value)
        {
			string st = System.Text.Encoding.ASCII.GetString(value);
			bool res = Parser.CheckError(value);
			return false;
		}

		public void ExecutionCommand(byte[] value)
        {
			if (Parser.CheckError(value))
			{
				ExecutionError(value);
				return;
			}

			ItemCommand cmd = GetCommand();
			// Only a command already marked as sent and not yet completed can take the reply;
			// otherwise the reply is ignored.
			if (cmd != null && cmd.GetToSend && !cmd.Completed)
            {
				switch (cmd.Type) {
					case CommandType.CGMI:
					case CommandType.CGMM:
					case CommandType.CGMR:
					case CommandType.CGSN:
						cmd.Content = Parser.GetClearText(value);
						break;
					case CommandType.CREG_Q:
						cmd.Content = Parser.GetRegStatus(value);
						break;
					case CommandType.CSQ:
						cmd.Content = Parser.GetSignalLevel(value);
						break;
					case CommandType.COPS_Q:
						cmd.Content = Parser.GetOperatorName(value);
						break;
					case CommandType.CPMS_Q:
						cmd.Content = Parser.GetIssetMessage(value);
						break;
				}
				cmd.Completed = true;
				ExecutionCompleted?.Invoke(cmd);
			}
		}

		public void ExecutionError(byte[] value)
		{
			ItemCommand cmd = GetCommand();
			if (cmd != null && cmd.GetToSend && !cmd.Completed)
			{
				cmd.Completed = true;
			}
		}

	}


}
