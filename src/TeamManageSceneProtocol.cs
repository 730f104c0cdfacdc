/*
 * Handles the team management screens' server traffic: it sends requests through thin wrappers and
 * routes each answer to a handler that updates the screens. Initialize binds the class to a
 * TeamManageScene and registers OnRecvMessage with the network manager. Handlers that use scene
 * rely on that call having succeeded. Each handler lets Net.GProtocol or DataGlobalProtocol parse
 * the packet into a Net.Result, then branches on isOK or the server code. Depending on the case it
 * refreshes the scene, adjusts the sub-scene the scene manager is showing, updates the money
 * display or shows a message taken from a numbered string ID. Some handlers send a follow-up
 * request, such as a team deck registration when a lineup change leaves a roster's deck unusable.
 */
using Manage;

using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Team manage scene protocol.
/// </summary>
public class TeamManageSceneProtocol : IProtocol {
    /// <summary>
    /// Set only by Initialize, and left null when the object passed there is not a TeamManageScene.
    /// Many handlers below call scene.Refresh() with no null check, so they depend on Initialize
    /// having returned true.
    /// </summary>
    private TeamManageScene m_Scene = null;

    private TeamManageScene scene {
        get { return m_Scene; }
        set { m_Scene = value; }
    }

    /// <summary>
    /// Reads through scene, so it throws NullReferenceException if it is read before a successful
    /// Initialize.
    /// </summary>
    private TeamManageSceneUI sceneUI {
        get { return this.scene.sceneUI; }
    }

    /// <summary>
    /// The scene manager's currentObject tells the handlers which sub-screen is showing. They cast
    /// it with 'as' to the type they need and get null when a different screen is active.
    /// </summary>
    private TeamManageSceneManager sceneMgr {
        get { return this.scene.sceneMgr; }
    }

    /// <summary>
    /// Each of these accessors reads Singleton&lt;T&gt;.Inst on every access instead of keeping a
    /// reference, so it always returns the current instance.
    /// </summary>
    private ItemManager    itemMgr { get { return Singleton<ItemManager>.Inst; } }
    private CardManager    cardMgr { get { return Singleton<CardManager>.Inst; } }
    private RosterManager  rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    private UserBase       userBase { get { return Singleton<UserBase>.Inst; } }
    private CollectionManager collectionMgr { get { return Singleton<CollectionManager>.Inst; } }
    private EquipManager   equipMgr { get { return Singleton<EquipManager>.Inst; } }

    /// <summary>
    /// Null unless the sub-screen now showing is a TeamManageRosterScene. OnRecv_A_TEAMDECK_REGIST
    /// checks for that null before using it.
    /// </summary>
    private TeamManageRosterScene rosterScene {
        get { return this.sceneMgr.currentObject as TeamManageRosterScene; }
    }

    /// <summary>
    /// Uses 'as', so a null argument or any other scene type leaves scene null. In that case it
    /// logs an error and returns false without registering the receive callback, and no packets are
    /// routed here.
    /// </summary>
    public bool Initialize(IScene obj) {
        this.scene = obj as TeamManageScene;

        if (null == this.scene) {
            UnityEngine.Debug.LogError("[PROTOCOL] TeamManage scene object failed!");
            return false;
        }

        // Registration comes after the null check, so OnRecvMessage is only hooked up once scene
        // holds a usable TeamManageScene.
        this.netMgr.CallBackRecv(this.OnRecvMessage);
        return true;
    }

    /// <summary>
    /// Empty: the callback registered in Initialize is not unregistered here.
    /// </summary>
    public void Destroy() {}

    #region " OnRecvMessage "

    /// <summary>
    /// Maps each answer type to exactly one handler. Handlers parse the packet through the reader,
    /// so every matched case must pass the same reader it received.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader) {
        switch (pType) {

            // (A) Data
            case PROTOCOL_TYPE.A_MANAGE_LOBBY_INFO :                     OnRecv_A_MANAGE_LOBBY_INFO(reader); break;

			// (A) Players
			case PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP : OnRecv_A_TEAMCARD_SWAPLINEUP(reader); break;
			case PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION : OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(reader); break;
			// 스왑 인벤
			case PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN : OnRecv_A_TEAMCARD_SWAPINVEN(reader); break;
			// 선수 계약하기.
			case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER : OnRecv_A_TEAMCARD_RECHARTER(reader); break;
			// 선수 강화
			case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT : OnRecv_A_TEAMCARD_ENCHANT(reader); break;
			// 선수 방출하기
			case PROTOCOL_TYPE.A_TEAMCARD_RELEASE : OnRecv_A_TEAMCARD_RELEASE(reader); break;
			// 선수 잠그기
			case PROTOCOL_TYPE.A_TEAMCARD_LOCK : OnRecv_A_TEAMCARD_LOCK(reader); break;

			// 구단 구입하기
			case PROTOCOL_TYPE.A_ROSTER_PURCHASE : OnRecv_A_ROSTER_PURCHASE(reader); break;

			// 카드 정보 갱신
			case PROTOCOL_TYPE.A_TEAMCARD_UPDATE_STAT : OnRecv_A_TEAMCARD_UPDATE_STAT(reader); break;
			// 선수카드 능력치 다시 굴리기
			case PROTOCOL_TYPE.A_TEAMCARD_RESET_STAT : OnRecv_A_TEAMCARD_RESET_STAT(reader); break;

			// 모드에 출전하는 팀데크 변경
			case PROTOCOL_TYPE.A_TEAMDECK_REGIST : OnRecv_A_TEAMDECK_REGIST(reader); break;

			// 선수 스킬 다시 뽑기.
			case PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT : OnRecv_A_TEAMCARD_SKILL_REGRANT(reader); break;
			// 자동 라인업 최적화
			case PROTOCOL_TYPE.A_LINEUP_OPTIMIZE: OnRecv_A_LINEUP_OPTIMIZE(reader); break;
            // 선수 경험치 아이템 사용
            case PROTOCOL_TYPE.A_TEAMCARD_USE_EXPITEM: OnRecv_A_TEAMCARD_USE_EXPITEM(reader); break;
			//선수 강화 카드 시세
			case PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE: OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(reader); break;

			// 트레이드 시작
			case PROTOCOL_TYPE.A_TEAMCARD_TRADE : OnRecv_A_TEAMCARD_TRADE(reader); break;
			// 트레이드 확정
			case PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT : OnRecv_A_TEAMCARD_TRADE_SELECT(reader); break;
			// 리트레이드 제안
			case PROTOCOL_TYPE.A_TEAMCARD_OFFER_CHECK : OnRecv_A_TEAMCARD_OFFER_CHECK(reader); break;
			// 트레이드 다시하기
			case PROTOCOL_TYPE.A_TEAMCARD_TRADE_REOFFER : OnRecv_A_TEAMCARD_TRADE_REOFFER(reader); break;

			// 유저 훈련정보
			case PROTOCOL_TYPE.A_TRAINING_INFO : OnRecv_A_TRAINING_INFO(reader); break;
			// 훈련 슬롯 추가
			case PROTOCOL_TYPE.A_TRAINING_SLOT_ADD : OnRecv_A_TRAINING_SLOT_ADD(reader); break;
			// 훈련 시작
			case PROTOCOL_TYPE.A_TRAINING_START : OnRecv_A_TRAINING_START(reader); break;
			// 훈련 취소
			case PROTOCOL_TYPE.A_TRAINING_CANCEL : OnRecv_A_TRAINING_CANCEL(reader); break;
			// 훈련 완료
			case PROTOCOL_TYPE.A_TRAINING_END : OnRecv_A_TRAINING_END(reader); break;
            // 훈련 시간 아이템 사용
			case PROTOCOL_TYPE.A_TRAINING_USE_ITEM : OnRecv_A_TRAINING_USE_ITEM(reader); break;

			// 아이템 버리기
			case PROTOCOL_TYPE.A_ITEM_DELETE : OnRecv_A_ITEM_DELETE(reader); break;

							// 선수 장비 장착
				case PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM : OnRecv_A_TEAMCARD_EQUIP_ITEM(reader); break;

				// 선수 장비 해제
				case PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM : OnRecv_A_TEAMCARD_UNEQUIP_ITEM(reader); break;

				// 장비 합성
				case PROTOCOL_TYPE.A_EQUIP_ITEM_MIX : OnRecv_A_EQUIP_ITEM_MIX(reader); break;
				
				// 인벤 확장
				case PROTOCOL_TYPE.A_PLAYER_INVENTORY_EXTEND : OnRecv_A_PLAYER_INVENTORY_EXTEND(reader); break;

				// 전용 유니폼 장착
				case PROTOCOL_TYPE.A_EQUIP_UNIFORM : OnRecv_A_EQUIP_UNIFORM(reader); break;

				// 전용 유니폼 해제
				case PROTOCOL_TYPE.A_UNEQUIP_UNIFORM : OnRecv_A_UNEQUIP_UNIFORM(reader); break;

				// 장비 레벨업 (경험치up)
				case PROTOCOL_TYPE.A_EQUIP_EXPUP : OnRecv_A_EQUIP_EXPUP(reader); break;

				// 장비 초월
				case PROTOCOL_TYPE.A_EQUIP_ENCHANT : OnRecv_A_EQUIP_ENCHANT(reader); break;

				// 초월로 잃어버린 경험치 복구
				case PROTOCOL_TYPE.A_EQUIP_EXP_RESTORE : OnRend_A_EQUIP_EXP_RESTORE(reader); break;

				// 장비 버리기
				case PROTOCOL_TYPE.A_EQUIP_DELETE : OnRecv_A_EQUIP_DELETE(reader); break;

				// 장비 이벤트 정보
				case PROTOCOL_TYPE.A_EQUIPEVENT_INFO : OnRecv_A_EQUIPEVENT_INFO(reader); break;

            // Any type this scene does not handle, shared messages included, goes to
            // GlobalProtocol. Those still get processed while this protocol is the active
            // receiver.
            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    #endregion

	#region " department data "

    /// <summary>
    /// Forwards directly to Net.GProtocol and does nothing locally. The answer, if any, is not
    /// handled in this class's switch.
    /// </summary>
    public void OnSend_N_MANAGEMENT_ENTER() {
        Net.GProtocol.OnSend_N_MANAGEMENT_ENTER();
    }

    /// <summary>
    /// The answer arrives as A_MANAGE_LOBBY_INFO and is handled by OnRecv_A_MANAGE_LOBBY_INFO.
    /// </summary>
    public void OnSend_R_MANAGE_LOBBY_INFO() {
        Net.GProtocol.OnSend_R_MANAGE_LOBBY_INFO();
    }
    /// <summary>
    /// Tests isClientOK instead of isOK, unlike the other handlers here. On success it refreshes
    /// the scene only if scene is set. On failure it shows an alert that embeds the result's text.
    /// </summary>
    private void OnRecv_A_MANAGE_LOBBY_INFO(PacketRead reader) {
        Net.Result r = Net.GProtocol.OnRecv_A_MANAGE_LOBBY_INFO(reader);

        if (r.isClientOK) {
            if (null != this.scene) {
                this.scene.Refresh();
            }
        } else {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(925001), string.Format(Manage.Utility.GetStringFormat(925260, r.ToString()))
                , null, null, -1, -1, -1);
        }
    }



    #endregion

    #region " players "
	// 선수교환
	public void OnSend_R_TEAMCARD_SWAPLINEUP(TeamManage.SetInfo setInfo) {
		// Copies the unique IDs and player IDs of both cards so the pitcher rule below can change
		// the copies without touching setInfo.
		var destPlayerUID = setInfo.destPlayer.uniqueID;
		var destPlayerID = setInfo.destPlayer.playerID;
		var srcplayerUID = setInfo.srcPlayer.uniqueID;
		var srcPlayerID = setInfo.srcPlayer.playerID;

		// In a non-pitcher swap, a pitcher on either side is sent with unique ID 0 but keeps its
		// player ID. Example: a batter swap whose source card is a pitcher sends srcplayerUID = 0
		// and the real srcPlayerID.
		if (!setInfo.isPitcherType) {
			if (setInfo.destPlayer.isPitcher) {
				destPlayerUID = 0;
			}

			if (setInfo.srcPlayer.isPitcher) {
				srcplayerUID = 0;
			}
		}

		// Pitcher swaps always send type 1; other swaps send btDH. Example: isPitcherType true
		// with btDH 2 still sends 1, while isPitcherType false with btDH 2 sends 2.
		byte type = setInfo.isPitcherType ? (byte)1 : setInfo.btDH;

		Net.GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP(setInfo.rosterNo, destPlayerUID, destPlayerID, srcplayerUID, srcPlayerID, type);
	}

	/// <summary>
	/// 라인업 교환
	/// </summary>
	/// <param name="reader">Reader.</param>
	private void OnRecv_A_TEAMCARD_SWAPLINEUP(PacketRead reader) {
		// Refreshes the whole scene on success so the lineup view is rebuilt from the updated
		// data. On failure it shows an alert with the result text.
		var r = Net.GProtocol.OnRecv_A_TEAMCARD_SWAPLINEUP(reader);

		if (r.isOK) {
			this.scene.Refresh();
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(925001), string.Format(Manage.Utility.GetString(925221), r.ToString())
				, null, null, -1, -1, -1);
		}
	}

	/// <summary>
	/// Same inputs as the lineup swap, but the pitcher rule differs. Here a pitcher in a
	/// non-pitcher swap has both its unique ID and its player ID set to 0, and btDH is sent
	/// unchanged even for pitcher swaps.
	/// </summary>
	public void OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(TeamManage.SetInfo setInfo) {
		var destPlayerUID = setInfo.destPlayer.uniqueID;
		var destPlayerID = setInfo.destPlayer.playerID;
		var srcplayerUID = setInfo.srcPlayer.uniqueID;
		var srcPlayerID = setInfo.srcPlayer.playerID;

		if (!setInfo.isPitcherType) {
			if (setInfo.destPlayer.isPitcher) {
				destPlayerUID = 0;
				destPlayerID = 0;
			}

			if (setInfo.srcPlayer.isPitcher) {
				srcplayerUID = 0;
				srcPlayerID = 0;
			}
		}

		Net.GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP_POSITION(setInfo.rosterNo, destPlayerUID, destPlayerID, srcplayerUID, srcPlayerID, setInfo.btDH);
	}

	/// <summary>
	/// 라인업 포지션 교환
	/// </summary>
	/// <param name="reader">Reader.</param>
	private void OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(PacketRead reader) {
		// Same result handling as the lineup swap; only the error string ID differs.
		var r = Net.GProtocol.OnRecv_A_TEAMCARD_SWAPLINEUP_POSITION(reader);

		if (r.isOK) {
			this.scene.Refresh();
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(925001), string.Format(Manage.Utility.GetString(925220), r.ToString())
				, null, null, -1, -1, -1);
		}
	}

	// 인벤 확장
	public void OnSend_R_PLAYER_INVENTORY_EXTEND(byte invenNum) {
		// invenNum is passed through unchanged. The server's answer supplies the count that is
		// actually applied.
		Net.GProtocol.OnSend_R_PLAYER_INVENTORY_EXTEND(invenNum);
	}

	/// <summary>
	/// 인벤 확장
	/// </summary>
	public void OnRecv_A_PLAYER_INVENTORY_EXTEND(PacketRead reader) {
		// On success the card manager's inventory count is reset to the invenNum the server
		// returned, not to the number requested. The scene, the money bar and a confirmation
		// message are then updated in that order.
		byte invenNum = 0;
		var r = Net.GProtocol.OnRecv_A_PLAYER_INVENTORY_EXTEND(reader, out invenNum);

		if (r.isOK) {
			this.cardMgr.ResetInvenCount(invenNum);
            
            scene.Refresh();

            MainTopUI.RefreshMyMoney();

            MessageUI.Active(925826, -1, true, false, null, true);
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(925001), string.Format(Manage.Utility.GetString(925261), r.ToString())
				, null, null, -1, -1, -1);
		}
	}

	// 인벤 교환
	public void OnSend_R_TEAMCARD_SWAPINVEN(TeamManage.SetInfo setInfo) {
		// Sends both cards' unique and player IDs as they are; unlike the lineup swaps, no pitcher
		// adjustment is made.
		var destPlayerUID = setInfo.destPlayer.uniqueID;
		var destPlayerID = setInfo.destPlayer.playerID;
		var srcplayerUID = setInfo.srcPlayer.uniqueID;
		var srcPlayerID = setInfo.srcPlayer.playerID;

		Net.GProtocol.OnSend_R_TEAMCARD_SWAPINVEN(setInfo.rosterNo, destPlayerUID, destPlayerID, srcplayerUID, srcPlayerID);
	}

	/// <summary>
	/// 인벤토리 교환
	/// </summary>
	/// <param name="reader">Reader.</param>
	private void OnRecv_A_TEAMCARD_SWAPINVEN(PacketRead reader) {
		// The server returns which roster was changed; the team deck check below uses it.
		int rosterNo;
		var r = Net.GProtocol.OnRecv_A_TEAMCARD_SWAPINVEN(reader, out rosterNo);

		if (r.isOK) {
			// After the swap the roster's registered team deck may no longer fit its players. If
			// the deck IDs are valid but TeamDeck.Utility.IsEnableAtRoster reports them unusable
			// for this roster, a registration with TeamDeck.IDs(0, 0, 0, 0) is sent for that
			// roster.
			var teamDeckIDs = Manage.Utility.GetRosterTeamDeckID(rosterNo);

			if (teamDeckIDs.isValid && !TeamDeck.Utility.IsEnableAtRoster(teamDeckIDs, rosterNo)) {
				// The registration is only sent here. Its answer comes back later through
				// OnRecv_A_TEAMDECK_REGIST, which refreshes the scene again.
				this.OnSend_R_TEAMDECK_REGIST(new TeamDeck.IDs(0, 0, 0, 0), (byte)rosterNo);
			}

			this.scene.Refresh();
		} else {
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(925001), string.Format(Manage.Utility.GetString(925219), r.ToString())
				, null, null, -1, -1, -1);
		}
	}

	// 선수 계약하기
	public void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs) {
		// The list of card unique IDs is forwarded as is; nothing here checks for empty lists or
		// duplicates.
		Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
	}

	/// <summary>
	/// Parsed by the DataGlobalProtocol singleton rather than Net.GProtocol. On success only the
	/// current TeamManageSubScene is adjusted, if one is showing, and the whole scene is not
	/// refreshed.
	/// </summary>
	private void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader) {
		Net.RecharterResultInfo resultInfo = null;
		Net.Result r = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);
		if (r.isOK) {
            var subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if (subScene != null) {
                subScene.Adjust();
            }

            MainTopUI.RefreshMyMoney();

			MessageUI.Active(912054, 1.5f, true, false);	//選手契約完了メッセージ
		} else {
			// On failure the result object is formatted straight into the string as its argument.
			MessageUI.Active(string.Format(Manage.Utility.GetString(925253), r), 1.5f, true, false);
		}
	}

	// 선수 방출하기
	public void OnSend_R_TEAMCARD_RELEASE(List<int> uIDs) {
		// Sent through DataGlobalProtocol; the answer arrives as A_TEAMCARD_RELEASE.
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_TEAMCARD_RELEASE(uIDs);
	}
	/// <summary>
	/// Branches on the raw server code instead of isOK. Only code 0 refreshes the scene; codes 1 to
	/// 4 each show their own message and any other code shows one shared message.
	/// </summary>
	private void OnRecv_A_TEAMCARD_RELEASE(PacketRead reader) {
		List<PlayerBase> players = null;
		Net.Result r = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RELEASE(reader, ref players);
		switch (r.server) {
			case 0 :
				scene.Refresh();
				break;
			case 1:
				MessageUI.Active(925013, -1, true, false);
				break;
			case 2:
				MessageUI.Active(925014, -1, true, false);
				break;
			case 3:
				MessageUI.Active(925015, -1, true, false);
				break;
			case 4:
				MessageUI.Active(925016, -1, true, false);
				break;
			default :
				MessageUI.Active(925829, -1, true, false);
				break;
		}
	}

	/// <summary>
	/// The parser returns a plain bool. Only when it is true does the current TeamManageSubScene,
	/// if any, get Adjust(); a false result does nothing here.
	/// </summary>
	private void OnRecv_A_TEAMCARD_UPDATE_STAT(PacketRead reader) {
		var ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_UPDATE_STAT(reader);

		if (ret) {
			var subScene = this.sceneMgr.currentObject as TeamManageSubScene;
			if (subScene != null) {
				subScene.Adjust();
			}
		}
        
	}

	/// <summary>
	/// Same flow as OnRecv_A_TEAMCARD_UPDATE_STAT, for a stat reset answer.
	/// </summary>
	private void OnRecv_A_TEAMCARD_RESET_STAT(PacketRead reader) {
		var ret = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RESET_STAT(reader);

		if (ret) {
			var subScene = this.sceneMgr.currentObject as TeamManageSubScene;
			if (subScene != null) {
				subScene.Adjust();
			}
		}
	}

	/// <summary>
	/// A non-positive uID skips the card lookup. The cost row is looked up by the card's cardKind,
	/// and the request is sent only if both the point cost and the cash cost pass IsValidByMoney.
	/// </summary>
	public void OnSend_R_TEAMCARD_SKILL_REGRANT(int uID) {
		var playerBase = uID > 0 ? this.cardMgr.FindCard(uID) : null;

		if (playerBase != null) {
			SkillChangeCostData skillChangeCostData = SkillChangeCostTBL.GetData(playerBase.cardKind);
			if (skillChangeCostData != null) {
				// A failed point check returns right away, so the cash check and the message at
				// the end of the method are skipped.
				if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, skillChangeCostData.skillChangeMoney, null)) {
					return;
				}

				if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, skillChangeCostData.skillChangeCash, null)) {
					return;
				}

				Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);
			}
		}

		// Reached after a send, and also when the card or its cost data is not found. It is not
		// reached when either money check returns early.
		MessageUI.Active(933118, -1, true, false);
	}

	/// <summary>
	/// On success it adjusts the current TeamManageSubScene, if one is showing. On failure it shows
	/// a short message formatted with the result.
	/// </summary>
	private void OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader) {
		Net.PlayerSkillResultInfo pResult = null;
		var r = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_SKILL_REGRANT(reader, ref pResult);

		if (r.isOK) {
            var subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if (subScene != null) {
                subScene.Adjust();
            }
		} else {
			MessageUI.Active(string.Format(Manage.Utility.GetString(925252), r), 1.5f, true, false);
		}
	}
	/// <summary>
	/// Overloads for one card or a list of cards; both forward isLock unchanged.
	/// </summary>
	public void OnSend_R_TEAMCARD_LOCK(int uID, bool isLock) {
		Net.GProtocol.OnSend_R_TEAMCARD_LOCK(uID, isLock);
	}
	public void OnSend_R_TEAMCARD_LOCK(List<int> uIDs, bool isLock) {
		Net.GProtocol.OnSend_R_TEAMCARD_LOCK(uIDs, isLock);
	}

	/// <summary>
	/// players starts as an empty list, which the parser receives by ref. On success the message ID
	/// is chosen by the isLock value the server echoes back, not by what was sent. A failure shows
	/// nothing here.
	/// </summary>
	private void OnRecv_A_TEAMCARD_LOCK(PacketRead reader) {
		bool isLock = false;
		List<PlayerBase> players = new List<PlayerBase>();
		var r = Net.GProtocol.OnRecv_A_TEAMCARD_LOCK(reader, ref isLock, ref players);

		if (r.isOK) {
			MessageUI.Active(isLock ? 929230 : 929231, 1.5f, true, false);

            var subScene = this.sceneMgr.currentObject as TeamManageSubScene;
            if (subScene != null) {
                subScene.Adjust();
            }
		}
	}

	// 모드에 출전하는 팀데크 변경
	public void OnSend_R_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte rosterNo) {
		Net.GProtocol.OnSend_R_TEAMDECK_REGIST(teamDeckIDs, rosterNo);
	}

	/// <summary>
	/// On success it resets the user's previous-exchange state, reruns the roster screen's team
	/// deck click handler if that screen is showing, and tells the user whether the roster's deck
	/// is now valid. Failure is only logged. Refresh runs in both cases, so it needs scene to be
	/// set.
	/// </summary>
	private void OnRecv_A_TEAMDECK_REGIST(PacketRead reader) {
		Roster roster = null;
		TeamDeck.IDs teamDeckIDs = new TeamDeck.IDs();
		Net.Result r = Net.GProtocol.OnRecv_A_TEAMDECK_REGIST(reader, ref roster, ref teamDeckIDs);

		if (r.isOK) {
			this.userBase.InitPrevExchange();

			if (this.rosterScene != null) {
				this.rosterScene.OnClickTeamDeck();
			}

			if (roster != null) {
				// The inner string is chosen by roster.isTeamDeckValid and inserted into the outer
				// format string, so one of two messages is shown.
				string text = string.Format(Manage.Utility.GetString(925213), roster.isTeamDeckValid ? Manage.Utility.GetString(925214) : Manage.Utility.GetString(925215));
				MessageBoxUI.Open(MsgType.Ok, text, null, NotiType.Notification);
			}
		} else {
			Debug.LogError(string.Format("#Network : OnRecv_A_TEAMDECK_REGIST Error {0}", r));
		}

		this.scene.Refresh();
	}

	/// <summary>
	/// The N_ form of the registration. OnRecv_A_TEAMCARD_ENCHANT uses it, and OnRecvMessage has no
	/// matching A_ case for it.
	/// </summary>
	public void OnSend_N_TEAMDECK_REGIST(TeamDeck.IDs teamDeckIDs, byte btRosterNum) {
		Net.GProtocol.OnSend_N_TEAMDECK_REGIST(teamDeckIDs, btRosterNum);
	}

	// 자동 라인업 최적화
	public void OnSend_R_LINEUP_OPTIMIZE(int rosterNo, TeamManage.Roster.LineupType type, List<OptimizerData> lineup) {
		// Converts the LineupType enum to its byte value and delegates to the byte overload.
		this.OnSend_R_LINEUP_OPTIMIZE(rosterNo, (byte)type, lineup);
	}

	public void OnSend_R_LINEUP_OPTIMIZE(int rosterNo, byte selLineup, List<OptimizerData> lineup) {
		// rosterNo is narrowed to byte, so values above 255 keep only their low 8 bits (256
		// becomes 0). The returned result is only used to log the send.
		var r = Net.GProtocol.OnSend_R_LINEUP_OPTIMIZE((byte)rosterNo, selLineup, lineup);

		if (r.isOK) {
			Debug.Log("[ TeamManage ] SEND Packet >> R_LINEUP_OPTIMIZE !!");
		}
	}

	/// <summary>
	/// Refreshes first, then checks whether the optimized lineup still allows the roster's
	/// registered team deck. If the deck is valid but no longer enabled, it sends a registration
	/// with TeamDeck.IDs(0, 0, 0, 0) for that roster.
	/// </summary>
	private void OnRecv_A_LINEUP_OPTIMIZE(PacketRead reader) {
		Roster roster = null;
		Net.Result r = Net.GProtocol.OnRecv_A_LINEUP_OPTIMIZE(reader, ref roster);

		if (r.isOK) {
			this.scene.Refresh();

			if (roster != null && roster.isTeamDeckValid && !TeamDeck.Utility.IsEnableAtRoster(roster.teamDeckIDs, roster.rosterNo)) {
				this.OnSend_R_TEAMDECK_REGIST(new TeamDeck.IDs(0, 0, 0, 0), (byte)roster.rosterNo);
			}
		} else {
			// The error text includes the current AppScene scene type as an integer, followed by
			// the result text.
			string text = string.Format(Manage.Utility.GetString(925229), (int)AppScene.sceneType, r.ToString());
			MessageBoxUI.Open(MsgType.Ok, text, null, NotiType.Notification);
		}
	}
    #endregion

	#region " department info "

	public void OnSend_R_ROSTER_PURCHASE(int purchaseRosterNo) {
        // The roster number is passed through; the answer is handled in OnRecv_A_ROSTER_PURCHASE.
        Net.GProtocol.OnSend_R_ROSTER_PURCHASE(purchaseRosterNo);
	}

	/// <summary>
	/// 구단 구입하기
	/// </summary>
	private void OnRecv_A_ROSTER_PURCHASE(PacketRead reader) {
        // rosterCount is filled by the parser but not used here. On success the money bar, a
        // message and a scene refresh follow, and the refresh is guarded by a null check on scene.
        // Failure is only logged.
        byte rosterCount = 0;
        Net.Result r = Net.GProtocol.OnRecv_A_ROSTER_PURCHASE(reader, ref rosterCount);
        if (r.isOK) {
            MainTopUI.RefreshMyMoney();

            MessageUI.Active(Manage.Utility.GetString(925250), 1.5f, true, false);

            if (null != this.scene) {
                this.scene.Refresh();
            }
        } else {
            Debug.LogErrorFormat("#Network : OnRecv_A_ROSTER_PURCHASE Error {0}", r.ToString());
        }
	}

    #endregion



	#region " Team CARD "

	public void OnSend_R_TEAMCARD_ENCHANT(int nDestUniqueId, int nSrcUniqueId, byte btProtect, int protectCost) {
		// btProtect and protectCost are forwarded unchanged; no cost is checked on this side.
		Net.GProtocol.OnSend_R_TEAMCARD_ENCHANT(nDestUniqueId, nSrcUniqueId, btProtect, protectCost);
	}

    private void OnRecv_A_TEAMCARD_ENCHANT(PacketRead reader) {
        // The parser fills a three-element player array and flags for success, end and sacrifice
        // count. Only the array and isSuccess are used below.
        PlayerBase[] playerArray;

		bool isSuccess;
		bool isEnd;
        int sacrificeCount;
        var r = Net.GProtocol.OnRecv_A_TEAMCARD_ENCHANT(reader, out playerArray, out isSuccess, out isEnd, out sacrificeCount);
		// Server code 0 means the enchant request was processed. isSuccess then tells the effect
		// whether the enchant itself succeeded.
		switch (r.server) {
            case 0:
                // Elements 0 and 1 must be non-null. A null returns at once, which also skips the
                // scene.Refresh() at the end of the method.
                if(playerArray[0] == null) {
                    Debug.LogError("PlayerBase Uniqueid is Error : 0");
                    return;
                }
                if (playerArray[1] == null) {
                    Debug.LogError("PlayerBase Uniqueid is Error : 1");
                    return;
                }

				// playerArray[2] is the card the roster loop below looks for in each lineup.
				EffectPlayerEnchant.Open(playerArray[0], playerArray[1], playerArray[2], isSuccess);
				//list Check
				bool resultUpdate = false;
				// Roster numbers are 1-based, so i runs from 0 and rosterIndex = i + 1. With
				// rosterCount 3, rosters 1, 2 and 3 are checked.
				for (int i = 0; i < rosterMgr.rosterCount; i++) {
					int rosterIndex = i + 1;
					var teamDeckIndex = Manage.Utility.GetRosterTeamDeckID(rosterIndex);
					// Only rosters with a valid registered team deck are checked. For each one,
					// the card is looked up in the pitcher lineup if it is a pitcher, and in the
					// batter lineup otherwise.
					if (teamDeckIndex.isValid) {
						Roster roster = rosterMgr.FindRoster(rosterIndex);
						if (roster != null) {
							PlayerBase mainPlayer;
							//Pitcher
							if (playerArray[2].isPitcher)
								mainPlayer = roster.GetLineupPitcher(playerArray[2].uniqueID);
							//野手
							else
								mainPlayer = roster.GetLineupBatter(playerArray[2].uniqueID);
							//アップデート
							if (mainPlayer != null) {
								// If the deck's enchant requirement no longer holds for this
								// lineup player, an N_ registration is sent. It keeps the year,
								// team and kind IDs and passes 0 as the fourth ID, and
								// resultUpdate is set.
								if (!TeamDeck.Utility.IsEnableAtPlayer(teamDeckIndex.enchantID, mainPlayer)) {
									this.OnSend_N_TEAMDECK_REGIST(new TeamDeck.IDs(teamDeckIndex.yearID, teamDeckIndex.teamID, teamDeckIndex.kindID, 0), (byte)rosterIndex);
									resultUpdate = true;
								}
							}
						}
					}
				}
				// The flag makes one notification appear even when several rosters were
				// re-registered in the loop.
				if (resultUpdate) {
					MessageBoxUI.Open(MsgType.Ok, 925427, null, NotiType.Notification);
				}

                MainTopUI.RefreshMyMoney();
                break;
            // Codes 6 and 7 each show their own message; every other non-zero code is only logged.
            case 6:
                MessageUI.Active(925531, -1, true, false);
                break;
            case 7:
                MessageUI.Active(925536, -1, true, false);
                break;
            default :
                Debug.LogErrorFormat("#Network : OnRecv_A_TEAMCARD_ENCHANT Error {0}", r.ToString());
                break;
        }

        // Runs after every switch branch, success or failure, except the two early returns above.
        scene.Refresh();
    }
	#endregion

    #region " Training "
    

    public void OnSend_R_TRAINING_INFO() {
        // The answer is handled by OnRecv_A_TRAINING_INFO, which refreshes the scene.
        Net.GProtocol.OnSend_R_TRAINING_INFO();
    }

    private void OnRecv_A_TRAINING_INFO(PacketRead reader) {
        // The result is not checked; the scene is refreshed whether or not parsing reported
        // success.
        Net.Result r = Net.GProtocol.OnRecv_A_TRAINING_INFO(reader);

        scene.Refresh();
    }


    public void OnSend_R_TRAINING_SLOT_ADD(int addSlotIndex) {
        Net.GProtocol.OnSend_R_TRAINING_SLOT_ADD(addSlotIndex);
    }

    /// <summary>
    /// moneyKind starts at -1 and is filled by the parser but not read here. The previous-exchange
    /// state is reset before parsing.
    /// </summary>
    private void OnRecv_A_TRAINING_SLOT_ADD(PacketRead reader) {
        int moneyKind = -1;
        this.userBase.InitPrevExchange();
        Net.Result r = Net.GProtocol.OnRecv_A_TRAINING_SLOT_ADD(reader, out moneyKind);
        
        // Switches on r.code rather than r.server, unlike most handlers. Only code 3 shows a
        // message, and the money bar and scene are refreshed for every code.
        switch (r.code) {
            // OK!
            case 0: break;

            // NotEnough Money
            case 3: MessageUI.Active(925645, -1, true, false); break;

            default: break;
        }

		MainTopUI.RefreshMyMoney();
        scene.Refresh();
    }


    public void OnSend_R_TRAINING_START(byte slotIndex, int cardUID, int trainerUniqueID, int trainerUseCnt) {
        // Sends the slot, the card, the trainer's unique ID and how many times it is used, all
        // unchanged.
        Net.GProtocol.OnSend_R_TRAINING_START(slotIndex, cardUID, trainerUniqueID, trainerUseCnt);
    }

    /// <summary>
    /// On server code 0 it resets the previous-exchange state and refreshes the money bar and the
    /// scene. Codes 1 to 3 show their own messages. Any other code shows one message, with r.server
    /// passed as the second argument.
    /// </summary>
    private void OnRecv_A_TRAINING_START(PacketRead reader) {
        TraningData traniningData = null;
        Net.Result r = Net.GProtocol.OnRecv_A_TRAINING_START(reader, out traniningData);

        switch (r.server) {
            case 0:
                this.userBase.InitPrevExchange();
                MainTopUI.RefreshMyMoney();
                scene.Refresh();
                break;
            case 1:
                MessageUI.Active(925648, -1, true, false);
                break;
            case 2:
                MessageUI.Active(925649, -1, true, false);
                break;
            case 3:
                MessageUI.Active(925650, -1, true, false);
                break;
            default:
                MessageUI.Active(925012, r.server, true, false);
                break;
        }

    }


    public void OnSend_R_TRAINING_END(byte slotIndex) {
        // The slot index says which training slot to finish; the answer goes to
        // OnRecv_A_TRAINING_END.
        Net.GProtocol.OnSend_R_TRAINING_END(slotIndex);
    }

    /// <summary>
    /// Nothing happens on failure. On isOK, isSuccess chooses between the celebration sound with
    /// the completion popup for playerArray and a message formatted with usedTrainerCnt. The scene
    /// is refreshed only on isOK.
    /// </summary>
    private void OnRecv_A_TRAINING_END(PacketRead reader) {
        bool isSuccess = false;

        int usedTrainerCnt = 0;
        PlayerBase[] playerArray = null;
        TraningData incompleteTrainingData = null;

        this.userBase.InitPrevExchange();
        Net.Result r = Net.GProtocol.OnRecv_A_TRAINING_END(reader, out playerArray, ref isSuccess, ref usedTrainerCnt, out incompleteTrainingData);

        if (r.isOK) {
            if (isSuccess) {
                AppSound.PlayUISound(UIEffectSound.Celebrate);
                TrainingCompletePopupUI.Open(playerArray);
            } else {
                MessageUI.Active(string.Format(Manage.Utility.GetString(925624), usedTrainerCnt), -1, true, false);
            }
            scene.Refresh();
        }
    }


    public void OnSend_R_TRAINING_USE_ITEM(byte slotIndex, List<ItemData> lstItem) {
        // Forwards the slot and the list of items to spend; the list is not checked here.
        Net.GProtocol.OnSend_R_TRAINING_USE_ITEM(slotIndex, lstItem);
    }

    /// <summary>
    /// The parsed change info and the result are not checked; the previous-exchange state is reset
    /// and the scene refreshed in every case.
    /// </summary>
    private void OnRecv_A_TRAINING_USE_ITEM(PacketRead reader) {
        TraningHourCurtailment trainingChangeInfo = null;

        this.userBase.InitPrevExchange();
        Net.Result r = Net.GProtocol.OnRecv_A_TRAINING_USE_ITEM(reader, out trainingChangeInfo);
        scene.Refresh();
    }


    public void OnSend_R_TRAINING_CANCEL(byte slotIndex) {
        // The answer is handled by OnRecv_A_TRAINING_CANCEL.
        Net.GProtocol.OnSend_R_TRAINING_CANCEL(slotIndex);
    }

    private void OnRecv_A_TRAINING_CANCEL(PacketRead reader) {
        // Refreshes regardless of the result, so a failed cancel also redraws the scene.
        Net.Result r = Net.GProtocol.OnRecv_A_TRAINING_CANCEL(reader);

        scene.Refresh();
    }

	#endregion

	#region " Item "
    
    public void OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount) {
        // nDeleteCount is passed unchanged; nothing here checks it against the item's stack.
        Net.GProtocol.OnSend_R_ITEM_DELETE(nItemUniqueID, nDeleteCount);
    }

    /// <summary>
    /// On success it resets the previous-exchange state. On failure it shows an alert with the
    /// result text, and the scene is refreshed in both cases.
    /// </summary>
    private void OnRecv_A_ITEM_DELETE(PacketRead reader) {
        Net.ItemUseInfo itemUse = null;
        Net.Result r = Net.GProtocol.OnRecv_A_ITEM_DELETE(reader, ref itemUse);
        if (r.isOK) {
            this.userBase.InitPrevExchange();
        } else {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(981022), Manage.Utility.GetStringFormat(981029, r.ToString())
                , null, null, -1, -1, -1);
        }
        scene.Refresh();
    }

        #endregion

        #region " Equip_Item unequip "
        /// <summary>
        /// Unequips the given array of equipment IDs from one player card in a single request.
        /// </summary>
        public void OnSend_R_TEAMCARD_UNEQUIP_ITEM(int pBaseUID, int[] equipItemIDs) {
            Net.GProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM(pBaseUID, equipItemIDs);
        }

        /// <summary>
        /// On success only the money bar is refreshed. Server codes 1 and 2 open notifications by
        /// string ID, and other failures open an alert with the result text. The scene is refreshed
        /// in every case.
        /// </summary>
        private void OnRecv_A_TEAMCARD_UNEQUIP_ITEM(PacketRead reader) {
            Net.PlayerEquipResultInfo equipItemRequestResult = null;
            Net.Result r = Net.GProtocol.OnRecv_A_TEAMCARD_UNEQUIP_ITEM(reader, ref equipItemRequestResult);

            if (r.isOK) {
                MainTopUI.RefreshMyMoney();
            } else {
                switch (r.server) {
                    case 1:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929121, 981028, 0, 0, -1, -1, -1);
                        break;
                    case 2:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929121, 925825, 0, 0, -1, -1, -1);
                        break;
                    default:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(929121), Manage.Utility.GetStringFormat(929122, r.ToString())
                        , null, null, -1, -1, -1);
                        break;
                }
            }
            scene.Refresh();
        }

        /// <summary>
        /// Deletes several equipment items by unique ID in one request.
        /// </summary>
        public void OnSend_R_EQUIP_DELETE(int[] eqUID) {
            Net.GProtocol.OnSend_R_EQUIP_DELETE(eqUID);
        }

        /// <summary>
        /// On success the message depends on how many items were deleted. With more than one, it
        /// names the first item and the count of the others: 3 deleted shows the first name and 2.
        /// With exactly one, an item dialog opens for it, and a null or empty list shows nothing.
        /// </summary>
        private void OnRecv_A_EQUIP_DELETE(PacketRead reader) {
            List<EquipBase> pArray = null;
            Net.Result r = Net.GProtocol.OnRecv_A_EQUIP_DELETE(reader, ref pArray);

            if (r.isOK) {
                this.userBase.InitPrevExchange();

                if (null != pArray && 0 < pArray.Count) {
                    if(1 < pArray.Count) {
                        string text = Manage.Utility.GetStringFormat(932139, pArray[0].itemData.itemName, pArray.Count-1);
                        MessageBoxUI.Open(MsgType.Ok, text, null, NotiType.Notification);
                    } else
                        MessageItemBoxUI.OpenDialog(MessageItemBoxUI.TYPE.Item, pArray[0].itemID, 1, MsgType.Ok, null, NotiType.Notification, null, string.Format("{0} {1}", Manage.Utility.GetString(pArray[0].itemData.itemName), Manage.Utility.GetString(981019)), null, null);
                }
            } else {
                // Server code 1 gets a short message; any other failure gets an alert with the
                // result text.
                switch (r.server) {
                    case 1:
                        MessageUI.Active(932140, 1.5f, true, false);
                        break;
                    default:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(932141), Manage.Utility.GetStringFormat(932142, r.ToString())
                        , null, null, -1, -1, -1);
                        break;
                }
            }
            scene.Refresh();
        }

        #endregion

        #region " Equip_Item equip "
        /// <summary>
        /// Sends one player card and one equipment item to equip on it.
        /// </summary>
        public void OnSend_R_TEAMCARD_EQUIP_ITEM(int pBaseUID, int eqBaseUID) {
            Net.GProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(pBaseUID, eqBaseUID);
        }

        /// <summary>
        /// On success the previous-exchange state is reset only when the result carries a used-item
        /// record. Server codes 1 to 5 each open a notification with the same title ID and their
        /// own body ID.
        /// </summary>
        private void OnRecv_A_TEAMCARD_EQUIP_ITEM(PacketRead reader) {
            Net.PlayerEquipResultInfo equipItemRequestResult = null;
            Net.Result r = Net.GProtocol.OnRecv_A_TEAMCARD_EQUIP_ITEM(reader, ref equipItemRequestResult);

            if (r.isOK) {
                Net.UseItemInfo use = equipItemRequestResult.useItem;
                if (null != use) {
                    this.userBase.InitPrevExchange();
                }
            } else {
                switch (r.server) {
                    case 1:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929055, 0, 0, -1, -1, -1);
                        break;
                    case 2:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929046, 0, 0, -1, -1, -1);
                        break;
                    case 3:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929047, 0, 0, -1, -1, -1);
                        break;
                    case 4:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929048, 0, 0, -1, -1, -1);
                        break;
                    case 5:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 929056, 929057, 0, 0, -1, -1, -1);
                        break;
                    default:
                        MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(929058), Manage.Utility.GetStringFormat(929046, r.ToString())
                        , null, null, -1, -1, -1);
                        break;
                }
            }

            scene.Refresh();
        }
        #endregion

    #region " 장비 강화_ Equip_ExpUp"

    /// <summary>
    /// 장비 경험치 UP
    /// </summary>
    /// <param name="eqUID">장비UID</param>
    /// <param name="srcEquipUIDs">장비UID List</param>
    /// <param name="itemDatas">소모되는 ItemData List</param>
    public void OnSend_R_EQUIP_EXPUP(int eqUID, List<int> srcEquipUIDs, List<ItemData> itemDatas) {
        // Two overloads differ only in whether the source equipment IDs arrive as a List<int> or
        // an int[]; both forward unchanged.
        Net.GProtocol.OnSend_R_EQUIP_EXPUP(eqUID, srcEquipUIDs, itemDatas);
    }
    public void OnSend_R_EQUIP_EXPUP(int eqUID, int[] srcEquipUIDs, List<ItemData> itemDatas) {
        Net.GProtocol.OnSend_R_EQUIP_EXPUP(eqUID, srcEquipUIDs, itemDatas);
    }
	/// <summary>
	/// 장비 경험치 UP
	/// </summary>
	/// <param name="reader">Reader.</param>
	public void OnRecv_A_EQUIP_EXPUP(PacketRead reader) {
		// r is created here and filled by ref by the parser, and err holds the Net.Result. On
		// success the upgrade box is refreshed only when r is non-null and valid. Codes 1 to 3
		// show short messages and any other failure opens an alert. The scene is refreshed in
		// every case.
		var r = new Net.GProtocol.EquipExpUpResultInfo();
		var err = Net.GProtocol.OnRecv_A_EQUIP_EXPUP(reader, ref r);
		if (err.isOK) {
			MainTopUI.RefreshMyMoney();

			if (null != r && r.isValid) {
				EquipItemUpgradeBoxUI.Refresh (r.eqBase);
			}
		} else {
			switch (err.server) {
				case 1:
					MessageUI.Active (932140, -1f);
					break;
				case 2:
					MessageUI.Active (929179, -1f);
					break;
				case 3:
					MessageUI.Active (929177, -1f);
					break;
				default:
					MessageBoxUI.Open (MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString (929158), Manage.Utility.GetStringFormat (929178, err.ToString ()));
					break;
			}
		}
		scene.Refresh();
	}

    /// <summary>
    /// The answer is handled by OnRecv_A_EQUIPEVENT_INFO.
    /// </summary>
    public void OnSend_R_EQUIPEVENT_INFO() {
        Net.GProtocol.OnSend_R_EQUIPEVENT_INFO();
    }
    private void OnRecv_A_EQUIPEVENT_INFO(PacketRead reader) {
        // The result is not checked; the scene is refreshed either way.
        Net.Result r = Net.GProtocol.OnRecv_A_EQUIPEVENT_INFO(reader);
        scene.Refresh();
    }

    #endregion


    #region " 장비 초월 _ Equip_Enchant"
    /// <summary>
    /// 장비초월.
    /// </summary>
    /// <param name="eqUID">장비UID</param>
    /// <param name="srcItems">초월 재료</param>
    public void OnSend_R_EQUIP_ENCHANT(int eqUID, List<Net.GProtocol.TranscendItemInfo> srcItems) {
        // srcItems lists the materials that are consumed; they are forwarded unchanged.
        Net.GProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
    }

	/// <summary>
	/// 초월 결과.
	/// </summary>
	/// <param name="reader">Reader.</param>
	public void OnRecv_A_EQUIP_ENCHANT(PacketRead reader) {
		// On success the upgrade box closes and the result box opens. OnSend_R_EQUIP_EXP_RESTORE
		// is passed to it as a callback, so an experience-restore request can be sent from that
		// box. The restore's answer later closes it in OnRend_A_EQUIP_EXP_RESTORE.
		var r = new Net.GProtocol.EquipTranscendResultInfo();
		var err = Net.GProtocol.OnRecv_A_EQUIP_ENCHANT(reader, ref r);
		if (err.isOK) {
			MainTopUI.RefreshMyMoney();

			EquipItemUpgradeBoxUI.Close();

			EquipUpgradeResultBoxUI.Open(r.isSuccess, r.eqBase, r.orgItemID, r.resultItemID, OnSend_R_EQUIP_EXP_RESTORE);	//装備強化結果
		} else {
			// Codes 1 to 4 show short messages. Any other code opens an alert and also logs the
			// result.
			switch (err.server) {
                case 1:
                    MessageUI.Active(981028, -1f);
                    break;
                case 2:
                    MessageUI.Active(925246, -1f);
                    break;
                case 3:
                    MessageUI.Active(929180, -1f);
                    break;
                case 4:
                    MessageUI.Active(929176, -1f);
                    break;
                default:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(929159), Manage.Utility.GetStringFormat(929181, err.ToString())
                    , null, null, -1, -1, -1);
                    Debug.LogError(string.Format("#Network : OnRecv_A_EQUIP_ENCHANT Error {0}", err.ToString()));
                    break;
            }
        }
        scene.Refresh();
    }
	/// <summary>
	/// 장비 초월 경험치 복구
	/// </summary>
	/// <param name="eqUID">장비UID</param>
    public void OnSend_R_EQUIP_EXP_RESTORE(int eqUID, byte transcend) {
        // Sent from the result box opened by OnRecv_A_EQUIP_ENCHANT. transcend is forwarded
        // unchanged.
        Net.GProtocol.OnSend_R_EQUIP_EXP_RESTORE(eqUID, transcend);
    }



	/// <summary>
	/// 장비 초월 경험치 복구 결과
	/// </summary>
	/// <param name="reader">Reader.</param>
	private void OnRend_A_EQUIP_EXP_RESTORE(PacketRead reader) {
		// On success the money bar is refreshed, the enchant result box is closed and a
		// confirmation is shown. Codes 1 and 2 show messages, and code 3 joins the default branch,
		// which only logs. The scene is refreshed in every case.
		int eqUID = 0;
		int resultItemID = 0;
		var err = Net.GProtocol.OnRecv_A_EQUIP_EXP_RESTORE(reader, ref eqUID, ref resultItemID);
		if (err.isOK) {
			MainTopUI.RefreshMyMoney();

			EquipUpgradeResultBoxUI.Close();

			MessageUI.Active (929182, -1f);
		} else {
			switch (err.server) {
				case 1:
					MessageUI.Active (932140, -1f);
					break;
				case 2:
					MessageUI.Active (925246, -1f);
					break;
				case 3:
                default:
                    Debug.LogError(string.Format("#Network : OnRecv_A_EQUIP_ENCHANT Error {0}", err.ToString()));
                    break;
            }
		}
		scene.Refresh();
	}


    #endregion

    #region " Equip_Item_Mix "
	/// <summary>
	/// Null unless the current sub-screen is an EquipManageScene, which the mix result needs to
	/// play its combine animation.
	/// </summary>
	private EquipManageScene equipScene {
		get { return this.sceneMgr.currentObject as EquipManageScene; }
	}

	/// <summary>
	/// 장비 합성하기
	/// </summary>
	/// <param name="itemUid">UID List</param>
    public void OnSend_R_EQUIP_ITEM_MIX(int[] itemUid) {
        // The array holds the unique IDs of the equipment to combine.
        Net.GProtocol.OnSend_R_EQUIP_ITEM_MIX(itemUid);
    }

	/// <summary>
	/// 장비 합성 결과
	/// </summary>
	private void OnRecv_A_EQUIP_ITEM_MIX(PacketRead reader) {
		// The requesting item's UID comes back from the server. On success the combine animation
		// plays only if the equip scene is showing and the equip manager still finds that item.
		// The money bar is refreshed either way.
		int RequestSenderEquipUID;
		List<int> DestMixedEquipUIDArray = null;
		var r = Net.GProtocol.OnRecv_A_EQUIP_ITEM_MIX(reader, out RequestSenderEquipUID, out DestMixedEquipUIDArray);
		if (r.isOK) {
            if (equipScene != null) {
                EquipBase equipData = this.equipMgr.FindEquip(RequestSenderEquipUID);
                if (equipData != null) {
                    equipScene.OnCombinePlay(equipData);
                }
            }

			MainTopUI.RefreshMyMoney();
		} else {
			// The switch has only a default branch, so every failure code opens the same alert
			// with the result text.
			switch (r.server) {

                default:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(929022), Manage.Utility.GetStringFormat(929070, r.ToString())
                    , null, null, -1, -1, -1);
                    break;
            }
        }
    }
    #endregion
    #region " Equip_Item_uniform "


    /// <summary>
    /// Overloads take the target rosters either as a Bit32Flag or as a list of roster numbers.
    /// </summary>
    public void OnSend_R_EQUIP_UNIFORM(Bit32Flag flagRosterNO, int itemInvenID) {
        Net.GProtocol.OnSend_R_EQUIP_UNIFORM(flagRosterNO, itemInvenID);
    }

    public void OnSend_R_EQUIP_UNIFORM(List<int> lstRosterNO, int itemInvenID) {
        Net.GProtocol.OnSend_R_EQUIP_UNIFORM(lstRosterNO, itemInvenID);
    }

    /// <summary>
    /// 전용 유니폼 장착
    /// </summary>
    private void OnRecv_A_EQUIP_UNIFORM(PacketRead reader) {
        // On success it shows a message, then resets the previous-exchange state once for each
        // returned entry whose inventory ID the item manager finds. With three found entries it is
        // reset three times. Refresh runs in every case.
        List<Net.EquipInfo> result = null;
        Net.Result r = Net.GProtocol.OnRecv_A_EQUIP_UNIFORM(reader, out result);
        
        if (r.isOK) {
            MessageUI.Active(925266, 1.5f, true, false);
            foreach (Net.EquipInfo data in result) {
                ItemData itemData = null;
                if (this.itemMgr.GetItemByUniqueID(data.invenID, out itemData)) {
                    this.userBase.InitPrevExchange();
                }
            }
        } else {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(929041, r.ToString())
                , null, null, -1, -1, -1);
        }
        scene.Refresh();
    }

    /// <summary>
    /// Overloads for one roster and item, or parallel lists of rosters and items.
    /// </summary>
    public void OnSend_R_UNEQUIP_UNIFORM(int rosterNO, int itemInvenID) {
        Net.GProtocol.OnSend_R_UNEQUIP_UNIFORM(rosterNO, itemInvenID);
    }

    public void OnSend_R_UNEQUIP_UNIFORM(List<int> lstRosterNO, List<int> lstItemInvenID) {
        Net.GProtocol.OnSend_R_UNEQUIP_UNIFORM(lstRosterNO, lstItemInvenID);
    }

    /// <summary>
    /// 전용 유니폼 해제
    /// </summary>
    private void OnRecv_A_UNEQUIP_UNIFORM(PacketRead reader) {
        // Same flow as the equip handler above, with its own message and error string IDs.
        List<Net.EquipInfo> result = null;
        Net.Result r = Net.GProtocol.OnRecv_A_UNEQUIP_UNIFORM(reader, out result);

        if (r.isOK) {
            MessageUI.Active(925265, 1.5f, true, false);
            foreach (Net.EquipInfo data in result) {
                ItemData itemData = null;
                if (this.itemMgr.GetItemByUniqueID(data.invenID, out itemData)) {
                    this.userBase.InitPrevExchange();
                }
            }
        } else {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(929061, r.ToString())
                , null, null, -1, -1, -1);
        }
        scene.Refresh();
    }
    #endregion

	#region " Trading "

	public void OnSend_R_TEAMCARD_TRADE(byte btIsUpOffer, byte btIsUpOverall, byte btSelectLeague, byte btSelectRegion, List<int> uid) {
		// Forwards the trade options and the list of card unique IDs unchanged.
		Net.GProtocol.OnSend_R_TEAMCARD_TRADE(btIsUpOffer, btIsUpOverall, btSelectLeague, btSelectRegion, uid);
	}
	
	//トレード要求.
	private void OnRecv_A_TEAMCARD_TRADE(PacketRead reader) {
		// In case 0 a local named scene holds the current PlayerTradeScene and hides the scene
		// property inside this method. It sets the suggestion list, shows the suggestion UI with
		// false as the second flag and hides the guide group. Codes 2 and 3 share one message;
		// code 6 and unknown codes are only logged.
		List<TradeSuggestData> suggestList = null;
		TradeInfo tradeInfo = null;

		var r = Net.GProtocol.OnRecv_A_TEAMCARD_TRADE(reader, out suggestList, out tradeInfo);

        switch (r.server) {
            case 0:
                var scene = this.sceneMgr.currentObject as PlayerTradeScene;
                scene.SetSuggestList(suggestList);
                scene.SetActive_SuggestUI(true, false);

                MainTopUI.RefreshMyMoney();

                scene.uiTradeScene.SetActiveGuideGroup(false);
                break;
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 925001, 925734);
                break;
            case 2:
            case 3:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 925001, 925262);
                break;
            case 4:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 925001, 925735);
                break;
            case 5:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 925001, 925263);
                break;
            case 7:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 925001, 925264);
                break;
            case 8:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 925001, 925016);
                break;
            default:
                Debug.LogError("OnRecv_A_TEAMCARD_TRADE Error : " + r);
                break;
        }
	}

	public void OnSend_R_TEAMCARD_TRADE_SELECT(byte btIndex) {
		// btIndex picks one of the suggestions shown by the previous trade answer.
		Net.GProtocol.OnSend_R_TEAMCARD_TRADE_SELECT(btIndex);
	}
	
	//トレード確定.
	private void OnRecv_A_TEAMCARD_TRADE_SELECT(PacketRead reader) {
		// On success it hides the suggestion UI, refreshes the money bar and the TeamManageScene
		// (through this.scene), shows a message and shows the guide group again. Code 2 also hides
		// the suggestion UI after its message, while code 1 only shows a message.
		var tradeSelectInfo = new Net.TradeSelectInfo();

		var r = Net.GProtocol.OnRecv_A_TEAMCARD_TRADE_SELECT(reader, out tradeSelectInfo);

        switch (r.server) {
            case 0:
                var suggestUI = this.sceneMgr.currentObject as PlayerTradeScene;
                suggestUI.SetActive_SuggestUI(false, false);
                MainTopUI.RefreshMyMoney();
				this.scene.Refresh();

				MessageUI.Active (925745, 1.5f, true, false);

                suggestUI.uiTradeScene.SetActiveGuideGroup(true);    //事前説明表示
                break;
            case 1:
                MessageUI.Active(925746, 1.5f, false, false);
                break;
            case 2:
                MessageUI.Active(925747, 1.5f, false, false);
                var tradeScene = this.sceneMgr.currentObject as PlayerTradeScene;
                tradeScene.SetActive_SuggestUI(false, false);
                break;
            default:
                Debug.LogError("OnRecv_A_TEAMCARD_TRADE_SELECT Error : " + r);
                break;
        }
	}

	public void OnSend_R_TEAMCARD_OFFER_CHECK() {
		// The answer is handled by OnRecv_A_TEAMCARD_OFFER_CHECK.
		Net.GProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
	}
	
	//再トレード提案チェック
	private void OnRecv_A_TEAMCARD_OFFER_CHECK(PacketRead reader) {
		// Code 0 does nothing. Codes 1 and 2 show the returned second-rank list, with isUpOverall
		// as the suggestion UI flag, and hide the guide group. Here scene is the local trade
		// screen and this.scene is the TeamManageScene.
		var isUpOverall = false;
		var secondRankCardList = new List<TradeSuggestData>();

		var r = Net.GProtocol.OnRecv_A_TEAMCARD_OFFER_CHECK(reader, out secondRankCardList, out isUpOverall);

        switch (r.server) {
            case 0:
                break;

		    case 1:
		    case 2:
				var scene = this.sceneMgr.currentObject as PlayerTradeScene;
				if (scene != null) {
					scene.SetSuggestList(secondRankCardList);
					scene.SetActive_SuggestUI(true, isUpOverall);
					this.scene.Refresh();

					scene.uiTradeScene.SetActiveGuideGroup(false);    //事前説明表示しない
				} else {
					Debug.LogError("[TEAM_MANAGE] TeamManageTradeScene is find failed!");
				}
                break;
            default:
                Debug.LogErrorFormat("OnRecv_A_TEAMCARD_OFFER_CHECK Error : {0}", r.ToString());
                break;
        }
	}

	public void OnSend_R_TEAMCARD_TRADE_REOFFER(byte btIsCash) {
		// btIsCash is forwarded unchanged.
		Net.GProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER(btIsCash);
	}
	
	//トレードやり直し
	private void OnRecv_A_TEAMCARD_TRADE_REOFFER(PacketRead reader) {
		// On code 0 it shows the new suggestion list with the suggestion UI's second flag set to
		// true, then refreshes the money bar and the TeamManageScene. Codes 1 to 3 each show their
		// own notification.
		var pCardInfoList = new List<TradeSuggestData>();
		var tradeInfo = new TradeInfo();

		var r = Net.GProtocol.OnRecv_A_TEAMCARD_TRADE_REOFFER(reader, out pCardInfoList, out tradeInfo);

        switch (r.server) {
            case 0:
                var scene = this.sceneMgr.currentObject as PlayerTradeScene;
                scene.SetSuggestList(pCardInfoList);
                scene.SetActive_SuggestUI(true, true);
                MainTopUI.RefreshMyMoney();
                this.scene.Refresh();
                break;
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(925739));
                break;
            case 2:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(925733));
                break;
            case 3:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(925740));
                break;
            default:
                Debug.LogErrorFormat("OnRecv_A_TEAMCARD_TRADE_REOFFER Error : {0}", r);
                break;
        }
	}

	#endregion

    # region "playerenhance on RecvPlayerMeta"
	/// <summary>
	/// 선수 강화 카드 시세 요청
	/// </summary>
	/// <param name="playerID">선수 ID</param>
	/// <param name="nowEnchantValue">현재 강화 수치</param>
    public void OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(int playerID, byte nowEnchantValue) {
        // Asks for the card's current price at nowEnchantValue; the answer goes to
        // OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE.
        Net.GProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(playerID, nowEnchantValue);
    }
    public void OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(PacketRead reader) {
		// On success it stores the current-level price, fires the PlayerEnchant_PlayerPrice
		// refresh and hands the next-level price to the enchant screen if it is showing. A failure
		// does nothing.
		int playerID = 0;
		byte nowEnchantValue = 0;
		long nowRankPrice = 0;
		byte nextEnchantValue = 0;
		long nextRankPrice = 0;
		var r = Net.GProtocol.OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE(reader, ref playerID, ref nowEnchantValue, ref nowRankPrice, ref nextEnchantValue, ref nextRankPrice);
		if (r.isOK) {
			Manage.Utility.RefreshPlayerPrice (playerID, nowEnchantValue, nowRankPrice);
			RefreshUI.Action (RefreshType.PlayerEnchant_PlayerPrice);
			var upgradeScene = sceneMgr.currentObject as PlayerEnchantScene;
			if (upgradeScene != null) {
				upgradeScene.Apply_NextPlayerPrice (nextRankPrice);
			}

		}
    }



    #endregion
	#region " Team Utility "

	/// <summary>
	/// 선수 경험치 아이템 사용 결과
	/// </summary>
	/// <returns><c>true</c> 성공, <c>false</c> 실패</returns>
	public bool OnRecv_A_TEAMCARD_USE_EXPITEM(PacketRead reader) {
		// The parser returns a bool, which this method also returns after adjusting the current
		// TeamManageSubScene. OnRecvMessage ignores the return value.
		var r = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_USE_EXPITEM(reader);

		if (r) {
			var subScene = this.sceneMgr.currentObject as TeamManageSubScene;
			if (subScene != null) {
				subScene.Adjust();
			}

			return true;
		}

		return false;
	}
	#endregion

	/// <summary>
	/// Names lineup optimization result codes 0 to 5. OnRecv_A_LINEUP_OPTIMIZE itself branches only
	/// on isOK.
	/// </summary>
	private enum LineupOptimize {
		Success = 0,
		NotExistsCard = 1,
		PositionError = 2,
		LineupCountError = 3,
		PlayerUniqueIdError = 4,
		RosterError = 5,
	}
}
