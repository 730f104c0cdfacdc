/// <summary>
/// A UI event with an on/off value (a toggle).
/// </summary>
public delegate void dgOnUIEventArg3(bool value);
