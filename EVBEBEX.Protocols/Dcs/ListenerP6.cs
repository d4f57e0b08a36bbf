/*
 * Decodes serial data framed by 'ª' delimiter bytes into packets. ListenerP6 checks its
 * accumulated ByteBuff with PacketScanner.ValidateFrame, ParseHexRecords splits it into
 * PacketRecord values, CreateMainPacket turns each into an ItemMainPacket, and the packet store's
 * Upsert result picks the receive callback. The buffer is cleared after a parse, or when it
 * outgrows BufferInput, and otherwise kept for the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using EVBEBEX.Protocols;
using EVBEBEX.Protocols.BaseClasses;

namespace EVBEBEX.Protocols.Dcs
{
    public class ListenerP6 : BaseComPort
    {
        private System.IO.Ports.Handshake _Handshake;
        private int _BufferInput = 1024;
        private int _BufferOutput = 1024;
        private bool _DtrEnable;


        public override ProtocolType DataType => ProtocolType.DCSp6;


        public override System.IO.Ports.Handshake Handshake
        {
            get { return _Handshake; }
            set { _Handshake = value; }
        }

        public override int BufferInput
        {
            get { return _BufferInput; }
            set { _BufferInput = value; }
        }

        public override int BufferOutput
        {
            get { return _BufferOutput; }
            set { _BufferOutput = value; }
        }

        public override bool DtrEnable
        {
            get { return _DtrEnable; }
            set { _DtrEnable = value; }
        }


        /// <summary>
        /// Works on ByteBuff rather than the data argument. Each non-null packet increments
        /// ReceivePacket; Upsert returning true routes it to CallReceiveDataDouble, false to
        /// CallReceiveData.
        /// </summary>
        internal override void ProcessReceivedBytes(byte[] data)
        {
            try
            {
                if (PacketScanner.ValidateFrame(ByteBuff))
                {
                    foreach (var record in PacketScanner.ParseHexRecords(ByteBuff))
                    {
                        ItemMainPacket item = PacketScanner.CreateMainPacket(record);

                        if (item != null)
                        {
                            ReceivePacket++;

                            if (GetPacketStore().Upsert(item, FilterTimeout, FilterOnlyMain))
                            {
                                CallReceiveDataDouble(item);
                            }
                            else
                            {
                                CallReceiveData(item);
                            }
                        }
                    }

                    ByteBuffClear();
                }
                else if (ByteBuff.Length > BufferInput)
                {
                    // No valid frame yet and the buffer is longer than BufferInput (1024 by
                    // default), so it is dropped instead of kept waiting.
                    ByteBuffClear();
                }
            }
            catch (Exception e)
            {
                // Failures in parsing, storing or callbacks are reported with the stack trace
                // instead of propagating.
                CallErrorMessage(new Arguments.DataErrorArgs(e.StackTrace, ResourceStrings.GetString(1168) + e.Message));
            }
        }

        protected internal override void SendHeartbeat(byte[] data)
        {
        }
    }

	internal class PacketScanner
	{
		/// <summary>
		/// Returns true when two successive 'ª' bytes lie 11 positions apart, or the first sits at
		/// index 10 because startPos starts at -1. Example: delimiters at 3 and 14 give 14 - 3 + 1
		/// = 12, so the result is true.
		/// </summary>
		public static bool ValidateFrame(byte[] buffer)

		{

			int startPos = -1;

			for (int i = 0; i < buffer.Length; i++)

			{
				int pos = Array.IndexOf(buffer, Convert.ToByte('ª'), i);

				if (pos == -1)

					return false;

				if (pos >= 0 && pos - startPos + 1 == 12)

					return true;

				// Setting i to pos lets the loop's i++ resume the search just past this delimiter.
				i = pos;

				startPos = pos;

			}

			return false;

		}

		/// <summary>
		/// An empty buffer throws IndexOutOfRangeException here.
		/// </summary>
		public static bool HasTerminator(byte[] buffer)

		{

			return buffer[0] == Convert.ToByte('R') && buffer[buffer.Length - 1] == 10;

		}

		public static List<PacketRecord> ParseHexRecords(byte[] buffer)

		{

			List<PacketRecord> itemsList = new List<PacketRecord>();

			try
			{
				int startPos = -1;

				for (int i = 0; i < buffer.Length; i++)

				{
					int index = Array.IndexOf(buffer, Convert.ToByte('ª'), i);

					if (index == -1)

						break;

					if (index >= 0 && index - startPos + 1 == 12)

					{
						// Before any delimiter startPos is -1, so the span starts at byte 0.
						// Otherwise it starts at the earlier delimiter and its 12 bytes end at
						// index.
						string dataHex = HelpersMain.BytesToHex(buffer.Skip(startPos + 1 == 0 ? 0 : startPos).Take(12).ToArray());

						PacketRecord record = new PacketRecord();
						// If the hex text is too short for these fixed offsets, the empty catch
						// returns the records found so far.
						record.SetIdentifier(dataHex.Substring(8, 5));
						record.SetChannel(HelpersMain.NullDelete(dataHex.Substring(13, 2)));
						record.SetFlag(HelpersMain.NullDelete(dataHex.Substring(16, 2)));
						record.SetReading(HelpersMain.NullDelete(dataHex.Substring(18, 2)));

						itemsList.Add(record);

					}

					i = index;

					startPos = index;

				}

			}

			catch
			{
			}

			return (itemsList);

		}

		/// <summary>
		/// Reads fixed 15-byte chunks. If a trailing chunk is too short for Substring, the catch
		/// ends the loop and keeps the earlier records.
		/// </summary>
		public static List<PacketRecord> ParseBinaryRecords(byte[] buffer)

		{

			List<PacketRecord> itemsList = new List<PacketRecord>();

			try

			{
				for (int i = 0; i < buffer.Length; i = i + 15)

				{
					string dataLog =
		Encoding.Default.GetString(buffer.Skip(i == 0 ? 0 : i).Take(15).ToArray());

					PacketRecord record = new PacketRecord();
					record.SetIdentifier(dataLog.Substring(6, 5));
					record.SetChannel(HelpersMain.NullDelete(dataLog.Substring(11, 2)));
					record.SetFlag(dataLog.Substring(3, 1));
					record.SetReading(HelpersMain.NullDelete(dataLog.Substring(4, 2)));

					itemsList.Add(record);

				}

			}

			catch
			{
			}

			return (itemsList);

		}

		/// <summary>
		/// A failed cast or constructor returns null, which ProcessReceivedBytes skips without
		/// counting.
		/// </summary>
		public static ItemMainPacket CreateMainPacket(object recordObject)

		{

			try

			{
				PacketRecord record = (PacketRecord)recordObject;

				return (new ItemMainPacket(record.GetReading(), record.GetFlag(), record.GetIdentifier(), record.GetChannel(), ResourceStrings.GetString(0), ResourceStrings.GetString(0)));

			}

			catch

			{
				return (null);

			}

		}
	}

	/// <summary>
	/// Each accessor pair maps to a differently named field: Identifier to _Item, Channel to _Type,
	/// Flag to _Resolution, Reading to _DataType.
	/// </summary>
	internal class PacketRecord
	{
		private string _Item;

		private string _Type;

		private string _Resolution;

		private string _DataType;

		public string GetIdentifier()

		{

			return (_Item);

		}

		public void SetIdentifier(string value)

		{

			_Item = value;

		}

		public string GetChannel()

		{

			return (_Type);

		}

		public void SetChannel(string value)

		{

			_Type = value;

		}

		public string GetFlag()

		{

			return (_Resolution);

		}

		public void SetFlag(string value)

		{

			_Resolution = value;

		}

		public string GetReading()

		{

			return (_DataType);

		}

		public void SetReading(string value)

		{

			_DataType = value;

		}

		/// <summary>
		/// Getters return empty strings, not null, for fields never set.
		/// </summary>
		public PacketRecord()

		{

			_Item = string.Empty;

			_Type = string.Empty;

			_Resolution = string.Empty;

			_DataType = string.Empty;

		}
	}
}
