/*
 * Emoticon panel for a versus match. On Init it builds one pooled GameEmoticonItem per table
 * entry. A click sends the chosen ID through the game interface, and incoming emoticons appear for
 * a short time on the offence or defence texture. The toggle drives isOn, which gates both sending
 * and showing. The match state machine calls OnEnter, so the panel is visible only in the hitting
 * and baserunning states, and its textures are cleared when PitchAndSteal starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEmoticonUI : UIBase, Match.IGameStateUI
{
	#region VARIABLE
	[SerializeField]	GameObject		prefab_Item			= null;
	[SerializeField]	GameObject		group_UnUsed		= null;
	[SerializeField]	GameObject		group_Emoticons		= null;

	[SerializeField]	UIGrid			grid_Object			= null;	// Product 갯수 만큼 담을 그릇
	[SerializeField]	UIToggle		toggle_Button		= null;	// 이모티콘 사용 토글

	[SerializeField]	UITexture		texture_offence		= null;
	[SerializeField]	UITexture		texture_defence		= null;
		
	[SerializeField]	Unit.StringUIs unit_Strings			= null;	// UI Widget 설정
	#endregion VARIABLE
	
	#region PROPERTY
	// 객체의 재활용
	GameObjectPool goPool
	{
		get; set;
	}

	List<GameEmoticonItem> lstItems
	{
		get; set;
	}
	
	bool isOn
	{
		get; set;
	}


	Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	/// <summary>
	/// UI 표시 상태
	/// </summary>
	bool isShowing
	{
		// Checks the texture for my own side: the offence texture when my team attacks, otherwise
		// the defence one. A missing texture counts as not showing.
		get {
			if (gameMgr.attackTeam.isMyTeam) {
				// 공격일 때
				return texture_offence != null ? texture_offence.gameObject.activeSelf : false;
			}
			else {
				// 수비일 때
				return texture_defence != null ? texture_defence.gameObject.activeSelf : false;
			}
		}
	}
	#endregion PROPERTY

	#region FUNC
	/// <summary>
	/// Inits this instance.
	/// </summary>
	public override void Init()
	{
		base.Init();

		if (goPool == null)
		{
			goPool = GameObjectPool.MakeComponent(
				gameObject, prefab_Item, 4, 4);
		}

		if (lstItems == null)
		{
			lstItems = new List<GameEmoticonItem>();
		}
		
		// 이모티콘 창 채우기
		List<EmoticonData> lstData = VersusEmoticonTBL.GetDataList();
		if (lstData != null)
		{
			for (int i = 0; i < lstData.Count; ++i)
			{
				// A cell that fails to load is skipped, so lstItems may hold fewer entries than
				// the table.
				GameEmoticonItem item = AddChild();
				if (item != null)
				{
					item.Apply(lstData[i]);
					item.onClickItem = OnSendEmoticon;
					lstItems.Add(item);
				}
			}
			grid_Object.Reposition();
		}

		if (toggle_Button != null)
		{
			// Emoticons start switched on. OnOpen copies the toggle into isOn and shows the
			// emoticon group instead of the unused one.
			toggle_Button.value = true;
			OnOpen();
		}

		// 텍스쳐 비우기
		if (texture_offence != null) {
			UIUtil.SetActive(texture_offence, false);
		}
		if (texture_defence != null) {
			UIUtil.SetActive(texture_defence, false);
		}


		ApplyString();

		// 게임 인터페이스 연결
		gameMgr.gameInterface.AddDelegate("OnShowEmoticon", OnShowEmoticon);
	}

	/// <summary>
	/// Remove this instance.
	/// </summary>
	public override void Clear()
	{
		if (lstItems != null)
		{
			lstItems.Clear();
			lstItems = null;
		}

		if (goPool != null)
		{
			goPool.Remove(grid_Object.gameObject);
			goPool = null;
		}
		base.Clear();
	}

	public override void SetActive(bool value)
	{
		// Skips the base call when nothing changes, since SetActive(StateType) calls this on every
		// state entry.
		if (isActive == value)
		{
			return;
		}

		base.SetActive(value);
	}
	
	public void Reset()
	{
		if (texture_offence != null) {
			UIUtil.SetActive(texture_offence, false);
		}
		if (texture_defence != null) {
			UIUtil.SetActive(texture_defence, false);
		}
	}

	// 이모티콘 사용, 미사용 UI 표기
	public void OnOpen()
	{
		if (toggle_Button != null) {
			isOn = toggle_Button.value;
		}

		if (group_UnUsed != null)
		{
			UIUtil.SetActive(group_UnUsed, !isOn);
		}
		
		if (group_Emoticons != null)
		{
			UIUtil.SetActive(group_Emoticons, isOn);
		}
	}

	// 이모티콘 보내기 (누를 때)
	public void OnSendEmoticon(int emoticonID)
	{
		// Sending is refused while my side's emoticon is still on screen or while emoticons are
		// off, which allows one send per display period.
		if (isShowing || !isOn) {
			return;
		}

		gameMgr.gameInterface.OnSendEmoticon(emoticonID, gameMgr.attackTeam.isMyTeam);
	}

	// 이모티콘 보여주기 (수신 시)
	public void OnShowEmoticon(int ID, bool bOffence)
	{
		if (!isOn) {
			return;
		}

		EmoticonData data = VersusEmoticonTBL.GetData(ID);
		if (data == null) {
			return;
		}

		Texture2D tex2D = AssetLoader.LoadAsset<Texture2D>("Texture/Emoticon", data.spriteName);
		if (tex2D == null) {
			return;
		}

		// Display time scales with game speed: at a time scale of 1.5, lifeTime is 3.
		float lifeTime = 2f * Time.timeScale;

		if (bOffence) {
			if (texture_offence != null) {
				UIUtil.SetTexture(texture_offence, tex2D, false);
				InactiveTimer.SetTime(texture_offence.gameObject, lifeTime);
				UIUtil.SetActive(texture_offence, true);
			}
		} else {
			if (texture_defence != null) {
				UIUtil.SetTexture(texture_defence, tex2D, false);
				InactiveTimer.SetTime(texture_defence.gameObject, lifeTime);
				UIUtil.SetActive(texture_defence, true);
			}
		}
	}

	public void OnShowEmoticon(object[] args)
	{
		// This overload is registered under the string key. It expects exactly two arguments, a
		// boxed int ID and then a boxed bool side; the unboxing casts throw if the types differ.
		if (args == null || args.Length != 2) {
			Debug.LogErrorFormat("[ GAME EMOTICON ] NOT Parameter !! ");
			return;
		}

		int ID = (int)args[0];									// 이모티콘 id
		bool bOffence = (bool)args[1];							// 공격, 수비
		OnShowEmoticon(ID, bOffence);
	}


	/// <summary>
	/// Apply String.
	/// </summary>
	void ApplyString()
	{
		Unit.StringUIs.SetLabel(unit_Strings, 0,
			910338	// 이모티콘 사용
		);		
	}

	// Grid Object AddChild : Product
	GameEmoticonItem AddChild()
	{
		if (grid_Object.gameObject == null)
		{
			return null;
		}
		
		// Takes an object from the pool as a child of the grid and returns its GameEmoticonItem,
		// which is null if the prefab has none.
		GameObject goItem = goPool.AddChild(grid_Object.gameObject);
		if (goItem == null) {
			return null;
		}

		return goItem.GetComponent<GameEmoticonItem>();
	}
	#endregion FUNC

	#region PROTOCOL
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);

		switch (state) {
		case Match.StateType.PitchAndSteal:
			// SetActive has already hidden the panel for PitchAndSteal; Reset also clears leftover
			// emoticon textures before the next play.
			Reset();
			break;
		}
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	public void SetActive(Match.StateType state)
	{
		bool isActive = false;
		switch (state)
		{
		case Match.StateType.Hit:				// 타격
		case Match.StateType.Hold:				// 홀드
		case Match.StateType.Control:			// 주루
		case Match.StateType.ControlEnd:		// 주루 종료
			isActive = true;
			break;
		}
		SetActive(isActive);
	}
	#endregion PROTOCOL
}
