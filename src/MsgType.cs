/// <summary>
/// Buttons of a message box: a single Ok, or an Ok/Cancel pair.
/// </summary>
public enum MsgType
{
	Ok = 0,
	OkCancel,
}
