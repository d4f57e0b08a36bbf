/*
 * Keeps a queue of item packets and tracks one selected "current" packet with a retry counter.
 * AddPacketIfAbsent appends packets whose IndexKey is positive and not already queued.
 * SelectNextItem picks the head of the queue as current, counts each further call while that
 * packet stays current, and drops it after more than ten attempts. RemoveCurrentItem discards the
 * current packet once it is handled, and Reset empties everything. All mutations hold the syncRoot
 * monitor, and list edits also lock the list object itself.
 */
namespace EVBEBEX.Protocols.Buffering
{
internal partial class ItemPacketBuffer
{
	/// <summary>
	/// Packets in arrival order; the head is what SelectNextItem picks next. Entries added through
	/// AddPacketIfAbsent have distinct IndexKey values.
	/// </summary>
	private System.Collections.Generic.List<EVBEBEX.Protocols.ItemMainPacket>
	packets;
	/// <summary>
	/// Number of SelectNextItem calls made while the same packet stayed current: 1 on first
	/// selection, back to 0 when the selection is dropped.
	/// </summary>
	private int attemptCount;
	private EVBEBEX.Protocols.ItemMainPacket
	currentItem;
	/// <summary>
	/// Monitor taken by Reset, SelectNextItem, RemoveCurrentItem and AddPacketIfAbsent so their
	/// updates to the list, current item and counter do not interleave.
	/// </summary>
	private object syncRoot;
	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	private System.Collections.Generic.List<EVBEBEX.Protocols.
	ItemMainPacket> GetPackets()
	{
		return packets;
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public int GetPacketCount()
	{
		// Reads the count without taking syncRoot, so it is only a snapshot.
		return ItemPacketBuffer.CountPackets
		(GetPackets());
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	private int GetAttemptCount()
	{
		return attemptCount;
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	private void
	SetAttemptCount(int e)
	{
		attemptCount = e;
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public EVBEBEX.Protocols.ItemMainPacket
	GetCurrentItem()
	{
		return currentItem;
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public void
	SetCurrentItem(EVBEBEX.Protocols.ItemMainPacket e)
	{
		currentItem = e;
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public ItemPacketBuffer()
	{
		packets =
		new
		System.Collections.Generic.List<EVBEBEX.Protocols.ItemMainPacket>();
		syncRoot = new object();
		FinishConstruction(this);
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void
	Reset()
	{
		object lockObject = syncRoot;
		bool lockTaken = false;
		try
		{
			// The ref flag is set only once the monitor is actually acquired, so the finally block
			// exits it only in that case.
			System.Threading.Monitor.Enter
			(lockObject, ref lockTaken);
			ItemPacketBuffer.ClearList
			(GetPackets());
			SetCurrentItem(null);
			SetAttemptCount(0);
		}
		finally
		{
			if (lockTaken)
			{
				ItemPacketBuffer.ExitLock
				(lockObject);
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public bool
	NeedsSelection()
	{
		// Reads both values without the lock; true means SelectNextItem would pick a new head.
		return GetCurrentItem() == null &&
		              ItemPacketBuffer.CountPackets
		              (GetPackets()) > 0;
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public EVBEBEX.Protocols.ItemMainPacket
	SelectNextItem()
	{
		object lockObject = syncRoot;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter
			(lockObject, ref lockTaken);
			// The first branch starts a new selection: an empty slot and a non-empty queue make
			// the head current with attempt 1.
			if (ItemPacketBuffer.CountPackets
			    (GetPackets()) > 0 && GetCurrentItem() ==
			    null)
			{
				SetAttemptCount(1);
				lock (GetPackets())
				{
					SetCurrentItem(GetPackets()[0]);
				}
			}
			else if
			(ItemPacketBuffer.CountPackets
			 (GetPackets()) > 0 && GetCurrentItem() !=
			 null)
			{
				SetAttemptCount(GetAttemptCount() + 1);
				// Example: the first call sets 1, calls two to ten raise it to 10, and the
				// eleventh call reaches 11, drops the packet, and returns null; the following call
				// selects the new head.
				if (GetAttemptCount() > 10)
				{
					lock (GetPackets())
					{
						// Removes every queued entry that equals the current packet, not just the
						// head.
						GetPackets()
						.RemoveAll
						(IsCurrentItem);
					}

					SetCurrentItem(null);
					SetAttemptCount(0);
				}
			}
			else if
			(ItemPacketBuffer.CountPackets
			 (GetPackets()) == 0 && GetCurrentItem() !=
			 null)
			{
				// The queue is empty but a packet is still marked current, so the selection and
				// counter are cleared.
				SetAttemptCount(0);
				SetCurrentItem(null);
			}
		}
		finally
		{
			if (lockTaken)
			{
				ItemPacketBuffer.ExitLock
				(lockObject);
			}
		}

		// Read after the monitor is released, so a concurrent call can change what is returned.
		return GetCurrentItem();
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void
	RemoveCurrentItem()
	{
		object lockObject = syncRoot;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter
			(lockObject, ref lockTaken);
			lock (GetPackets())
			{
				// Removes the first entry equal to the current packet. attemptCount is left
				// unchanged, and the next selection sets it back to 1.
				GetPackets().Remove
				(GetCurrentItem());
			}

			SetCurrentItem(null);
		}
		finally
		{
			if (lockTaken)
			{
				ItemPacketBuffer.ExitLock
				(lockObject);
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void
	AddPacketIfAbsent(EVBEBEX.Protocols.ItemMainPacket e)
	{
		// The context holds the new packet so that its HasSameIndexKey method can act as the Find
		// predicate comparing keys.
		ItemSearchContext
		searchContext =
		new ItemSearchContext();
		searchContext
		.SearchItem = e;
		object lockObject = syncRoot;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter
			(lockObject, ref lockTaken);
			// A key of zero or below is rejected. A packet whose key matches a queued entry is
			// ignored even if it is a different object.
			if
			(ItemPacketBuffer.ReadIndexKey
			 (searchContext.SearchItem) > 0 &&
			 GetPackets().Find
			 (searchContext.HasSameIndexKey) ==
			 null)
			{
				GetPackets().Add
				(searchContext.SearchItem);
			}
		}
		finally
		{
			if (lockTaken)
			{
				ItemPacketBuffer.ExitLock
				(lockObject);
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private bool
	IsCurrentItem(EVBEBEX.Protocols.ItemMainPacket e)
	{
		// Predicate for RemoveAll, applied to each queued packet; it compares with the packet's
		// own Equals against the current item.
		return e.Equals(GetCurrentItem());
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static int
	CountPackets(object e)
	{
		// Casts the argument to the packet list, so any other type throws InvalidCastException.
		return ((System.Collections.Generic.List<EVBEBEX.Protocols.ItemMainPacket>)
		        e).
		       Count;
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static void
	ClearList(object e)
	{
		((System.Collections.Generic.List<EVBEBEX.Protocols.ItemMainPacket>)e).
		Clear();
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static void
	ExitLock(object e)
	{
		System.Threading.Monitor.Exit(e);
	}

	[System.Runtime.CompilerServices.MethodImpl
	(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static int
	ReadIndexKey(object e)
	{
		return ((EVBEBEX.Protocols.ItemMainPacket)e).
		       IndexKey;
	}

	private sealed partial class
	ItemSearchContext
	{
		public EVBEBEX.Protocols.ItemMainPacket
		SearchItem;
		[System.Runtime.CompilerServices.MethodImpl
		(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ItemSearchContext()
		{
			FinishContextConstruction(this);
		}

		[System.Runtime.CompilerServices.MethodImpl
		(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal bool
		HasSameIndexKey(EVBEBEX.Protocols.ItemMainPacket e)
		{
			// Matches on IndexKey alone, so packets with equal keys count as duplicates whatever
			// their other contents.
			return ItemSearchContext.GetItemIndexKey
			       (e) ==
			       ItemSearchContext.GetItemIndexKey
			       (SearchItem);
		}

		[System.Runtime.CompilerServices.MethodImpl
		(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int GetItemIndexKey(object e)
		{
			return ((EVBEBEX.Protocols.ItemMainPacket)e).
			       IndexKey;
		}
	}
}
}
