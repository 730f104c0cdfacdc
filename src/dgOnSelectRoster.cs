/// <summary>
/// A roster was picked (its number).
/// </summary>
public delegate void dgOnSelectRoster(int rosterNo);
