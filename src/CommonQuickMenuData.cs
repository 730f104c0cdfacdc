/// <summary>
/// One row of CommonQuickMenuTBL: its kind, icon, label string and where a click moves to.
/// </summary>
public class CommonQuickMenuData
{
	public int uID;
	public QuickType type;
	public string sprite_Name;
	public int stringID;
	public int link_Type;
	public int link_Sub_Type;
}
