/*
 * Wraps one small player card for an enchant screen. Apply builds the card from a PlayerBase,
 * routes the card's click and press events to this item's own delegates, and starts it unblinded.
 * uniqueID, playerUID and SetSelected all read uiSmallCard, so they need a prior Apply with a
 * non-null player.
 */
using UnityEngine;

public class PlayerEnchantCardItem : UIBase {
	public delegate void dgOnClickIndexEvent( int index );
	public dgOnClickIndexEvent onClickLineupCard;
	public dgOnUIEventArg1 onDetail;
	
	[SerializeField] GameObject goCardRoot;
	[SerializeField] GameObject prefab_SmallCard;
	[SerializeField] UIWidget uiWidget;
	[SerializeField] BoxCollider boxCollider;
	[SerializeField] UISprite sprite_Blind;
	CardUI uiSmallCard;

	public int uniqueID { get { return uiSmallCard.uniqueID; } }
	public int playerUID { get { return uiSmallCard.playerID; } }
	
	public void Apply( PlayerBase player ) {
		// A null player leaves uiSmallCard unassigned, and nothing here is changed.
		if( null != player ) {
			uiSmallCard				= UIUtil.GetPrefab< CardUI >( goCardRoot, prefab_SmallCard );
			uiSmallCard.Apply( player );
			uiSmallCard.SetCheckActive( true );
			uiSmallCard.onClickUID	= OnClickLineupCard;
			uiSmallCard.onPressEvent= OnDetail;
			SetBlindCard( false );
		}
	}
	
	public void SetBlindCard( bool bBlind ) {
		// Blinding shows the overlay sprite and enables this item's own box collider. Unblinding
		// hides the sprite and disables the collider again.
		if( bBlind ) {
			UIUtil.SetActive( sprite_Blind, true );
			boxCollider.enabled	= true;
		} else {
			UIUtil.SetActive( sprite_Blind, false );
			boxCollider.enabled	= false;
		}	
	}

	public void SetSelected( bool bActive, Card.SelectType colorType = Card.SelectType.Dest ) {
		uiSmallCard.SetSelected( bActive, colorType );
	}
	
	/// <summary>
	/// Forwards the card's unique ID only when a listener is attached; otherwise the click is
	/// dropped.
	/// </summary>
	void OnClickLineupCard( int nUniqueID ) {
		if( null != onClickLineupCard ) {
			onClickLineupCard( nUniqueID );
		}
	}

	void OnDetail( int id ) {
		if( null != onDetail ) {
			onDetail( id );
		}
	}
}
