/*
 * Manages the list of players picked for a trade, wrapping a PlayerTradeListUI and adding
 * auto-select buttons for three, six and nine plus a clear button. Apply, Add and Remove forward
 * to lstUI, then show the clear button only while the list holds any card. The int overloads
 * switch each auto button against a count threshold, while the bool overloads set all three
 * buttons alike. The button handlers play a sound and invoke the matching delegates.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTradeTargetListUI : UIBase
{
	public delegate void OnAutoSelect();
	public delegate void OnClearSelelctList();

	[SerializeField] PlayerTradeListUI lstUI;
	[SerializeField] UIButton btnAutoSelect_Three;
	[SerializeField] UIButton btnAutoSelect_Six;
	[SerializeField] UIButton btnAutoSelect_Nine;

	[SerializeField] UIButton btnClearSelectList;

	[SerializeField] UILabel label_AutoSelect_Three;
	[SerializeField] UILabel label_AutoSelect_Six;
	[SerializeField] UILabel label_AutoSelect_Nine;

	public CardUI.dgOnClickCard dgOnClickCard;
	public dgOnUIEventArg1 dgOnDetail;
	public OnAutoSelect onAutoSelect_Three;
	public OnAutoSelect onAutoSelect_Six;
	public OnAutoSelect onAutoSelect_Nine;
	public OnClearSelelctList onClearSelelctList;

	public void Init()
	{
		// The delegate is copied at this moment, so dgOnDetail must be assigned before Init.
		// Reassigning it later does not reach lstUI.
		lstUI.onDetail 				= dgOnDetail;
		lstUI.Init( gameObject );
		lstUI.cardScale				= new Vector3( 0.92f, 0.96f, 1f );
	}

	public void Clear()
	{
		lstUI.Clear();
		ActiveClearBtn( false );
		SetActive_AutoSelectGroup( true );
	}
	
	/// <summary>
	/// Always hides the panel and returns false.
	/// </summary>
	public bool Shuts()
	{
		SetActive( false );
		return false;
	}

	// 스태틱 텍스트 설정 한꺼번에 하기
	public void Setup()
	{
		Init_StaticText();
		SetActive_AutoSelectGroup(true);
		ActiveClearBtn( false );
	}
	private void Init_StaticText()
	{
		UIUtil.SetLabel(label_AutoSelect_Three, 925701);
		UIUtil.SetLabel(label_AutoSelect_Six, 925702);
		UIUtil.SetLabel(label_AutoSelect_Nine, 925703);
	}

	public void Apply(List<PlayerBase> pbLst)
	{
		// The null second argument is passed as is, and only the card-click delegate is supplied.
		lstUI.Apply(pbLst, null, dgOnClickCard);
		// The clear button appears as soon as at least one card is listed and disappears at zero.
		ActiveClearBtn( 0 < lstUI.count ? true : false );
	}

	public void Add(PlayerBase pb)
	{
		lstUI.Add(pb, dgOnClickCard);
		ActiveClearBtn( 0 < lstUI.count ? true : false );
	}

	public void Remove(int uid)
	{
		lstUI.Remove(uid);
		ActiveClearBtn( 0 < lstUI.count ? true : false );
	}

	public void ActiveClearBtn( bool active ) {
		UIUtil.SetActive( btnClearSelectList, active );
	}

	/// <summary>
	/// The buttons are enabled above thresholds of 0, 3 and 6. For example, an invenCount of 5
	/// enables Three and Six and disables Nine.
	/// </summary>
	public void SetEnable_AutoSelectGroup( int invenCount ) {
		if( null != btnAutoSelect_Three ) {
			bool active = 0 < invenCount ? true : false;
			UIUtil.SetButton( btnAutoSelect_Three, active, 925701, active ? CustomColor.Color_07 : CustomColor.Color_02 );
		}
		if( null != btnAutoSelect_Six ) {
			bool active = 3 < invenCount ? true : false;
			UIUtil.SetButton( btnAutoSelect_Six, active, 925702, active ? CustomColor.Color_07 : CustomColor.Color_02 );
		}
		if( null != btnAutoSelect_Nine ) {
			bool active = 6 < invenCount ? true : false;
			UIUtil.SetButton( btnAutoSelect_Nine, active, 925703, active ? CustomColor.Color_07 : CustomColor.Color_02 );
		}
	}

	/// <summary>
	/// Each button is skipped when unassigned, and all three share the same enable flag and colour.
	/// </summary>
	public void SetEnable_AutoSelectGroup( bool enable ) {
		if( null != btnAutoSelect_Three ) {
			UIUtil.SetButton( btnAutoSelect_Three, enable, 925701, enable ? CustomColor.Color_07 : CustomColor.Color_02 );
		}
		if( null != btnAutoSelect_Six ) {
			UIUtil.SetButton( btnAutoSelect_Six, enable, 925702, enable ? CustomColor.Color_07 : CustomColor.Color_02 );
		}
		if( null != btnAutoSelect_Nine ) {
			UIUtil.SetButton( btnAutoSelect_Nine, enable, 925703, enable ? CustomColor.Color_07 : CustomColor.Color_02 );
		}
	}

	/// <summary>
	/// This inverts the thresholds to hide buttons: a selectCount of 4 hides Three and Six and
	/// leaves Nine shown. It reads each button's gameObject directly, so all three must be
	/// assigned.
	/// </summary>
	public void SetActive_AutoSelectGroup( int selectCount ) {
		UIUtil.SetActive( btnAutoSelect_Three.gameObject, 0 < selectCount ? false : true );
		UIUtil.SetActive( btnAutoSelect_Six.gameObject, 3 < selectCount ? false : true );
		UIUtil.SetActive( btnAutoSelect_Nine.gameObject, 6 < selectCount ? false : true );
	}

	/// <summary>
	/// Shows or hides all three buttons together, skipping any that are unassigned.
	/// </summary>
	public void SetActive_AutoSelectGroup( bool active ) {
		if( null != btnAutoSelect_Three ) {
			UIUtil.SetActive( btnAutoSelect_Three.gameObject, active );
		}
		if( null != btnAutoSelect_Six ) {
			UIUtil.SetActive( btnAutoSelect_Six.gameObject, active );
		}
		if( null != btnAutoSelect_Nine ) {
			UIUtil.SetActive( btnAutoSelect_Nine.gameObject, active );
		}
	}

	////////////////////////////////////////
	#region Button_Event
	public void AutoSelect_Three()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		if( null != onAutoSelect_Three ) {
			onAutoSelect_Three();
		}
	}

	public void AutoSelect_Six()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		if( null != onAutoSelect_Six ) {
			onAutoSelect_Six();
		}
	}
	
	public void AutoSelect_Nine()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		if( null != onAutoSelect_Nine ) {
			onAutoSelect_Nine();
		}
	}

	public void ClearSelectList()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		// The auto buttons are shown again before the callback, so the listener can still change
		// them.
		SetActive_AutoSelectGroup( true );
		if( null != onClearSelelctList ) {
			onClearSelelctList();
		}
	}
	#endregion
}
