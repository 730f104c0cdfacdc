/*
 * Drives one training slot row. It shows exactly one of three views: locked, empty and waiting for
 * a player, or active with a countdown. It also shows the player's card and a help-item list that
 * can replace the active view. Setup wires the parts once for a slot index. Apply then takes a
 * TrainingSlotData and picks the view, with null data meaning locked and isEmpty meaning no
 * player. Every button plays a sound and raises a delegate carrying the slot index, leaving the
 * work to the owner. While time remains, a coroutine redraws the active view every half second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Unit;
using App;
using UnityEngine.SceneManagement;
using LitJson;


//---------------------------------------------------------------------
//	@brief		Training listing-state UI
//	@note
//---------------------------------------------------------------------
public class TrainingListItemUI : UIBase
{
    //----------------------------------------------------------------------
    //	@brief	public		delegate
    //----------------------------------------------------------------------
    public delegate void OnClick( byte slotIndex );
    /// <summary>
    /// Each callback receives this row's slotIndex, as set in Setup.
    /// </summary>
    public OnClick onClickUnLock;
    public OnClick onClickPlayerSlot;
    public OnClick onClickTrainingStart;
    public OnClick onClickSelectPlayer;
    public OnClick onClickTrainingComplete;
    public OnClick onClickOpenItemList;
    /// <summary>
    /// Relayed unchanged from the help-item list's OK button.
    /// </summary>
    public TrainingHelpItemListUI.dgOnClickUseItem onClickUseItem;
    public OnClick onClickTrainingCancel;
    public dgOnUIEventArg1 onPlayerDetail;

    //----------------------------------------------------------------------
    //	@brief	public		property
    //----------------------------------------------------------------------
    public byte slotIndex { get; private set; }
    public TrainingSlotData data { get; private set; }
    public List<ItemData> lstItem { get; private set; }

    //----------------------------------------------------------------------
    //	@brief	private		object-inspector
    //----------------------------------------------------------------------
    [Serializable]
    public class EmptySlot
    {
        [SerializeField] GameObject root;

        [SerializeField] UIButton btn_SelectPlayer;
        [SerializeField] UILabel label_SelectPlayer;
        [SerializeField] UILabel label_Guide;

        public void Setup()
        {
            // The labels are set only when the select button is linked.
            if( null == btn_SelectPlayer )
            {
                return;
            }

            var text1 = 925609;         //선수 선택하기
            UIUtil.SetLabel( this.label_SelectPlayer, text1 );
            var text2 = 925607;         //훈련을 받을 선수를 선택해주세요.
            UIUtil.SetLabel( this.label_Guide, text2 );
        }

        public void SetActive( bool active )
        {
            if( null == root )
            {
                return;
            }

            UIUtil.SetActive( root, active );
        }
    }

    [Serializable]
    public class LockSlot
    {
        [SerializeField] GameObject root;

        [SerializeField] UIButton btn_UnLock;
        [SerializeField] UILabel label_UnLock;      // 슬롯해제
        [SerializeField] UILabel label_LcoDesc;     //해제 하실 훈련소 슬롯을 선택해주세요.

        public void Setup()
        {
            if( null == btn_UnLock )
            {
                return;
            }

            var text1 = 925610;      //해제 하기
            UIUtil.SetLabel( label_UnLock, text1 );
            var text2 = 925608;      //해제 하실 훈련소 슬롯을 선택해 주세요.
            UIUtil.SetLabel( label_LcoDesc, text2 );
        }

        public void SetActive( bool active )
        {
            if( null == root )
            {
                return;
            }

            UIUtil.SetActive( root, active );
        }

        //----------------------------------------------------------------------
        //	@brief	public		어느 한 슬롯이 해제되어 있지 않다면, 다음 슬롯 버튼을 비활성화 한다.
        //----------------------------------------------------------------------
        public void EnableUnLockBtn( bool enable )
        {
            // Besides setting the enabled state, this recolours the button, Color_07 when enabled
            // and Color_10 when not, passing the same string id as Setup.
            UIUtil.SetButton( btn_UnLock, enable, 925610, ( enable == true ) ? CustomColor.Color_07 : CustomColor.Color_10 );
        }
    }
    
    [SerializeField] EmptySlot emptySlot;
    [SerializeField] TrainingActiveSlotUI activeSlot;
    [SerializeField] LockSlot lockSlot;
    [SerializeField] GameObject btn_Clear;
    public TrainingHelpItemListUI itemList;
    [SerializeField] GameObject cardPrefab;
    [SerializeField] GameObject cardPos;
    [SerializeField] GameObject Btn_selectPlayer;

    [SerializeField] UILabel label_BtnSelectDesc;

    //----------------------------------------------------------------------
    //	@brief	private		variable
    //----------------------------------------------------------------------
    CardUI selectedPlayer;

    //----------------------------------------------------------------------
    //	@brief	public		function
    //----------------------------------------------------------------------
    public void Setup( byte slotIndex )
    {
        // The sub-parts are initialised before the list callbacks are wired and before the card
        // exists. The help-item list builds its rows and helper in its Init here.
        if( emptySlot != null )
        {
            emptySlot.Setup();
        }
        if( null != activeSlot )
        {
            activeSlot.Init();
        }
        if( lockSlot != null )
        {
            lockSlot.Setup();
        }
        if( null != itemList )
        {
            itemList.Init();
        }

        this.slotIndex = slotIndex;
        // The list fires onClickCancel from its Update when the slot completes, which closes it
        // the same way the cancel button does.
        itemList.onClickCancel = OnClick_CloseItemList;
        itemList.onClickItemUse = OnClick_UseItem;


        // Must run before Apply or Adjust_Player, because both use the card it creates.
        Init_SelectPlayer(); 
    }

    public void Adjust_Player( PlayerBase pb )
    {
        if( pb != null )
        {
            selectedPlayer.Adjust( pb );
        }
    }

    void Init_SelectPlayer()
    {
        // The card is created once and reused by every later Setup and Apply.
        if( null == selectedPlayer )
        {
            GameObject spawnPlayer = (GameObject)GameObject.Instantiate( cardPrefab );
            // The parent is set before position and scale, so those values are local to cardPos.
            spawnPlayer.transform.parent = cardPos.transform;
            spawnPlayer.transform.localPosition = Vector3.zero;
            spawnPlayer.transform.localScale = Vector3.one;
            if( null != spawnPlayer )
            {
                selectedPlayer = spawnPlayer.GetComponent<CardUI>();
                if( null != selectedPlayer )
                {
                    selectedPlayer.onPressEvent = OnPlayerDetail;
                }
            }
        }
    }

    void Setup_State()
    {
        // Hides every view plus the card, the clear button and the select button, so each Apply
        // starts from a blank row and shows only what its state needs.
        emptySlot.SetActive( false );
        activeSlot.SetActive( false );
        lockSlot.SetActive( false );

        itemList.SetActive( false );

        UIUtil.SetLabel( label_BtnSelectDesc, 925606 );
        UIUtil.SetActive( selectedPlayer.gameObject, false );
        UIUtil.SetActive( Btn_selectPlayer, false );
        UIUtil.SetActive( btn_Clear, false );
    }

    /// <summary>
    /// 0 shows the empty view, 1 the active view and 2 the locked view; any other value leaves all
    /// of them hidden.
    /// </summary>
    void SetActiveSlotState( int type )
    {
        SetAcitveAll( false );

        switch( type )
        {
        case 0:
            if( emptySlot != null )
            {
                emptySlot.SetActive( true );
            }
            break;

        case 1:
            if( null != activeSlot )
            {
                activeSlot.SetActive( true );
            }
            break;

        case 2:
            if( lockSlot != null )
            {
                lockSlot.SetActive( true );
            }
            break;
        }
    }

    void SetAcitveAll( bool active )
    {
        emptySlot.SetActive( active );
        activeSlot.SetActive( active );
        lockSlot.SetActive( active );
        itemList.SetActive( active );
    }

	//----------------------------------------------------------------------
	//	@brief	interface		function-set
	//----------------------------------------------------------------------
    public void Adjust_Item( List<ItemData> lstItem )
    {
        this.lstItem = lstItem;
    }

    public void Apply( TrainingSlotData data, List<ItemData> lstItem )
    {
        this.data = data;
        this.lstItem = lstItem;

        Apply_SlotState( data );
        Apply_SelectPlayer( data );
    }

    void Apply_SlotState( TrainingSlotData data )
    {
        Setup_State();
        // Stops the countdown for the previously applied data before a new one may start.
        base.StopCoroutine( "CheckTrainingState" );
    
        // The active view's content is cleared even when the new state is locked or empty.
        activeSlot.Clear();

        // 해금이 가능한지 판단한다.
        // 현재 슬롯보다 이전 슬롯이 데이터가 널이거나 비어있으면 해금할수 없다.
        // 현재 데이터가 널이거나 현재 데이터가 비어있으면.
        if(data == null)
        {
            lockSlot.SetActive(true);
            // The unlock button is enabled only when the previous slot is reported as not locked.
            lockSlot.EnableUnLockBtn(!CheckPrevSlotLockState());
        }
        else if(data.isEmpty)
        {
            emptySlot.SetActive(true);
        }
        else
        {
            activeSlot.SetActive(true);
            UIUtil.SetActive(btn_Clear, true);
            activeSlot.Apply(data);
            // The polling coroutine runs only while time remains; string-named start lets
            // StopCoroutine by name work, and each Apply stops the previous one first.
            if(0 < data.expireTimer.totalSeconds)
            {
                base.StartCoroutine( "CheckTrainingState", data );
            }
        }
    }

    // 개방해야한 안받은 슬롯이 존재할 경우에 잠금해제를 하도록 한다.
    bool CheckPrevSlotLockState()
    {
        // For slotIndex 0 or 1 this condition fails and true is returned, so those rows get a
        // disabled unlock button. From slot 2 on, TrainingManager is asked about slotIndex minus
        // one, so slot 3 checks slot 2.
        if(0 < (this.slotIndex - 1))
        {
            return Singleton<TrainingManager>.Inst.CheckLockState( (byte)(this.slotIndex - 1) );
        }
        return true;
    }

    void Apply_SelectPlayer( TrainingSlotData data )
    {
        UIUtil.SetActive( cardPos, true );

        // For a locked slot only cardPos is shown; the card and the select button stay hidden from
        // Setup_State.
        if(null == selectedPlayer || data == null ) // 훈련소 슬롯이 null이면 보류
        {
            return;
        }

        if( data.player != null )
        {
            UIUtil.SetActive( selectedPlayer.gameObject, true );

            selectedPlayer.Apply( data.player );
        }
        else
        {
            // A slot without a player shows the select button instead of the card.
            UIUtil.SetActive( Btn_selectPlayer, true );
        }
    }

    IEnumerator CheckTrainingState( TrainingSlotData slot )
    {
        // Checked again after each wait, so the loop ends once the timer reaches 0.
        while(0 < slot.expireTimer.totalSeconds)
        {
            yield return new WaitForSeconds( 0.5f );

            // While cost is missing the view is not redrawn, and one extra frame passes before the
            // next half-second wait.
            if( slot != null && slot.cost != null )
            {
                activeSlot.Apply( slot );
            }
            else
            {
                yield return 0;
            }
        }
    } 
    
    public void OpenItemList()
    {
        // Only an occupied slot has an item list; locked and empty slots ignore the request.
        if( (data == null) || data.isEmpty )
        {
            return;
        }

        activeSlot.SetActive( false );
        itemList.SetActive( true );
        // Apply resets the list's helper for this slot, so earlier choices are dropped each time
        // the list opens.
        itemList.Apply( data );

        // The card is hidden while the list covers the slot, and CloseItemList shows it again.
        UIUtil.SetActive( cardPos, false );
    }

    public void CloseItemList()
    {
        if( (data == null) || data.isEmpty )
        {
            return;
        }

        itemList.SetActive( false );
        activeSlot.SetActive( true );

        UIUtil.SetActive( cardPos, true );
    }
    
    //----------------------------------------------------------------------
    //	@brief	private		GUI inspector event
    //----------------------------------------------------------------------
    public void OnClick_PlayerSlot()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onClickPlayerSlot != null )
        {
            onClickPlayerSlot( slotIndex );
        }
    }

    public void OnClick_SelectPlayer()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onClickSelectPlayer != null )
        {
            onClickSelectPlayer( slotIndex );
        }
    }

    public void OnClick_Unlock()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onClickUnLock != null )
        {
            onClickUnLock( slotIndex );
        }
    }

    public void OnClick_OpenItemList()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        // Only notifies the owner; the list itself opens through OpenItemList.
        if( onClickOpenItemList != null )
        {
            onClickOpenItemList( slotIndex );
        }
    }

    public void OnClick_TrainingStart()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onClickTrainingStart != null )
        {
            onClickTrainingStart( slotIndex );
        }
    }

    public void OnClick_TrainingComplete()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onClickTrainingComplete != null )
        {
            onClickTrainingComplete( slotIndex );
        }
    }

    /// <summary>
    /// Also wired as the list's cancel callback, so slot completion closes the list with the cancel
    /// sound.
    /// </summary>
    public void OnClick_CloseItemList()
    {
        AppSound.PlayUISound( UIEffectSound.Cancel );
        CloseItemList();
    }

    /// <summary>
    /// Wired as the list's use callback in Setup. It adds a sound and forwards the slot index and
    /// items unchanged.
    /// </summary>
    public void OnClick_UseItem( byte slotIndex, List<ItemData> lstItem )
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onClickUseItem != null )
        {
            onClickUseItem( slotIndex, lstItem );
        }
    }

    public void OnClick_TrainingCancel()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onClickTrainingCancel != null )
        {
            onClickTrainingCancel( slotIndex );
        }
    }

    /// <summary>
    /// Wired to the card's press event in Init_SelectPlayer.
    /// </summary>
    void OnPlayerDetail( int id )
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onPlayerDetail != null )
        {
            onPlayerDetail( id );
        }
    }
}
