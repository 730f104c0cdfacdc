/// <summary>
/// A click with no argument (back buttons of the recruit screens); true when it was used.
/// </summary>
public delegate bool dgOnClickEvent();
