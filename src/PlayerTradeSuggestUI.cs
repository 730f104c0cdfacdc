/*
 * Runs a popup that lists trade offers, with one pooled PlayerTradeSuggestItemUI per
 * TradeSuggestData laid out under grid. Init creates the pool and resets the selection. Apply
 * clears the old entries, stores the callbacks, sets up the re-offer button and fills the grid.
 * selIdx holds the chosen offer index, where 0 means none, and it decides whether OK is enabled.
 * OK passes selIdx to onClickSuggestComplete, and re-offer passes the number of shown entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTradeSuggestUI : UIBase {
	// 플레이어 선택.
	public enum SUGGEST_STATE
	{
		eSS_TEAM	= 0,		// 팀 제안.
		eSS_PLAYER,				// 일반 플레이어 제안.
	}

	public class SuggestData {
		public byte btOfferIndex;
		public byte btOfferType;
		public long nObtainMoney;
		public int nPlayerUID;
	}

	public delegate void dgOnClickEventIndex( int nIndex );
	public dgOnUIEventArg1 onClickSuggestReOffer;
	public dgOnClickEventIndex onClickSuggestComplete;
	public dgOnUIEvent onClickSuggestShoAll;

	[SerializeField] UIGrid grid;
	[SerializeField] GameObject prefab;
	GameObjectPool pool;

	List<TradeSuggestData> lstData;
	List<PlayerTradeSuggestItemUI> lstSuggest = new List<PlayerTradeSuggestItemUI>();

	[SerializeField] UILabel label_Title;
	[SerializeField] UILabel label_Guide1;

	[SerializeField] UIButton btn_ReOffer;
	[SerializeField] UIButton btn_OK;

	[SerializeField] UILabel label_OK;
	[SerializeField] UILabel label_ReOffer;

	int selIdx = 0;
	public override void Init() {
		base.Init();
		Init_StaticText();
		if( null == pool ) {
			// The pool is made once. Clear and Apply_Pool both use it, so Init must run before
			// Apply.
			pool = GameObjectPool.MakeComponent( gameObject, prefab, 3, 1 );
		}
		selIdx = 0;
		Apply_BtnState();
	}

	public override void Clear() {
		base.Clear();
		selIdx = 0;
		Clear_SuggestList();
		// Returns the grid's pooled children so the next Apply starts from an empty grid.
		pool.Remove( grid.gameObject );
	}
	void Clear_SuggestList() {
		foreach( var item in lstSuggest ) {
			item.Clear();
		}
		lstSuggest.Clear();
	}

	void Init_StaticText() {
		UIUtil.SetLabel( label_Title, 925717 );
		UIUtil.SetLabel( label_Guide1, 925716 );
		UIUtil.SetLabel( label_OK, 900081 );
		UIUtil.SetLabel( label_ReOffer, 925718 );
	}
	// V3 이적 제안 수락창
	/// <param name="dgreoffer">Dgreoffer.</param>
	public void Apply( List<TradeSuggestData> lstData, dgOnClickEventIndex dgselect, dgOnUIEventArg1 dgreoffer = null, bool IsReOffer = false ) {
		if( null == lstData ) {
			return;
		}
		// Clear also resets selIdx to 0 before the new data arrives.
		Clear();
		this.lstData = lstData;
		onClickSuggestComplete = dgselect;
		onClickSuggestReOffer = dgreoffer;

		// When IsReOffer is true, the re-offer button is both disabled and hidden.
		UIUtil.SetButton(btn_ReOffer, !IsReOffer, 925718, !IsReOffer ? CustomColor.Color_07 : CustomColor.Color_02);
		UIUtil.SetActive (btn_ReOffer, !IsReOffer);
		Apply_BtnState();
		Apply_Pool( this.lstData );
		// With one or no entries, offer index 1 is selected without a click, which also enables
		// OK.
		if( lstData.Count <= 1 ) {
			SelectPlayer( 1 );
		}
	}
	void Apply_Pool( List<TradeSuggestData> lstData ) {
		for( int i = 0 ; i < lstData.Count ; ++i ) {
			// Null entries are skipped. A missing pooled object or component stops the loop,
			// leaving later entries unshown.
			if( null == lstData[i] ) {
				continue;
			}
			var go = pool.AddChild( grid.gameObject );
			if( null == go ) {
				return;
			}
			var item = go.GetComponent<PlayerTradeSuggestItemUI>();
			if( null == item ) {
				return;
			}
			item.onSelect = OnClick_ListItem;
			item.Apply( lstData[i] );
			lstSuggest.Add( item );
		}
		// More than three entries narrow the cells to 186, otherwise 244. For example, four
		// entries give 186 and three give 244.
		grid.cellWidth = 3 < lstData.Count ? 186 : 244;
		grid.repositionNow = true;
	}
	void Apply_BtnState() {
		// OK is enabled only while selIdx is nonzero.
		UIUtil.SetButton( btn_OK, 0 == selIdx ? false : true , 900081, 0 == selIdx ? CustomColor.Color_02 : CustomColor.Color_07);
	}
	void Apply_SelectedCardState( int idx ) {
		foreach( var item in lstSuggest) {
			// Matching uses each entry's offer index (item.idx), not its position in the list.
			item.SetSelected( idx == item.idx ? true : false );
		}
	}
	/// <summary>
	/// Returns the btOfferIndex of the first entry with this playerUID, or -1 when none matches. It
	/// needs lstData set by Apply.
	/// </summary>
	int GetOffer( int playerUID ) {
		foreach( var item in lstData) {
			if( item.nPlayerUID == playerUID ) {
				return ( int )item.btOfferIndex;
			}
		}
		return -1;
	}
	void SelectPlayer( int idx ) {
		// Selecting the already chosen index does nothing, so the highlights are not refreshed.
		if( selIdx == idx ) {
			return;
		}
		selIdx = idx;
		Apply_SelectedCardState( idx );
		Apply_BtnState();
	}

	void OnClick_ListItem( int idx ) {
		SelectPlayer( idx );
	}
	public void OnClick_ReqeustSuggest() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( null != onClickSuggestReOffer ) {
			onClickSuggestReOffer( lstSuggest.Count );
		}
	}
	public void OnClick_OK() {
		AppSound.PlayUISound( UIEffectSound.Ok );
		// A selection of zero or below shows message 925730 and blocks the completion callback.
		if( 0 >= selIdx ) {
			MessageUI.Active( 925730, -1f, true );
			return;
		}
		if( null != onClickSuggestComplete ) {
			onClickSuggestComplete( selIdx );
		}
	}
}
