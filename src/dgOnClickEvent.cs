/// <summary>
/// A click with no argument (back buttons of the recruit screens).
/// </summary>
public delegate void dgOnClickEvent();
