using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Detail popup for one collection: reward item, progress gauge, title/logo and one card row per
/// card, with each card's auction price.
/// </summary>
public class CollectionDetailBoxUI : UIBase
{
	public CollectionDetailBoxUI()
	{
	}

	[System.Serializable]
	public class TitleGroup
	{
		[SerializeField]
		private UILabel label_Title;							// 컬렉션 타이틀 또는 레이블
		[SerializeField]
		private UITexture texture_Logo;							// 컬렉션 팀 또는 구단 로고

		/// <summary>
		/// A null data still reaches SetLabel through basicInfo.NameEx, so only the logo branch
		/// below is null-guarded.
		/// </summary>
		public void Apply(CollectionData data)
		{
			// 타이틀주기, 리스트의 경우 Label에 배치됨
			CollectionSeriesData basicInfo = data != null ? data.GetBasicInfo () : null;
			if (label_Title != null) UIUtil.SetLabel(label_Title, basicInfo.NameEx);

			// 로고주기, 리스트의팀 경우 로고가 배치됨
			if (texture_Logo != null)
			{
				// Group doubles as the team number; -1 stands for no basic info and falls through
				// to the league-default logo.
				int iTeamID = basicInfo != null ? basicInfo.Group : -1;
				TeamListData teamInfo = Manage.Utility.GetTeamListData(Manage.Utility.GetTeamIDFromTeamNO(iTeamID));
				if (teamInfo != null)
					UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture(teamInfo.teamLogo_Temp02), false);
				else
				{
					// Group 31 has no team list entry and gets the AL emblem; any other unmatched
					// group gets the emblem of the configured league.
					if (iTeamID == 31)
						UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("AL_256x256"), false);
					else
					{
						if(Config.isSYVIZO) 		UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("SYVIZO_256x256"), false);
						else if (Config.isCPBL)	UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("CPBL_256x256_PrimaryMarks"), false);
						else					UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("NL_256x256"), false);
					}
				}
			}
		}
	}

	[System.Serializable]
	public class ItemGroup
	{
		[SerializeField]
		private Unit.ItemUnitUX unit_ItemUX;				// 아이템 유닛
		[SerializeField]
		private UILabel label_ItemName;						// 아이템 명칭 레이블

		/// <summary>
		/// A zero item ID or count still builds a unit, so collections without a reward render an
		/// empty 128x128 slot.
		/// </summary>
		public void Apply(CollectionData data)
		{
			// 아이템 유닛 초기화
			//   이전과 마찬가지로 백그라운드가 없는 128x128 크기의 것으로 초기화  => 보상이 없는 것(컬렉션 타이틀 등의 경우)를 표시하기 위해
			CollectionSeriesData basicInfo = data != null ? data.GetBasicInfo () : null;
			// The name is requested with the count flag only when RewardItemCount is above zero.
			ItemUnit iu = new ItemUnit(basicInfo != null ? basicInfo.RewardItemID : 0, basicInfo != null ? basicInfo.RewardItemCount : 0);
			unit_ItemUX.Init(new UIResc(AppResc.uiItemUnit128LabelEmpty), null);
			unit_ItemUX.Apply(iu, true, false);

			// 아이템 명칭
			if (label_ItemName != null) UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(iu, iu.itemCount > 0 ? true : false));
		}
	}

	[System.Serializable]
	public class SliderGroup
	{
		[SerializeField]
		private UIProgressBar progress_Gauge;				// 현재 구현도 게이지
		[SerializeField]
		private UILabel label_curValue;						// 컬렉션 현재 구현도 값 레이블
		[SerializeField]
		private UILabel label_maxValue;						// 컬렉션 최대 개수 값 레이블
		[SerializeField]
		private UILabel label_Slash;						// 현재 값 / 최대 값 사이의 슬러시('/') 레이블
		[SerializeField]
		private UILabel label_Collecting;					// 컬렉션 진행 중일때 표시되는 레이블
		[SerializeField]
		private UILabel label_Complete;						// 컬렉션 완료됐을 때 표시되는 레이블
		[SerializeField]
		private BandButtonUI button_BandButton;				// 보상 받기 버튼

		/// <summary>
		/// data is null-checked for the counts but dereferenced unconditionally for State below.
		/// </summary>
		public void Apply(CollectionData data)
		{
			int iCount = 0, iMaxCount = 0;
			float percent = 0.0f;
			if (data != null)
			{
				iCount = data.HaveCardCount2Collection(out percent);		// 보유중인 카드 수
				iMaxCount = data.CardListCount;								// 최대 카드 수
			}

			// Three states: Normal shows the count and slash, NeedReward shows the complete label
			// with an enabled button, and Complete also shows the band.
			bool bNormal   = (data.State == CollectionSeriesData.State.Normal);					// 컬렉션 진행 중 : (구현도 0~80%)
			bool bComplete = (data.State == CollectionSeriesData.State.Complete);				// 보상 받음 : (구현도 100%)
																								// 보상 받을 수 있음 : (구현도 80~100%)

			// 레이블 처리 (둘 중 하나는 항상 DeActive 되어 있어야 함)
			if (label_Collecting != null)
			{
				// 컬렉션 진행중
				UIUtil.SetLabel(label_Collecting, 953012);
				UIUtil.SetActive(label_Collecting, bNormal);
			}
			if (label_Complete != null)
			{
				// 컬렉션 완료 상태
				UIUtil.SetLabel(label_Complete, 953013);
				// Driven by !bNormal so exactly one of the collecting/complete labels is active at
				// a time.
				UIUtil.SetActive(label_Complete, !bNormal);
			}
			if (label_Slash != null)
				UIUtil.SetActive(label_Slash, bNormal);

			// 프로그레스 바 처리
			if (progress_Gauge != null)
				progress_Gauge.value = (percent > 0) ? percent / 100.0f : 0.0f;

			// 현재값 처리
			if (label_curValue != null)
			{
				UIUtil.SetActive(label_curValue, bNormal);
				UIUtil.SetLabel(label_curValue, iCount.ToString());
			}
			// 최대값 처리
			if (label_maxValue != null)
			{
				UIUtil.SetActive(label_maxValue, bNormal);
				UIUtil.SetLabel(label_maxValue, iMaxCount.ToString());
			}

			// 버튼 처리
			if (button_BandButton != null)
			{
				button_BandButton.SetActiveBand(bComplete);		// 밴드 on/off
				// The button is enabled for both NeedReward and Complete; the band alone marks the
				// reward as already taken.
				button_BandButton.SetButtonEnabled(!bNormal);	// 버튼 Enabled / Disabled
			}
		}
	}

	[SerializeField]
	private ItemGroup group_item;							// 아이템 그룹
	[SerializeField]
	private SliderGroup group_Slider;						// 슬라이더 그룹
	[SerializeField]
	private TitleGroup group_Title;							// 타이틀 그룹

	[SerializeField]
	private Unit.ScrollViewUI unit_ScrollView;
	[SerializeField]
	private BoxBaseFrameUI baseFrameUI;
	[SerializeField]
	private UILabel[] label;
	[SerializeField]
	private UISlider slider_value;
	[SerializeField]
	private UILabel label_value;
	[SerializeField]
	private UILabel label_maxValue;
	[SerializeField]
	private UILabel label_curValue;
	[SerializeField]
	private UILabel label_desc;
	[SerializeField]
	private UILabel label_state;
	[SerializeField]
	private Unit.ItemUnitUI itemUI;
	[SerializeField]
	private UIButtonEx button_reward;
	[SerializeField]
	private GameObject complete;
	
	[SerializeField]
	private UIScrollView Scroll;
	[SerializeField]
	private UIGrid Grid;
	[SerializeField]
	private GameObjectPool pool;
	private System.Action<int> rewardAction;
	private CollectionData data;
	/// <summary>
	/// Stores the data and requests base prices; the UI is filled later by RefreshUIs when the
	/// Auction_Price refresh fires.
	/// </summary>
	public static CollectionDetailBoxUI Open(CollectionData data, System.Action<int> rewardAction)
	{
		CollectionDetailBoxUI ui = MainUI.ActiveUI<CollectionDetailBoxUI>(UI.CollectionDetailBoxUI, new UIResc("Mission/CollectionDetailBoxUI"));
		if (ui != null)
		{
			ui.Apply(data, rewardAction);
		}

		return ui;
	}



	/// <summary>
	/// The false argument is passed on every call, and only an active popup redraws.
	/// </summary>
	public static void Refresh()
	{
		CollectionDetailBoxUI ui = MainUI.ActiveUI<CollectionDetailBoxUI>(UI.CollectionDetailBoxUI, new UIResc("Mission/CollectionDetailBoxUI"), false);
		if (ui != null)
		{
			if (ui.gameObject.activeSelf)
				ui.RefreshUIs();
		}
	}


	void Awake()
	{
		UIUtil.SetLabel(label[0], 953002, null);			// 컬렉션 타이틀
		UIUtil.SetLabel(label[1], 951005, null);			// 보상
		UIUtil.SetLabel(label[2], 951007, null);			// 남은기간
	}
	public override void Init()
	{
		base.Init();

		unit_ScrollView.Init();
		// Registered under the same key that Clear removes; both must change together or price
		// updates reach a cleared popup.
		RefreshUI.Register("CollectionDetailBox", RefreshType.Auction_Price, RefreshUIs, false);
	}

	public override void Clear()
	{
		RefreshUI.Remove("CollectionDetailBox");
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}
	public void Apply(CollectionData _data, System.Action<int> _rewardAction)
	{
		data = _data;
		rewardAction = _rewardAction;
		// Price lookup keys come from this collection's cards, so prices shown by the card items
		// depend on this reply.
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_BASEPRICE_EX(PlayerPriceManager.MakeKeyList(data));
	}

	public void RefreshUIs()
	{
		// 타이틀 명칭주기
		UIUtil.SetLabel(baseFrameUI.Title, 953014);									// 컬렉션 정보

		// 아이템 관련 UI처리
		if (group_item != null)		group_item.Apply(data);

		// 슬라이더 관련 UI처리
		if (group_Slider != null)	group_Slider.Apply(data);

		// 타이틀 정보
		if (group_Title != null)	group_Title.Apply(data);

		// 컬렉션에 배치되어있는 선수 배치하기
		if (unit_ScrollView != null)
		{
			// Rows are rebuilt from scratch on every refresh, so repeated price updates never
			// duplicate cards.
			unit_ScrollView.RemoveAll();

			List<CollectionListItemData> listItem = data != null ? data.GetCardInfo() : null;
			if (listItem != null)
			{
				for (int i = 0; i < listItem.Count; i++)
				{
					CollectionDetailCardItem DetailCardItem = unit_ScrollView.AddItem<CollectionDetailCardItem>();
					if (DetailCardItem == null)
						continue;

					PlayerBase player = PlayerFactory.BuildNewCard(listItem[i].CardUID, listItem[i].CardEnchantValue, listItem[i].CardExp);

					DetailCardItem.Init();
					DetailCardItem.Apply(player, listItem[i].IsActive);
				}
			}
		}
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		gameObject.SetActive(false);
	}

	public void OnReward()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// rewardAction must be set through Apply before the reward button is clicked.
		rewardAction(data.UniqueID);
	}
}
