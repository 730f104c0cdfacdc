using UnityEngine;

/// <summary>
/// One card row in the collection detail: card image, auction price and a move-to-auction button.
/// </summary>
public class CollectionDetailCardItem : UIBase
{
	// const
	readonly Color BLIND_COLOR = new Color(0.1764706f, 0.1764706f, 0.1764706f);
	readonly Color GENERAL_COLOR = new Color(1.0f, 1.0f, 1.0f);

	[SerializeField]
	private GameObject object_CardRoot;
	[SerializeField]
	private UILabel label_Price;
	[SerializeField]
	private BandButtonUI button_BandButton;

	// private
	private DualCardItem item_DualCard;			// 카드 Item
	private int playerID
	{
		get { return item_DualCard != null ? item_DualCard.playerID : 0; }
	}

	public override void Init()
	{
		base.Init();

		// 카드 하려고 했으나, 그래서는 부하가 큼으로, 기존 DualCardItem Prefab을 로드한 후,
		// InstantiateCard 는 사용하지 않는다.
		if (item_DualCard == null && object_CardRoot != null)
			item_DualCard = UIUtil.GetPrefab<DualCardItem>(object_CardRoot, new UIResc("PlayerCard/DualCardItem"), true);

		// 가격 레이블 연결
		if (label_Price != null)
			UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(0));   // 선수 카드로 밖은 처리가 없고 Text가 0일 수 없다.

		if (button_BandButton != null)
		{
			button_BandButton.Init();
			// 버튼과 밴드의 다른 명칭 세팅	:  선수 카드로 밖은 처리가 없음...
			button_BandButton.buttonText = Manage.Utility.GetString(953010);						// 이동 버튼
			button_BandButton.bandText   = Manage.Utility.GetString(953011);						// 획득
		}
	}

	public override void Clear()
	{
		base.Clear();

		// References are dropped so a later Init reloads the card prefab.
		item_DualCard	  = null;
	}

	public void Apply(PlayerBase playerBase, bool bHaveCard)
	{
		// 카드 초기화
		if (item_DualCard != null)
		{
			item_DualCard.Apply(playerBase);
			item_DualCard.SetTextureColor(GetBlindTextureColor(!bHaveCard));
		}

		// 가격 레이블 Update와 load에 이루어짐

		// 가격 주기
		if (label_Price != null)
		{
			long iPrice = 0;
			if (playerBase != null)
				iPrice = Singleton<PlayerPriceManager>.Inst.Get(playerBase.playerID, (byte)playerBase.playerEnchant);

			UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(iPrice));
		}
			

		// 버튼과 밴드 처리
		if (button_BandButton != null)
		{
			// The band marks an owned card; unowned cards keep the move button.
			button_BandButton.SetActiveBand(bHaveCard);						// 밴드와 버튼 on/off
		}
	}

	Color GetBlindTextureColor(bool bBlind)
	{
		return bBlind ? BLIND_COLOR : GENERAL_COLOR;
	}

	// 이동버튼 : 옥션 7040으로 이동
	public void OnMoveAuction()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// playerID is 0 when no card prefab loaded.
		Auction.App.Utility.OnAuctonMove(this.playerID);
	}
}
