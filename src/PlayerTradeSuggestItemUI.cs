/*
 * Shows one trade offer. When btOfferType is 0 it shows a player card pair, and for any other type
 * it shows a gold amount. Apply stores idx and type, creates the front and back cards once, fills
 * them, and clears the selection. Clicking either card swaps which card's position is visible.
 * OnClickElement reports idx through onSelect, and SetSelected highlights the entry while
 * disabling the entry-wide collider.
 */
using UnityEngine;

public class PlayerTradeSuggestItemUI : MonoBehaviour {
	[SerializeField] GameObject goldGroup;
	[SerializeField] GameObject playerGroup;

	[SerializeField] Unit.ItemUnitUI itemUI;
	[SerializeField] UISprite sprite_itemSelect;
	[SerializeField] BoxCollider collider;

	[SerializeField] GameObject frontCardPrefab;
	[SerializeField] GameObject frontCardPos;
	CardUI frontCard;
	[SerializeField] GameObject backCardPrefab;
	[SerializeField] GameObject backCardPos;
	CardUI backCard;

	[SerializeField] UILabel label_PriceTitle;
	[SerializeField] UILabel label_Price;
	public dgOnUIEventArg1 onSelect;
	bool select = false;
	public int idx { get; set; }		// btOfferIndex 에 해당됩니다.
	public int type = 0;		// //btOfferType  0 : 일반 플레이어 전환 1 : 돈
	public void Start() {
		UIUtil.SetLabel( label_PriceTitle, 928005 );
	}
	
	public void Clear() {

	}

	public void Apply( TradeSuggestData suggest ) {
		idx = suggest.btOfferIndex;
		type = suggest.btOfferType;
		// Only type 0 takes the player branch; every other value is treated as gold.
		if( type == 0 ) {
			UIUtil.SetActive( playerGroup, true );
			UIUtil.SetActive( goldGroup, false );
			Setup_PlayerCard();
			Adjust_SelectCard( suggest.nPlayerUID, suggest.playerPrice );
		} else {
			UIUtil.SetActive( playerGroup, false );
			UIUtil.SetActive( goldGroup, true );
			if( null != itemUI ) {
				itemUI.SetToolTip( null );
				itemUI.SetViewer( new Unit.ItemUnitUI.Viewer( false, true ) );
				itemUI.SetItemIconPrefab( new UIResc( AppResc.uiItemIcon128 ) );
				itemUI.Apply( new ItemUnit( Manage.App.Utility.GetDefaultGoldItemID(), (int)suggest.nObtainMoney ) );
			}
		}
		SetSelected( false );
	}
	public void SetSelected( bool selected ) {
		// Type 1 toggles the item highlight sprite and type 0 toggles both cards. Any other type
		// only updates the collider and the select flag.
		if( 1 == type ) {
			UIUtil.SetActive( sprite_itemSelect, selected );
		} else if( 0 == type ) {
			// These cards are created by Setup_PlayerCard during Apply, so type 0 must not reach
			// here before Apply.
			frontCard.SetSelected( selected , Card.SelectType.Dest);
			// The card colliders are on only while the entry is selected, so flipping a card works
			// only after selection.
			frontCard.SetEnableCollider( selected );
			backCard.SetSelected( selected , Card.SelectType.Dest);
			backCard.SetEnableCollider( selected );
		}
		if( null != collider ) {
			// While selected, the entry-wide collider is off, so clicking the entry again cannot
			// resend onSelect.
			collider.enabled = !selected;
		}
		select = selected;
	}

	public void OnClickElement() {
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		if( null != onSelect ) {
			onSelect( idx );
		}
	}
	void Setup_PlayerCard() {
		// Cards are created only on the first Apply. Later Apply calls on the same component reuse
		// them.
		if( null == frontCard ) {
			frontCard = UIUtil.GetPrefab<CardUI>( frontCardPos, frontCardPrefab );
			if( null != frontCard ) {
				UIUtil.SetActive( frontCard, true );
				frontCard.onClick = OnClickPlayerCard;
				// Both positions start hidden until Adjust_SelectCard reveals the front one.
				UIUtil.SetActive( frontCardPos, false );
			}
		}

		if( null == backCard ) {
			backCard = UIUtil.GetPrefab<CardUI>( backCardPos, backCardPrefab );
			if( null != backCard ) {
				UIUtil.SetActive( backCard, true );
				backCard.onClick = OnClickBackCard;
				UIUtil.SetActive( backCardPos, false );
			}
		}
	}
	/// <summary>
	/// Fills both cards with the same player and shows the front position while hiding the back, so
	/// the front face is visible first.
	/// </summary>
	public void Adjust_SelectCard( int playerUID, long price ) {
		if( null != frontCard ) {
			UIUtil.SetActive( frontCard, true );
			frontCard.Apply( playerUID );
			UIUtil.SetActive( frontCardPos, true );
		}
		if( null != backCard ) {
			UIUtil.SetActive( frontCard, true );
			backCard.Apply( playerUID );
			UIUtil.SetActive( backCardPos, false );
		}

		if( null != label_Price ) {
			UIUtil.SetLabel( label_Price, Manage.Utility.GetMoneyText( price ) );
		}
	}
	/// <summary>
	/// When isFrontCard is true (the front card was clicked), the front position is hidden and the
	/// back shown; false does the reverse.
	/// </summary>
	void FlipPlayerCard( bool isFrontCard ) {
		frontCardPos.SetActive(!isFrontCard);
		backCardPos.SetActive(isFrontCard);
	}
	public void OnClickPlayerCard( int nPlayerUID ) {
		FlipPlayerCard( true );
	}
	public void OnClickBackCard( int nPlayerUID ) {
		FlipPlayerCard( false );
	}
}
