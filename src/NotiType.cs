/// <summary>
/// Kind of a message box; it picks the default title and the outline colour.
/// </summary>
public enum NotiType
{
	Notification = 0,
	Question,
	Alert,
}
