/// <summary>
/// The button that closed a message box, handed to its dgMsgInvoke.
/// </summary>
public enum MsgID
{
	Ok = 0,
	Cancel,
}
