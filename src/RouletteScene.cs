using UnityEngine;

/// <summary>
/// The roulette: the board of each kind (gold, cash) comes from the server on entry; a spin uses a
/// free spin or a ticket of that kind, and the slot it stops on is the reward.
/// </summary>
public class RouletteScene : SceneRoot<RouletteSceneProtocol, RouletteSceneUI>
{
	RouletteManager rouletteMgr { get { return Singleton<RouletteManager>.Inst; } }

	protected override void OnInitialize()
	{
		sceneUI.onSpin = OnSpin;

		MainTopUI.Active(true);
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(940310));

		sceneProtocol.OnSend_R_ROULETTE_INFO();
	}

	public override bool OnBack()
	{
		return AppScene.Back();
	}

	public override bool OnMove(int subScene)
	{
		Initialize("Roulette/RouletteSceneUI", UI.RouletteScene);
		return true;
	}

	// 룰렛 정보를 받음
	public void Adjust_RouletteInfo()
	{
		if (null != sceneUI)
			sceneUI.Apply(rouletteMgr);
	}

	/// <summary>
	/// A gold spin is free while free spins are left; otherwise (and for cash) it takes a ticket of
	/// that kind, and without one the spin is refused.
	/// </summary>
	void OnSpin(Roulette.eType type)
	{
		bool isFree = type == Roulette.eType.GOLD && 0 < rouletteMgr.freeRouletteCount;
		int ticketUID = 0;
		if (!isFree)
		{
			ItemData ticket = FindTicket(type);
			if (ticket == null)
			{
				MessageUI.Active(940312, 2);
				return;
			}
			ticketUID = ticket.nUniqueID;
		}
		AppSound.PlayUISound(UIEffectSound.Ok);
		sceneProtocol.OnSend_R_ROULETTE_RECV(rouletteMgr.rouletteIndex, (byte)type, isFree, ticketUID);
	}

	static ItemData FindTicket(Roulette.eType type)
	{
		ITEM_EFFECT_CATEGORY category = (type == Roulette.eType.GOLD) ? ITEM_EFFECT_CATEGORY.RouletteGoldItem : ITEM_EFFECT_CATEGORY.RouletteCashItem;
		System.Collections.Generic.List<ItemData> list;
		Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)category, out list);
		return (list != null && 0 < list.Count) ? list[0] : null;
	}

	// 룰렛 결과: 멈춘 칸의 아이템이 보상.
	public void Adjust_RouletteResult(Net.RouletteResultInfo info)
	{
		Roulette.RouletteData data = rouletteMgr.GetRouletteData((Roulette.eType)info.rouletteType);
		ItemUnitEx reward = (data != null && info.rouletteSlotIndex < data.items.Length) ? data.items[info.rouletteSlotIndex] : null;
		if (null != sceneUI)
			sceneUI.ApplyResult(reward, rouletteMgr);
		MainTopUI.RefreshMyMoney();
		Manage.Utility.CheckNoticeMark_Roulette();
	}
}
