/*
 * Shared selection state for the player equipment scene: the selected player, the filter and sort
 * settings, and three separate equipment selections. The equipment can be selected from the list,
 * in player mode or in equipment mode. Each setter for one selection first clears the others, so
 * usually only one holds an item. Selecting the same item again clears it instead of setting it.
 * The derived properties return 0, false or null when their selection is empty, so callers can
 * read them without null checks.
 */
using UnityEngine;
using TeamManage;

namespace PlayerEquipManage
{
    //------------------------------------------------------------------------
    // <summary> 
    /// 선수장비 관리씬에서 사용하는 공적인 데이터를 저장하는 클레스
    /// 장비 데이터가 업데이트 되면 자동으로 갱신하는 형태면 좋겠지만
    /// 현재 서버 데이터가 정확하지 않아 오류체크 할시 항시
    /// 갱신하는 형태로 구성한다. </summary>
    public class SetInfo
    {
        public SetInfo()
        {
            // Created with an empty card, so selPlayer starts null and selPlayerUID starts at 0.
            selCardInfo = new CardInfo();
        }

        public CardInfo selCardInfo { get; private set; } // 선택된 선수 데이터
        /// <summary>
        /// Holds the roster, position filter and sort settings for players; ResetSelPlayer puts
        /// them back to their initial values.
        /// </summary>
        public TeamManage.PlayerSetInfo playerSetInfo = new TeamManage.PlayerSetInfo();
        public PlayerBase selPlayer { get { return selCardInfo.player; } } // 선택된 선수 정보
        public int selPlayerUID { get { return selCardInfo.uID; } }
        public bool isSelPlayer { get { return selCardInfo.isValid; } }

        public bool isSetEquip { get { return selCardInfo.isSetEquip; } }
        public int showItemID { get; private set; }
        /// <summary>
        /// Only a positive item ID counts as an item to show.
        /// </summary>
        public bool isShowItem { get { return 0 < showItemID ? true : false; } }
        public TeamManage.Equip.RosterType rosterFilterType { get { return playerSetInfo.rosterType; } } // 로스트터 필터 설정값
        public TeamManage.Equip.PlayerFilterType posFilterType { get { return playerSetInfo.filterType; } } // 포지션 필터 설정값
        public TeamManage.Equip.PlayerSortType playerSortType { get { return playerSetInfo.sortType; } } // 정렬 설정값
        public EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
        /// <summary>
        /// The equipment chosen from the list; SetSelectEquip toggles it.
        /// </summary>
        public EquipBase equipBase { get; private set; }
        public PlayerEquipData eqItemData { get { return equipBase != null ? equipBase.equipData : null; } } // 선택된 장비 정보
        public int eqUniqueID { get { return equipBase != null ? equipBase.uniqueID : 0; } } // 선택된 장비(UID)
        public int eqItemID { get { return equipBase != null ? equipBase.itemID : 0; } } // 선택된 장비(ItemID)
        public bool isEQData { get { return equipBase != null ? equipBase.isEQData : false; } } // 장비 데이터 여부
        public EquipBase playerModeEQBase { get; private set; }
        public int playerModeEQUID { get { return playerModeEQBase != null ? playerModeEQBase.uniqueID : 0; } }
        public int playerModeEQItemID { get { return playerModeEQBase != null ? playerModeEQBase.itemID : 0; } }
        public bool isPlayerModeItem { get { return playerModeEQBase != null ? playerModeEQBase.isValid : false; } }
        public EquipBase equipModeEQBase { get; private set; }
        public int equipModeEQUID { get { return equipModeEQBase != null ? equipModeEQBase.uniqueID : 0; } }
        public int equipModeEQItemID { get { return equipModeEQBase != null ? equipModeEQBase.itemID : 0; } }
        public bool isEquipModeItem { get { return equipModeEQBase != null ? equipModeEQBase.isValid : false; } }
        public TeamManage.Equip.EquipSortType equipSortType { get; private set; } // 장비 정렬 타입
        public TeamManage.Equip.EquipFilterType equipFilterType { get; private set; } //장비 필터 타입
        public StepType stepType { get; private set; }

        //--------------------------------------------------------------------------
        // <summary> set methods. </summary>
        public void SetPlayer(PlayerBase player)
        {
            // Changing the player drops the player-mode equipment but keeps the list and
            // equipment-mode selections.
            selCardInfo.SetCard(player);
            ResetPlayerModeEquip();
        }

        public void ResetSelPlayer()
        {
            selCardInfo.Reset();
            playerSetInfo.Initialize();
            ResetPlayerModeEquip();
        }

        public void SetShowItem(int itemID)
        {
            showItemID = itemID;
        }

        public void SetSortType(TeamManage.Equip.PlayerSortType type)
        {
            playerSetInfo.SetSortType(type);
        }

        //--------------------------------------------------------------------------
        public void SetRosterFilterType(TeamManage.Equip.RosterType type)
        {
            playerSetInfo.SetRosterType(type);
        }

        //--------------------------------------------------------------------------
        public void SetPosFilterType(TeamManage.Equip.PlayerFilterType type)
        {
            playerSetInfo.SetFilterType(type);
        }

        //--------------------------------------------------------------------------
        public void SetEquipFilterType(TeamManage.Equip.EquipFilterType type)
        {
            equipFilterType = type;
        }

        //--------------------------------------------------------------------------
        public void SetEquipSortType(TeamManage.Equip.EquipSortType type)
        {
            equipSortType = type;
        }

        //--------------------------------------------------------------------------
        public void SetEquipModeItemID(int itemID)
        {
            // The list selection is cleared only when it holds equip data.
            if (isEQData) ResetEquipListEquipID();
            if (isPlayerModeItem) ResetPlayerModeEquip();

            // Same item ID again clears the selection; for example, 1001 selected and 1001 passed
            // gives null. Passing 0 while nothing is selected also clears it, because the empty ID
            // is 0.
            if (equipModeEQItemID == itemID) ResetEquipModeEquip();
            else
            {
                // The lookup is scoped to the selected player's unique ID, which is 0 when no
                // player is selected.
                equipModeEQBase = equipMgr.FindPlayerEquipByItemID(itemID, selPlayerUID);
            }
        }

        //--------------------------------------------------------------------------
        public void ResetEquipModeEquip()
        {
            equipModeEQBase = null;
        }

        //--------------------------------------------------------------------------
        public void SetPlayerModeItemID(int itemID)
        {
            if (isEQData) ResetEquipListEquipID();
            if (isEquipModeItem) ResetEquipModeEquip();

            // Same toggle as equipment mode: a repeat of the current item ID clears the
            // player-mode selection.
            if (playerModeEQItemID == itemID) ResetPlayerModeEquip();
            else
            {
                playerModeEQBase = equipMgr.FindPlayerEquipByItemID(itemID, selPlayerUID);
            }
        }

        //--------------------------------------------------------------------------
        public void ResetPlayerModeEquip()
        {
            playerModeEQBase = null;
        }

        //--------------------------------------------------------------------------
        public void SetSelectEquip(EquipBase _eqBase)
        {
            if (isEquipModeItem) ResetEquipModeEquip();
            if (isPlayerModeItem) ResetPlayerModeEquip();

            // Passing the equipment already selected clears it; passing null also leaves the list
            // selection null.
            if (IsEqurlsByEQListData(_eqBase)) ResetEquipListEquipID();
            else this.equipBase = _eqBase;
        }

        //--------------------------------------------------------------------------
        private bool IsEqurlsByEQListData(EquipBase _eqBase)
        {
            // Returns false when either side is null, so a null argument falls through to plain
            // assignment.
            if (equipBase != null && _eqBase != null)
            {
                return equipBase.Equals(_eqBase);
            }
            else
            {
                return false;
            }
        }

        //--------------------------------------------------------------------------
        public void ResetEquipListEquipID()
        {
            this.equipBase = null;
        }

        //--------------------------------------------------------------------------
        public void SetStepType(StepType type)
        {
            stepType = type;
        }


        //------------------------------------------------------------------------
        public class CardInfo
        {
            /// <summary>
            /// Constructed empty; player stays null until SetCard.
            /// </summary>
            public CardInfo()
            {
                Reset();
            }

            public PlayerBase player { get; private set; }
            public int uID { get { return player != null ? player.uniqueID : 0; } }
            /// <summary>
            /// A player whose unique ID is 0 or less counts as no selection, even when one is
            /// assigned.
            /// </summary>
            public bool isValid { get { return 0 < uID ? true : false; } }
            /// <summary>
            /// True only when a player is set and their equipment reports at least one set.
            /// </summary>
            public bool isSetEquip { get { return player != null ? 0 < player.equipment.GetSetCount() : false; } }

            public void SetCard(PlayerBase _player)
            {
                player = null;
                player = _player;
            }

            public void Reset()
            {
                player = null;
            }
        }

    }
}
