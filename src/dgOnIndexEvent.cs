/// <summary>
/// A tab or list entry was picked (its index).
/// </summary>
public delegate void dgOnIndexEvent(int index);
