/*
 * Accumulates received bytes; each Add copies the whole buffer into a new array.
 */
using System.Linq;

namespace CYSANIX.GSM.Data
{
	internal class BufferReceive
	{
		public byte[] ByteBuff { get; private set; } = new byte[0];

		internal void Add(byte[] value)
		{
			ByteBuff = ByteBuff.Concat(value).ToArray();
		}

		internal void Clear()
		{
			ByteBuff = new byte[0];
		}


	}
}
