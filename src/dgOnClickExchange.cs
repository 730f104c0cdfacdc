/// <summary>
/// A click on an exchange button of a piece slot.
/// </summary>
public delegate void dgOnClickExchange(byte slotNo);
