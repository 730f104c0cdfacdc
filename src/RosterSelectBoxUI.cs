/*
 * Popup listing two roster entries, A and B, that routes a tap either to the caller's
 * onSelectRoster delegate or into a purchase flow. Apply refills the pooled grid with entries
 * numbered 1 and 2. The one-argument form checks the local player's rosters through RosterManager.
 * The form taking UserRosterInfo stores that info and checks that user's rosters instead, closing
 * the popup when a tapped roster is not valid. Tapping an invalid second roster of the local
 * player reads the roster-add cost and asks for confirmation; it then checks both currencies
 * before sending the purchase request for the next roster number.
 */
using UnityEngine;

// 로스터 선택 팝업
public class RosterSelectBoxUI : UIBase
{
	#region Enum
	public enum RosterType
	{
		Roster_A = 1,
		Roster_B = 2,
	}
	#endregion

	#region Field
	public dgOnSelectRoster onSelectRoster;

	[SerializeField]
	UIGrid uiGrid;

	[SerializeField]
	UIBase prefab_ListItem;
	GameObjectPool pool_ListItem;

	/// <summary>
	/// Costs for the next purchase, set from table entry 2 before the confirmation box opens; a
	/// zero cost in the table is stored as -1.
	/// </summary>
	long rosterAddCashCost = 0;
	long rosterAddMoneyCost = 0;

	//-----------------------------------------------
	// 다른 유저 정보 본는 로스터 정보
	public UserRosterInfo rosterInfo { get; private set; }
	#endregion

	#region Method
	public override void Init()
	{
		base.Init();

		if (pool_ListItem == null)
		{
			// Built once from the list item prefab; Init must run before Apply, since
			// ClearListItem and AddItem both use this pool.
			pool_ListItem = GameObjectPool.MakeComponent(gameObject,
														UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 2, 1);
		}
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	//-----------------------------------------------
	private void ClearListItem()
	{
		if (pool_ListItem.Remove(uiGrid.gameObject))
			uiGrid.Reposition();
	}

	//-----------------------------------------------
	public void Apply(int playroaster)
	{
		ClearListItem();
		// Always adds two entries, roster numbers 1 and 2, whatever playroaster holds.
		for (int i = 0; i < 2; i++)
		{
			AddItem(playroaster, i + 1);
		}
		RefreshUI();
	}

	//-----------------------------------------------
	public void Apply(int playroaster, UserRosterInfo _rosterInfo)
	{
		// Stored so that CheckRosterInfoValid can check later taps against this user's rosters.
		rosterInfo = _rosterInfo;
		ClearListItem();
		for (int i = 0; i < 2; i++)
		{
			AddItem(playroaster, i + 1, _rosterInfo);
		}
		RefreshUI();
	}

	//-----------------------------------------------
	private void AddItem(int playroster, int rosterNo)
	{
		GameObject go = pool_ListItem.AddChild(uiGrid.gameObject);
		if (go != null)
		{
			RosterSelectListItem item = go.GetComponent<RosterSelectListItem>();
			if (item != null)
			{
				item.Apply(playroster, rosterNo);
				item.onSelectRoster = OnClick_SelectRoster;

				// Roster 1 gets the suffix 1 and roster 2 the suffix 0.
				item.name = string.Format("RosterSelectListItem_{0}", (rosterNo == 1 ? 1 : 0));
			}
		}
	}

	//-----------------------------------------------
	private void AddItem(int playroster, int rosterNo, UserRosterInfo _rosterInfo)
	{
		GameObject go = pool_ListItem.AddChild(uiGrid.gameObject);
		if (go != null)
		{
			RosterSelectListItem item = go.GetComponent<RosterSelectListItem>();
			if (item != null)
			{
				item.Apply(playroster, rosterNo, _rosterInfo);
				item.onSelectRoster = OnClick_SelectRosterUser;

				item.name = string.Format("RosterSelectListItem_{0}", (rosterNo == 1 ? 1 : 0));
			}
		}
	}

	//-----------------------------------------------
	private void RefreshUI()
	{
		if (uiGrid != null)
			uiGrid.repositionNow = true;
	}
	#endregion

	//-----------------------------------------------
	// 이벤트 처리 함수
	//-----------------------------------------------
	#region Event
	//-----------------------------------------------
	public void OnClick_SelectRoster(int roster)
	{
		// 구매 밑 오픈 절차 추가
		if (CheckRosterValid(roster) == false && 2 <= roster)
		{
			// Only a roster number of 2 or more that is not yet valid starts the purchase flow,
			// and an invalid roster 1 falls through to onSelectRoster. The costs always come from
			// table entry 2.
			ManageRosterAddData tableData = ManageRosterAddTBL.GetData(2);
			if (tableData == null)
				return;
			
			rosterAddCashCost = tableData.rosterAddCash == 0 ? -1 : tableData.rosterAddCash;
			rosterAddMoneyCost = tableData.rosterAddMoney == 0 ? -1 : tableData.rosterAddMoney;

			MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd, NotiType.Notification, 925001, 925237, 0, 0, rosterAddCashCost, rosterAddMoneyCost, -1);

			// The popup closes once the confirmation box is open, and onSelectRoster is not called
			// on this path.
			OnClose();
			return;
		}

		if (onSelectRoster != null)
			onSelectRoster(roster);
	}

	//-----------------------------------------------
	public void OnClose()
	{
		SetActive(false);
	}
	#endregion

	//-----------------------------------------------
	// 이벤트 처리 함수 (유저 정보 볼때 사용되는)
	//-----------------------------------------------
	#region Event
	void OnClick_SelectRosterUser(int roster)
	{
		// While another user's rosters are shown, a roster that user lacks just closes the popup;
		// there is no purchase path here.
		if (CheckRosterInfoValid(roster) == false)
		{
			OnClose();
			return;
		}

		if (onSelectRoster != null)
			onSelectRoster(roster);
	}
	#endregion

	//-----------------------------------------------
	// 로스터 정보가 유효한지 확인
	//-----------------------------------------------
	#region Roster Check
	bool CheckRosterValid(int roster)
	{
		return Singleton<RosterManager>.Inst.IsValidRoster(roster);
	}

	// 상대 로스터를 볼때 사용
	bool CheckRosterInfoValid(int roster)
	{
		// Without stored roster info, every roster counts as invalid.
		if (rosterInfo != null)
			return rosterInfo.IsValidRoster(roster);

		return false;
	}
	#endregion

	//--------------------------------------------------------------------------------
	// 로스터 구매
	#region Event
	//-----------------------------------------------
	void OnMsgRosterPurchase(MsgID id)
	{
		// Repeats the cost lookup of OnClick_SelectRoster but opens a question box, which passes
		// an Ok on to OnMsgRosterAdd.
		if (id != MsgID.Ok)
			return;

		ManageRosterAddData tableData = ManageRosterAddTBL.GetData(2);
		if (tableData == null)
			return;

		rosterAddCashCost = tableData.rosterAddCash == 0 ? -1 : tableData.rosterAddCash;
		rosterAddMoneyCost = tableData.rosterAddMoney == 0 ? -1 : tableData.rosterAddMoney;

		MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd, NotiType.Question, 925001, 925249, 0, 0, rosterAddCashCost, rosterAddMoneyCost, -1);
	}
	//-----------------------------------------------
	void OnMsgRosterAdd(MsgID id)
	{
		if (id != MsgID.Ok)
			return;

		// Both currencies are checked against the stored costs, which may be -1 when the table
		// cost is zero; either failing check stops the purchase.
		if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, rosterAddMoneyCost) == false)
			return;

		if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, rosterAddCashCost) == false)
			return;

		OnClickRosterAdd();
	}

	//-----------------------------------------------
	// 로스터 구매 시도
	void OnClickRosterAdd()
	{
		// An alert is shown instead of the request when Roster.IsAddable returns false.
		if (Roster.IsAddable() == false)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170);
			return;
		}

		// Requests the roster numbered one past the current count, so with one roster owned it
		// asks for roster 2.
		Net.GProtocol.OnSend_R_ROSTER_PURCHASE(Singleton<RosterManager>.Inst.rosterCount + 1);
	}
	#endregion
}
