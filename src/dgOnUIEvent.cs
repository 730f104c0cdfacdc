/// <summary>
/// A UI event without arguments (a button press).
/// </summary>
public delegate void dgOnUIEvent();
