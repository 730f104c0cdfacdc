/*
 * Wraps a Dictionary so that Add replaces an existing key instead of throwing, and Find returns
 * the type's default for a missing key; values exposes the live dictionary itself.
 */
using System.Collections.Generic;

public class Cache<TKey, TValue>
{
    public Cache(int capacity = 16)
    {
        values = new Dictionary<TKey, TValue>(capacity);
    }

    public Dictionary<TKey, TValue> values
    {
        get;
        private set;
    }

    public void Add(TKey key, TValue value)
    {
        if (values.ContainsKey(key))
            Remove(key);
        values.Add(key, value);
    }
    public TValue Find(TKey key)
    {
        TValue value;
        // On a miss TryGetValue leaves value at default(TValue), such as null or 0, and Find
        // returns that.
        values.TryGetValue(key, out value);
        return value;
    }
    public bool Remove(TKey key)
    {
        return values.Remove(key);
    }
    public void Clear()
    {
        values.Clear();
    }
    public int Count
    {
        get
        {
            return values.Count;
        }
    }
}
