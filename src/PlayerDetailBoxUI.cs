using UnityEngine;

/// <summary>
/// 선수 상세 창 : 한 선수의 정보 (기본, 능력, 경험치 탭). 내 카드면 카드 목록에서, 아니면 선수ID와 강화로 만든 카드를 보여 준다.
/// 서버 응답(기록, 시세, 능력, 경험치, 경매 시세)이 오면 Refresh 로 다시 그린다.
/// </summary>
public class PlayerDetailBoxUI : UIBase
{
	public enum Type
	{
		Defalut = 0,
		Ability,
		Exp,
		DefaltOnly,		// 보기만 (버튼 없음)
	}

	public enum eRefreshType
	{
		record,
		Price,
		Ability,
		Exp,
		Auction,
	}

	/// <summary>
	/// 창이 보여 주는 것 : 선수, 비교할 선수, 탭, 버튼 (비트), 내 카드인지
	/// </summary>
	public class SetInfo
	{
		public PlayerBase mainPlayer;
		public PlayerBase subPlayer;
		public Type type;
		public int btnType;
		public int option;
		public bool isMine;
		public object refreshData;
	}

	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Enchant;
	[SerializeField] UILabel label_Price;
	[SerializeField] PlayerDetailStateUI uiState;	// 장비, 스킬, 육성, 시세, 레벨, 계약 (보기만이면 버튼 없음)

	public SetInfo setInfo { get; private set; }

	public static PlayerDetailBoxUI main { get { return MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI); } }

	public static PlayerDetailBoxUI Open(PlayerBase player, PlayerBase subPlayer, Type type, int btnType, int option)
	{
		if (player == null)
			return null;

		PlayerDetailBoxUI ui = MainUI.ActiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI, new UIResc("BoxUI/PlayerDetailBoxUI"));
		if (ui != null)
		{
			SetInfo info = new SetInfo();
			info.mainPlayer = player;
			info.subPlayer = subPlayer;
			info.type = type;
			info.btnType = btnType;
			info.option = option;
			info.isMine = Singleton<CardManager>.Inst.FindCard(player.uniqueID) == player;
			ui.Apply(info);
		}
		return ui;
	}

	/// <summary>
	/// 내 카드 (고유번호로)
	/// </summary>
	public static PlayerDetailBoxUI Open(int uniqueID, bool isMine, byte btnType, Type type, int option)
	{
		PlayerBase player = Singleton<CardManager>.Inst.FindCard(uniqueID);
		PlayerDetailBoxUI ui = Open(player, null, type, btnType, option);
		if (ui != null)
			ui.setInfo.isMine = isMine;
		return ui;
	}

	/// <summary>
	/// 가지지 않은 선수 (선수ID와 강화로 만든 카드)
	/// </summary>
	public static PlayerDetailBoxUI Open(int playerID, bool isMine, int enchant, Type type)
	{
		PlayerBase player = PlayerFactory.BuildNewCard(playerID, enchant, 0);
		PlayerDetailBoxUI ui = Open(player, null, type, 0, 0);
		if (ui != null)
			ui.setInfo.isMine = isMine;
		return ui;
	}

	/// <summary>
	/// 열려 있으면 그 응답으로 다시 그린다 (능력, 경험치는 바뀐 카드가 온다).
	/// </summary>
	public static void Refresh(eRefreshType refreshType, object data = null)
	{
		PlayerDetailBoxUI ui = main;
		if (ui == null || !ui.isActive || ui.setInfo == null)
			return;

		PlayerBase player = data as PlayerBase;
		if (player != null && player.uniqueID == ui.setInfo.mainPlayer.uniqueID)
			ui.setInfo.mainPlayer = player;
		ui.setInfo.refreshData = data;

		switch (refreshType)
		{
			case eRefreshType.Ability: ui.setInfo.type = Type.Ability; break;
			case eRefreshType.Exp: ui.setInfo.type = Type.Exp; break;
		}
		ui.Draw();
	}

	/// <summary>
	/// 열려 있는 창을 지금 카드 상태로 맞춘다.
	/// </summary>
	public static void Adjust()
	{
		PlayerDetailBoxUI ui = main;
		if (ui != null && ui.isActive && ui.setInfo != null)
			ui.Draw();
	}

	void Apply(SetInfo info)
	{
		setInfo = info;
		Draw();
	}

	void Draw()
	{
		PlayerBase player = setInfo.mainPlayer;
		UIUtil.SetLabel(label_Name, player.name);
		UIUtil.SetLabel(label_Enchant, "+" + player.playerEnchant);
		UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(player.price));
		uiState.Apply(player, setInfo.isMine, setInfo.type != Type.DefaltOnly);
	}

	public override bool Shuts()
	{
		MainUI.InactiveUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);
		return true;
	}
}
