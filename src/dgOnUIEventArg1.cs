/// <summary>
/// A UI event with one number: an index, an ID or a type value.
/// </summary>
public delegate void dgOnUIEventArg1(int value);
