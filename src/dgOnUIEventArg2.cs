/// <summary>
/// A UI event carrying the data of the item it came from.
/// </summary>
public delegate void dgOnUIEventArg2(object value);
