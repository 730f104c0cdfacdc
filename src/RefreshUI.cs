using System;
using System.Collections.Generic;

/// <summary>
/// Refresh callbacks of the open screens, each under its own key. Register replaces what the key
/// held; Action calls every callback registered for the type.
/// </summary>
public static class RefreshUI
{
	class Entry
	{
		public string key;
		public RefreshType type;
		public Action action;
	}

	static List<Entry> lstEntry = new List<Entry>();

	/// <summary>
	/// isOverwrite false keeps a callback that the key already holds.
	/// </summary>
	public static void Register(string key, RefreshType type, Action action, bool isOverwrite = true)
	{
		if (!isOverwrite && lstEntry.Exists(e => e.key == key)) return;

		Remove(key);
		if (action == null) return;

		Entry entry = new Entry();
		entry.key = key;
		entry.type = type;
		entry.action = action;
		lstEntry.Add(entry);
	}

	public static void Remove(string key)
	{
		lstEntry.RemoveAll(e => e.key == key);
	}

	public static void Clear()
	{
		lstEntry.Clear();
	}

	public static void Action(RefreshType type)
	{
		// A callback may register or remove others, so the list is copied first.
		List<Entry> targets = lstEntry.FindAll(e => e.type == type);
		foreach (Entry e in targets)
		{
			e.action();
		}
	}
}
