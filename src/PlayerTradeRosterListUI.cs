using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 트레이드에 내놓을 수 있는 선수 목록 (예비 선수 카드); 없으면 빈 목록 안내를 보인다.
/// 카드를 누르면 dgOnClickCard, 길게 누르면 dgOnDetail; 빈 목록 안내의 버튼은 dgOnScout, dgOnShop.
/// </summary>
public class PlayerTradeRosterListUI : UIBase
{
	[SerializeField] PlayerTradeListUI lstUI;
	[SerializeField] PlayerTradeListEmptyUI emptyUI;

	public CardUI.dgOnClickCard dgOnClickCard;
	public dgOnUIEventArg1 dgOnDetail;
	public dgOnUIEvent dgOnScout;
	public dgOnUIEvent dgOnShop;

	/// <summary>
	/// dgOnDetail is copied at this point, so it has to be assigned before Init is called.
	/// </summary>
	public override void Init()
	{
		lstUI.onDetail = dgOnDetail;
		lstUI.Init( gameObject );
	}

	public override void Clear()
	{
		lstUI.Clear();
	}

	public void Apply(List<PlayerBase> pbLst, List<int> lstSelectPlayer)
	{
		lstUI.Apply(pbLst, lstSelectPlayer, dgOnClickCard);
	}

	/// <summary>
	/// true: 내놓을 선수가 없다 (빈 목록 안내를 보인다).
	/// </summary>
	public void SetEnable(bool isEmpty)
	{
		UIUtil.SetActive(emptyUI, isEmpty);
	}

	public void SetSelected(int uid, bool active)
	{
		lstUI.SetSelected(uid, active);
	}

	public void SetSelectedAll(bool active)
	{
		lstUI.SetSelectedAll(active);
	}

	public void Adjust(PlayerBase pb)
	{
		lstUI.Adjust(pb);
	}

	#region Button_Event
	// 빈 목록 안내의 버튼: 선수 영입으로, 상점으로
	public void OnClickScout()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (null != dgOnScout)
			dgOnScout();
	}

	public void OnClickShop()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (null != dgOnShop)
			dgOnShop();
	}
	#endregion
}
