/*
 * Keeps static, process-wide lists of locked protocol types, one list for each of the three
 * protocol enum families. Lock adds a type only if it is absent and restarts the shared timer.
 * Unlock and the UnlockAll methods remove entries, and IsDisorder reports when locks are still
 * held past a time limit since the last Lock.
 */
using System;
using System.Collections.Generic;

//------------------------------------------------------------------------------
// Packet Lock (for network sequence check)
//------------------------------------------------------------------------------
public class Packet
{
    static List<PROTOCOL_TYPE> packetLock = new List<PROTOCOL_TYPE>();
    static List<PROTOCOL_TYPE_AX> packetAXLock = new List<PROTOCOL_TYPE_AX>();
    static List<PROTOCOL_TYPE_CX> packetCXLock = new List<PROTOCOL_TYPE_CX>();

	/// <summary>
	/// A single timestamp is shared by all three lists; any successful Lock restarts it, so the
	/// limit measures time since the newest lock, not the oldest.
	/// </summary>
	static DateTime lockedTime = DateTime.Now;

	// Old packet lock
	public static bool IsLock(PROTOCOL_TYPE type)
	{
		for (int i = 0; i < packetLock.Count; i++)
		{
			if (packetLock[i] == type)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false and leaves the timer alone when the type is already locked, so a duplicate
	/// request is refused.
	/// </summary>
	public static bool Lock(PROTOCOL_TYPE type)
	{
		if (IsLock(type))
			return false;

		packetLock.Add(type);
		RefreshLockTime();

		return true;
	}

    public static void Unlock(PROTOCOL_TYPE type)
    {
        // List.Remove drops one entry and does nothing if the type is absent.
        packetLock.Remove(type);
    }

    public static void UnlockAll()
    {
        packetLock.Clear();
    }
    
	// Old packet lock
	public static bool IsLock(PROTOCOL_TYPE_AX type)
	{
		for (int i = 0; i < packetAXLock.Count; i++)
		{
			if (packetAXLock[i] == type)
				return true;
		}
		return false;
	}

	public static bool Lock(PROTOCOL_TYPE_AX type)
	{
		if (IsLock(type))
			return false;

		packetAXLock.Add(type);
		RefreshLockTime();

		return true;
	}

    public static void Unlock(PROTOCOL_TYPE_AX type)
    {
        packetAXLock.Remove(type);
    }

    public static void UnlockAllAX()
    {
        packetAXLock.Clear();
    }
    
	// Old packet lock
	public static bool IsLock(PROTOCOL_TYPE_CX type)
	{
		for (int i = 0; i < packetCXLock.Count; i++)
		{
			if (packetCXLock[i] == type)
				return true;
		}
		return false;
	}

	public static bool Lock(PROTOCOL_TYPE_CX type)
	{
		if (IsLock(type))
			return false;

		packetCXLock.Add(type);
		RefreshLockTime();

		return true;
	}

    public static void Unlock(PROTOCOL_TYPE_CX type)
    {
        packetCXLock.Remove(type);
    }

    public static void UnlockAllCX()
    {
        packetCXLock.Clear();
    }

	//---------------------------------------------------------------------
	// Network packet disorder packet check
	//---------------------------------------------------------------------
	public static bool IsDisorder(float normalTime)
	{
		// Only the PROTOCOL_TYPE and AX lists are checked here. With normalTime 30 and the last
		// Lock 31 seconds ago this returns true; at 29 seconds it returns false.
		if (packetLock.Count == 0 && packetAXLock.Count == 0)
			return false;

		if ((DateTime.Now - lockedTime).TotalSeconds < normalTime)
			return false;

		return true;
	}
	
	public static void RefreshLockTime()
	{
		lockedTime = DateTime.Now;		
	}

	public static void LogLockedPacket()
	{

		// Logs each locked type as its numeric value and name, before callers such as
		// PacketChecker.UnlockAll clear the lists.
		if (0 < packetLock.Count)
		{
			foreach(PROTOCOL_TYPE t in packetLock)
				UnityEngine.Debug.LogErrorFormat(" >> [{0}].{1}", (int)t, t.ToString());
		}

		if (0 < packetAXLock.Count)
		{
			foreach (PROTOCOL_TYPE_AX t in packetAXLock)
				UnityEngine.Debug.LogErrorFormat(" >> [{0}].{1}", (int)t, t.ToString());
		}

		if (0 < packetCXLock.Count)
		{
			foreach (PROTOCOL_TYPE_CX t in packetCXLock)
				UnityEngine.Debug.LogErrorFormat(" >> [{0}].{1}", (int)t, t.ToString());
		}
	}
}
