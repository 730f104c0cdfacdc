/// <summary>
/// Called once when a message box closes, with the button that closed it.
/// </summary>
public delegate void dgMsgInvoke(MsgID id);
