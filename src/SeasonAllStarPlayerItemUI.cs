/*
 * Shows one fixed position of the all-star lineup as a card. Init wires the card's click and press
 * events to this item, which forwards the held player's ID through onClickCard and onPressCard.
 * Apply sets the player and the user-team mark, and Clear drops the player and both callbacks.
 */
using UnityEngine;

/// <summary>
/// 올스타 팀 명단의 한 자리: 정해진 포지션(playerPosition)에 선수 카드를 보여 주고, 카드를
/// 누르면 선수ID 를 알린다.
/// </summary>
public class SeasonAllStarPlayerItemUI : UIBase
{
	[SerializeField] private PlayerPosition position = PlayerPosition.None;
	[SerializeField] private SmallCardItem card;
	[SerializeField] private GameObject go_UserMark;

	public CardUI.dgOnClickCard onClickCard;
	public CardUI.dgOnClickCard onPressCard;

	public PlayerPosition playerPosition { get { return position; } }
	public PlayerBase player { get; private set; }
	public int playerID { get { return (null != player) ? player.playerID : 0; } }

	public override void Init()
	{
		base.Init();
		if (null != card)
		{
			card.Init();
			// Card events are not forwarded until Init runs.
			card.onClick = OnClickCard;
			card.onPressEvent = OnPressCard;
		}
	}

	public override void Clear()
	{
		player = null;
		onClickCard = null;
		onPressCard = null;
		if (null != card)
			card.Clear();
		base.Clear();
	}

	public void Apply(PlayerBase playerBase)
	{
		Apply(playerBase, false);
	}

	/// <summary>
	/// isUserPlayer 이면 유저 팀 선수 표시를 켠다.
	/// </summary>
	public void Apply(PlayerBase playerBase, bool isUserPlayer)
	{
		player = playerBase;
		if (null != card)
			card.Apply(playerBase);
		// The mark shows only when a player is set and isUserPlayer is true.
		UIUtil.SetActive(go_UserMark, null != playerBase && isUserPlayer);
	}

	public void SetSelected(bool isSelected, Card.SelectType type)
	{
		if (null != card)
			card.SetSelected(isSelected, isSelected ? type : Card.SelectType.None);
	}

	void OnClickCard(int id)
	{
		if (null != onClickCard)
			onClickCard(playerID);
	}

	void OnPressCard(int uID)
	{
		if (null != onPressCard)
			onPressCard(playerID);
	}
}
