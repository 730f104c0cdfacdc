/*
 * Two enchant-screen panels built on UIBase: an info panel that shows the target and material
 * players' enchant level, price, success chance, accumulated points and costs, and a list panel
 * that shows the candidate cards in a pooled grid. In the info panel, Apply(target, material)
 * first calls Clear, then caches values in private fields, and Refresh then draws every label from
 * those fields. Apply_NextPlayerPrice and Apply_EnchantEvent are supplied separately by the
 * caller. The list panel needs Init to create its pool before any list is built. Selection
 * highlighting is recomputed from the stored target and material whenever either changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnitEnum;
using Club;
using Card;
using Manage;

public class PlayerEnchantInfoUI : UIBase
{
	/// <summary>
	/// Slider and three labels for the accumulated enchant point. The slider runs from 0 to
	/// PlayerBase.Enchant.enchantMaxPoint, but the end labels always read 0 and 100, so the middle
	/// label shows the value converted by GetPercent.
	/// </summary>
	[System.Serializable]
	public class AccumulateChanteUI
	{
		public Unit.SliderSelectUI unit_Slider;

		public UILabel label_StartPoint;
		public UILabel label_EndPoint;
		public UILabel label_currPoint;

		public void Apply (int accValue)
		{
			if(null != unit_Slider)
				unit_Slider.Setting(PlayerBase.Enchant.enchantMaxPoint, 0, accValue);

			UIUtil.SetLabel(label_StartPoint, 0.ToString(), CustomColor.Color_09);
			UIUtil.SetLabel(label_EndPoint, 100.ToString(), CustomColor.Color_09);

			float curPoint = PlayerBase.Enchant.GetPercent(accValue);
			// A percent of 100 or more switches to a fixed string in Color_16 instead of the
			// formatted percent.
			if (100f <= curPoint)
				UIUtil.SetLabel(label_currPoint, 925552, CustomColor.Color_16);
			else
				UIUtil.SetLabel(label_currPoint, Manage.Utility.GetStringFormat(925553, curPoint), CustomColor.Color_09);
		}
	}

	/// <summary>
	/// Handlers receive whether protection was toggled on at the moment the button is pressed.
	/// </summary>
	public delegate void OnClickEnchant(bool protectPlayer);
	public OnClickEnchant onClickEnchant;

	[SerializeField] private UILabel label_UpgradeChance;
	[SerializeField] private UILabel label_AccumulateChance;
	[SerializeField] private UILabel label_StarCost;
	[SerializeField] private UILabel label_GoldCost;

	[SerializeField] private UISprite sprite_Checked;
	[SerializeField] private GameObject levelGroup;
	[SerializeField] private GameObject priceGroup;
	[SerializeField] private GameObject EmptyGroup;
	[SerializeField] private PlayerEnchantEventUI enchantEventGroup;
	[SerializeField] private UILabel label_CurEnchantLevel;
	[SerializeField] private UISprite sprite_CurEnchantLevel;
	[SerializeField] private UILabel label_CurPlayerPrice;
	[SerializeField] private UILabel label_NextEnchantLevel;
	[SerializeField] private UISprite sprite_NextEnchantLevel;
	[SerializeField] private UILabel label_NextPlayerPrice;

	[SerializeField] private UIButton btn_EnchantStart;
	public AccumulateChanteUI uiAccumulateChance;

	// 고정 라벨
	[SerializeField] private UILabel label_TargetCardGuide1;
	[SerializeField] private UILabel label_TargetCardGuide2;
	[SerializeField] private UILabel label_MaterialCardGuide;
	[SerializeField] private UILabel label_TargetSlotTitle;
	[SerializeField] private UILabel label_MaterialSlotTitle;
	[SerializeField] private UILabel label_EnchantLevel;
	[SerializeField] private UILabel label_PlayerPrice;
	[SerializeField] private UILabel label_EmptyGuide1;
	[SerializeField] private UILabel label_EmptyGuide2;
	[SerializeField] private UILabel label_UpgradeChanceTitle;
	[SerializeField] private UILabel label_AccumulateChanceTitle;
	[SerializeField] private UILabel label_Protect;
	[SerializeField] private UILabel label_EnchantCost;
	[SerializeField] private UILabel label_EnchantBtn;

	/// <summary>
	/// Only OnClick_ProtectPlayer toggles this and Clear resets it; it decides the shown star cost
	/// and the checkmark.
	/// </summary>
	private bool isProtecPlayer = false;

	#region variable
	/// <summary>
	/// A negative value means no chance is known, and Refresh_EnchantChance then skips the string
	/// lookup.
	/// </summary>
	private double enchantChance = -1;
	private int starCost = 0;
	private int starCostBuffVal = 0;
	private int goldCost = 0;
	private int curEnchantLevel = 0;
	private long curPlayerPrice = 0;
	private long nextPlayerPrice = 0;
	/// <summary>
	/// True only when both a target and a material were passed to Apply; OnClick_ProtectPlayer
	/// checks it first.
	/// </summary>
	private bool enableProtect = false;
	/// <summary>
	/// Set only after enchant table data is found for the target, so isTargetPlayer can be false
	/// even when a target was passed.
	/// </summary>
	private PlayerBase targetPlayer;
	#endregion

	private bool isTargetPlayer
	{
		get{ return (null != targetPlayer) ? true : false; }
	}

	/// <summary>
	/// Static texts go first, then Refresh draws the default field values so the panel never shows
	/// stale labels.
	/// </summary>
	public override void Init ()
	{
		Init_StaticText();

		Refresh();
	}

	/// <summary>
	/// Refresh runs at the end, so after Clear the panel already shows the reset state.
	/// </summary>
	public override void Clear ()
	{
		isProtecPlayer = false;

		enchantChance = -1;
		starCost = 0;
		goldCost = 0;
		curEnchantLevel = 0;
		curPlayerPrice = 0;
		targetPlayer = null;

		Refresh();
	}

	public void Init_StaticText ()
	{
		UIUtil.SetLabel(label_TargetCardGuide1, 925502);
		UIUtil.SetLabel(label_TargetCardGuide2, 925504);
		UIUtil.SetLabel(label_MaterialCardGuide, 925503);
		UIUtil.SetLabel(label_TargetSlotTitle, 925511);
		UIUtil.SetLabel(label_MaterialSlotTitle, 925512);
		UIUtil.SetLabel(label_EnchantLevel, 925513);
		UIUtil.SetLabel(label_PlayerPrice, 925514);
		UIUtil.SetLabel(label_EmptyGuide1, 925505);
		UIUtil.SetLabel(label_EmptyGuide2, 925506);
		UIUtil.SetLabel(label_UpgradeChanceTitle, 925507);
		UIUtil.SetLabel(label_AccumulateChanceTitle, 925508, ContentsColorTBL.GetUIColor(10));
		UIUtil.SetLabel(label_Protect, 925509);
		UIUtil.SetLabel(label_EnchantCost, 925510);

		UIUtil.SetLabel(label_EnchantBtn, 925501);
	}

	#region Apply
	/// <summary>
	/// Clear runs first so values from a previously selected pair cannot remain. The protect toggle
	/// and the enchant button are enabled only when both players are given.
	/// </summary>
	public void Apply (PlayerBase target, PlayerBase material)
	{
		Clear();

		Apply_ProtectBtn(null != target && null != material ? true : false);
		Apply_SetEnableEnchantBtn(null != target && null != material ? true : false);

		// When both players are null, returning here is enough, because Clear has already
		// refreshed the panel.
		if (CheckEmpty(target, material))
			return;

		if (null != target)
		{
			Apply_SlotInfo(target);
			Apply_EnchantInfo(target, material);
		}
        else{
            enchantChance = -1;
        }

		Refresh();
	}

	/// <summary>
	/// Returns true only when both players are missing. Example: target set and material null shows
	/// the level and price groups with the current column visible and the next column hidden.
	/// </summary>
	private bool CheckEmpty (PlayerBase target, PlayerBase material)
	{
		if (null == target && null == material)
		{
			UIUtil.SetActive(EmptyGroup, true);
			UIUtil.SetActive(levelGroup, false);
			UIUtil.SetActive(priceGroup, false);

			return true;
		}

		UIUtil.SetActive(EmptyGroup, false);
		UIUtil.SetActive(levelGroup, true);
		UIUtil.SetActive(priceGroup, true);

		SetActive_NextGroup(null != material ? true : false);
		SetActive_CurGroup(null != target ? true : false);

		return false;
	}

	private void Apply_ProtectBtn (bool enable)
	{
		enableProtect = enable;
	}

	private void Apply_SetEnableEnchantBtn (bool enable)
	{
		UIUtil.SetButton(btn_EnchantStart, enable, 925501);
	}

	private void Apply_SlotInfo (PlayerBase target)
	{
		curEnchantLevel = target.playerEnchant;
		curPlayerPrice = target.price;
	}

	public void Apply_NextPlayerPrice (long price)
	{
		nextPlayerPrice = price;
		Refresh_NextPlayerPrice();
	}

	/// <summary>
	/// Looks up the table by the target's card kind and current enchant level. If there is no row,
	/// the costs and chance keep their cleared values and targetPlayer stays null.
	/// </summary>
	private void Apply_EnchantInfo (PlayerBase target, PlayerBase material)
	{
		EnchantPerData enchantData = ManageEnchantPerTBL.GetData(target.cardKind, target.playerEnchant);
		if (null == enchantData)
			return;

		goldCost = enchantData.enchantMoney;
		starCost = Club.Utility.Calcurate_EnchantCost(target);
		enchantChance = GetEnchantChance(enchantData, material);

		targetPlayer = target;
	}

	/// <summary>
	/// The material's enchant level selects the index level minus one. Example: a material at +3
	/// reads enchantPerValue[2]. Level 0, or a level past the array length, gives 0.
	/// </summary>
	private double GetEnchantChance (EnchantPerData data, PlayerBase material)
	{
		if (null == material)
			return 0;

		if (0 < material.playerEnchant && material.playerEnchant - 1 < data.enchantPerValue.Length)
			return data.enchantPerValue[material.playerEnchant - 1];

		return 0;
	}

	/// <summary>
	/// The group is visible only when eventValue is above 100, so exactly 100 hides it. Setup is
	/// still called with the value either way.
	/// </summary>
	public void Apply_EnchantEvent (int eventValue)
	{
		if (null == enchantEventGroup)
			return;

		UIUtil.SetActive(enchantEventGroup.gameObject, 100 < eventValue ? true : false);

		enchantEventGroup.Setup(eventValue);
	}
	#endregion

	#region SetActive
	public void SetActive_CurGroup (bool active)
	{
		UIUtil.SetActive(label_CurEnchantLevel, active);
		UIUtil.SetActive(sprite_CurEnchantLevel, active);
		UIUtil.SetActive(label_CurPlayerPrice, active);
	}

	public void SetActive_NextGroup (bool active)
	{
		UIUtil.SetActive(label_NextEnchantLevel, active);
		UIUtil.SetActive(sprite_NextEnchantLevel, active);
		UIUtil.SetActive(label_NextPlayerPrice, active);
	}
	#endregion

	#region Refresh
	/// <summary>
	/// Refresh_EnchantChance may push 0 into the accumulate slider. Refresh_AccumulateChance runs
	/// after it and sets the real value, so this order must be kept.
	/// </summary>
	public void Refresh ()
	{
		Refresh_ProtectPlayer();
		Refresh_EnchantChance();
		Refresh_AccumulateChance();
		Refresh_StarCost();
		Refresh_GoldCost();
		Refresh_PrevEnchantLevel();
		Refresh_NextEnchantLevel();
		Refresh_PrevPlayerPrice();
		Refresh_NextPlayerPrice();
	}

	/// <summary>
	/// The chance value itself is the key into the string table. A negative chance, or a missing
	/// entry, shows a fixed string and a zero slider.
	/// </summary>
	private void Refresh_EnchantChance ()
	{
		ManageEnchantPerStringData data = (0 > enchantChance) ? null : ManageEnchantPerStringTBL.GetData(enchantChance);

		if (null == data)
		{
			UIUtil.SetLabel(label_UpgradeChance, 925549);
			uiAccumulateChance.Apply(0);
		}
		else
		{
			UIUtil.SetActive(label_UpgradeChance, true);

			if (null != label_UpgradeChance)
				UIUtil.SetLabel(label_UpgradeChance, data.stringID);
		}
	}

	/// <summary>
	/// While the Enchant_Point club buff is active, the title is rewritten with the buff text.
	/// Otherwise it keeps the text set in Init_StaticText.
	/// </summary>
	private void Refresh_AccumulateChance ()
	{
		UIUtil.SetActive(label_AccumulateChance, true);

		if (isTargetPlayer)
			uiAccumulateChance.Apply(targetPlayer.playerEnchantPoint);
		else
			uiAccumulateChance.Apply(0);
		if (Club.Utility.IsUseBuff(ClubBuffType.Enchant_Point))
		{
			ClubBuffData data = Club.Utility.GetBuffSlotByType(ClubBuffType.Enchant_Point);
			if (null != data)
			{
				string strBuff = Club.Utility.GetStringBuffEff(data);
				UIUtil.SetLabel(label_AccumulateChanceTitle, Manage.Utility.GetStringFormat(925661, strBuff));
			}
		}
	}

	private void Refresh_ProtectPlayer ()
	{
		if (null != sprite_Checked)
			UIUtil.SetActive(sprite_Checked, isProtecPlayer);
	}

	/// <summary>
	/// With the Enchant_Satfy buff active and protection on, the label shows the cost plus the buff
	/// text in the default color. With protection off it shows "0" in UI color 8. If the buff is
	/// active but has no slot data, the label is left unchanged.
	/// </summary>
	private void Refresh_StarCost ()
	{
        if (null != label_StarCost)
        {
			if (Club.Utility.IsUseBuff(ClubBuffType.Enchant_Satfy))
			{
				ClubBuffData buffdata = Club.Utility.GetBuffSlotByType(ClubBuffType.Enchant_Satfy);					
				
				if(null != buffdata)
				{
					string strBuff = Club.Utility.GetStringBuffEff(buffdata);			
					UIUtil.SetLabel(label_StarCost, isProtecPlayer ? Manage.Utility.GetStringFormat(925555, starCost, strBuff) : "0", 
						isProtecPlayer ? null : ContentsColorTBL.GetUIColor(8));
				}
					
			}
			else
				UIUtil.SetLabel(label_StarCost, (isProtecPlayer ? starCost : 0).ToString(),
				ContentsColorTBL.GetUIColor(8));

		}
	}

	private void Refresh_GoldCost ()
	{
		if (null != label_GoldCost)
			UIUtil.SetLabel(label_GoldCost, goldCost.ToString());
	}

	/// <summary>
	/// Shows the current level as "+N" along with the matching large enchant background icon.
	/// </summary>
	private void Refresh_PrevEnchantLevel ()
	{
		if (null != label_CurEnchantLevel)
		{
			UIUtil.SetLabel(label_CurEnchantLevel, string.Format("+{0}", curEnchantLevel));

			Card.Utility.SetCardIcon(sprite_CurEnchantLevel, Card.Utility.GetEnchantBG(curEnchantLevel, Size.Large, false), true);
		}
	}

	/// <summary>
	/// Always shows the current level plus one, even with no material selected. Whether it is
	/// visible is handled by SetActive_NextGroup.
	/// </summary>
	private void Refresh_NextEnchantLevel ()
	{
		if (null != label_NextEnchantLevel)
		{
			UIUtil.SetLabel(label_NextEnchantLevel, string.Format("+{0}", curEnchantLevel + 1));

			Card.Utility.SetCardIcon(sprite_NextEnchantLevel, Card.Utility.GetEnchantBG(curEnchantLevel + 1, Size.Large, false), true);
		}
	}

	private void Refresh_PrevPlayerPrice ()
	{
		if (null != label_CurPlayerPrice)
			UIUtil.SetLabel(label_CurPlayerPrice, Manage.Utility.GetMoneyText(curPlayerPrice));
	}

	private void Refresh_NextPlayerPrice ()
	{
		if (null != label_NextPlayerPrice)
			UIUtil.SetLabel(label_NextPlayerPrice, Manage.Utility.GetMoneyText(nextPlayerPrice));
	}
	#endregion

	/// <summary>
	/// Checks run in order, and each failure shows its message and leaves the toggle unchanged:
	/// both players must be selected, the current level must be at least 2 (so +0 and +1 are
	/// refused), and the target must not already have isEnchantSafeness. Only when all pass does it
	/// flip the toggle, recompute the star cost and redraw the cost and checkmark.
	/// </summary>
	public void OnClick_ProtectPlayer ()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (!enableProtect)
		{
			MessageUI.Active(925535);
			return;
		}

		if (curEnchantLevel < 2)
		{
			MessageUI.Active(925538);
			return;
		}

		if (null != targetPlayer && targetPlayer.isEnchantSafeness)
		{
			MessageUI.Active(925551);
			return;
		}

		isProtecPlayer = !isProtecPlayer;
		starCost = Club.Utility.Calcurate_EnchantCost(targetPlayer);
		Refresh_ProtectPlayer();
		Refresh_StarCost();
	}

	/// <summary>
	/// Cash cost read from the protect table, keyed by card kind and player price.
	/// </summary>
	private int GetProtectCost (PlayerBase pb)
	{
		return ManageEnchantProtectTBL.GetCashCost(pb.cardKind, pb.price);
	}

	public void OnClick_Enchant ()
	{
		if (null != onClickEnchant)
			onClickEnchant(isProtecPlayer);
	}
}

/// <summary>
/// Scrollable grid of candidate player cards. It forwards clicks and sort requests through
/// delegates and dims the cards that do not match the current target and material choice.
/// </summary>
public class PlayerEnchantMaterialListUI : UIBase
{
	public delegate void OnClick();
	public OnClick onClickSortRuleBtn;
	public OnClick onClickSortMenuBtn;
	public CardUI.dgOnClickCard onClickCard;
	public CardUI.dgOnClickCard onClickCardUID;
	public dgOnUIEventArg1 onDetail;

	[SerializeField] private GameObject prefab;
	[SerializeField] private UIGrid grid;
	[SerializeField] private UIScrollView sv;
	/// <summary>
	/// Created once in Init with 12 pooled objects. Refresh_TargetList uses it without a null
	/// check, so Init must run first.
	/// </summary>
	private GameObjectPool pool;
	[SerializeField] private UISprite sprite_SortRule;
	private List<PlayerBase> lstData;
	private PlayerBase targetPB;
	private PlayerBase materialPB;
	/// <summary>
	/// Holds the items created by Refresh_TargetList. Adjust and the selection checks work only on
	/// these.
	/// </summary>
	private List<PlayerEnchantCardItem> lstCard = new List<PlayerEnchantCardItem>();
	private bool isGreaterSort = true;

	public override void Init()
	{
		if (null == pool && null != prefab)
			pool = GameObjectPool.MakeComponent(this.gameObject, prefab, MaxCount: 12, PoolSize: 12);
	}

	/// <summary>
	/// Returns every pooled child of the grid to the pool and drops all references to the data and
	/// the selection.
	/// </summary>
	public override void Clear()
	{
		lstData = null;
		targetPB = null;
		materialPB = null;
		lstCard.Clear();

		if (null != pool)
			pool.Remove(grid.gameObject);
	}

	/// <summary>
	/// Updates the cards already shown, matching them by uniqueID, without rebuilding the grid.
	/// Players that are not already displayed are not added, and a null list is ignored.
	/// </summary>
	public void Adjust(List<PlayerBase> lst)
	{
		if (null == lst)
			return;

		lstData = lst;

		Adjust_TargetList();
	}

	#region Apply
	/// <summary>
	/// Rebuilds the whole grid from the new list.
	/// </summary>
	public void Apply_TargetList(List<PlayerBase> lst)
	{
		Clear();

		lstData = lst;

		Refresh();
	}

	public void Apply_SelectedPlayer(PlayerBase targetPB, PlayerBase materialPB)
	{
		this.targetPB = targetPB;
		this.materialPB = materialPB;

		Refresh_SelectedCard();
    }
	#endregion

	#region Refresh
	public void Refresh()
	{
		Refresh_SortRuleBtn();
		Refresh_TargetList();
		Refresh_SelectedCard();
	}

	/// <summary>
	/// Each new item starts unselected and unblinded until Refresh_SelectedCard runs. Scrolling is
	/// enabled only for more than 5 entries, so a list of 5 stays fixed.
	/// </summary>
	private void Refresh_TargetList()
	{
		if (null == lstData || 0 == lstData.Count)
			return;

		for (int i = 0; i < lstData.Count; i++)
		{
			GameObject obj = pool.AddChild(grid.gameObject);

			if (null == obj)
				continue;

			PlayerEnchantCardItem item = obj.GetComponent<PlayerEnchantCardItem>();

			if (null == item)
				continue;

			item.Apply(lstData[i]);
			item.onClickLineupCard = OnClickCard;
			item.onDetail = OnDetail;
			item.SetActive(true);
			item.SetSelected(false, SelectType.Dest);
			item.SetBlindCard(false);

			lstCard.Add(item);
		}

		grid.repositionNow = true;

		if (null != sv)
		{
			sv.ResetPosition();
			sv.enabled = 5 < lstData.Count ? true : false;
		}
	}

	private void Adjust_TargetList()
	{
		foreach (var pb in lstData)
		{
			foreach (var card in lstCard)
			{
				if (pb.uniqueID == card.uniqueID)
				{
					card.Apply(pb);
					break;
				}
			}
		}
	}

	private void Refresh_SelectedCard()
	{
		if (null == lstCard || 0 == lstCard.Count)
			return;

		foreach (var card in lstCard)
		{
			CheckSelectState(card);
			CheckBlindState(card);
		}
	}

	/// <summary>
	/// The target check comes first, so a card matching both uids is marked as the Dest selection.
	/// </summary>
	private void CheckSelectState(PlayerEnchantCardItem item)
	{
		if (null != targetPB && item.uniqueID == targetPB.uniqueID)
			item.SetSelected(true, SelectType.Dest);
		else if (null != materialPB && item.uniqueID == materialPB.uniqueID)
			item.SetSelected(true, SelectType.Src);
		else
			item.SetSelected(false, SelectType.Dest);
	}

	/// <summary>
	/// With nothing chosen, every card is shown. With only a target, only the card whose playerUID
	/// equals the target's playerID stays unblinded. With both chosen, only those two cards stay
	/// unblinded. With a material but no target, no branch matches and the blind state is left as
	/// it was.
	/// </summary>
	private void CheckBlindState(PlayerEnchantCardItem item)
	{
		if (null == targetPB && null == materialPB)
			item.SetBlindCard(false);
		else if (null != targetPB && null == materialPB)
		{
			if (item.playerUID == targetPB.playerID)
				item.SetBlindCard(false);
			else
				item.SetBlindCard(true);
		}
		else if (null != targetPB && null != materialPB)
		{
            // 강화대상, 강화재료 선수 표시
			if(item.uniqueID == targetPB.uniqueID || item.uniqueID == materialPB.uniqueID)
				item.SetBlindCard(false);
			else{
                // 기본적으로 사용하기 어려움 표시 (잠김처리)
				item.SetBlindCard(true);
            }
		}
	}

	/// <summary>
	/// Flips the sort icon horizontally for the reverse order.
	/// </summary>
	private void Refresh_SortRuleBtn()
	{
		if (isGreaterSort)
			sprite_SortRule.flip = UIBasicSprite.Flip.Nothing;
		else
			sprite_SortRule.flip = UIBasicSprite.Flip.Horizontally;
	}
	#endregion

	/// <summary>
	/// Only the direction flag and the icon change here; the listener is expected to re-sort and
	/// reapply the list.
	/// </summary>
	public void OnClick_SortRuleBtn()
	{
		isGreaterSort = !isGreaterSort;

		Refresh_SortRuleBtn();

		if (null != onClickSortRuleBtn)
			onClickSortRuleBtn();
	}

	public void OnClick_SortMenuBtn()
	{
		if (null != onClickSortMenuBtn)
			onClickSortMenuBtn();
	}

	public void OnClickCard(int id)
	{
		if (null != onClickCard)
			onClickCard(id);
	}

	public void OnClickCardUID(int uid)
	{
		if (null != onClickCardUID)
			onClickCardUID(uid);
	}

	public void OnDetail(int id)
	{
		if (null != onDetail)
			onDetail(id);
	}
}
