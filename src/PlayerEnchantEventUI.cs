/*
 * Remembers an event value and shows it in label_Name through the string fetched for ID 925550.
 */
using UnityEngine;

public class PlayerEnchantEventUI : MonoBehaviour {
	[SerializeField] UILabel label_Name;

	public int eventValue { get; private set; }

	public void Setup( int eventValue ) {
		this.eventValue = eventValue;
		UIUtil.SetLabel( label_Name, string.Format( Manage.Utility.GetString( 925550 ), eventValue ) );
	}
}
