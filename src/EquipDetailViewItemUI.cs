/*
 * Shows one of three equipment info panels for a single piece of equipment and relays its buttons
 * to whoever assigned the callbacks. Apply classifies the equipment, turns on only the matching
 * panel and has that panel fill its labels from the EquipBase. Each nested panel class is a
 * serializable group of inspector references, with its own Init for the button captions and its
 * own Apply for the content. A null EquipBase makes a panel hide its root. The set panel also
 * looks up the owning player and the set table data, and hands them to two stat views, one per set
 * tier index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

public class EquipDetailViewItemUI : UIBase
{
    //--------------------------------------------------
    // Delegate
    //--------------------------------------------------
    public System.Action onEquipExpUp;
    /// <summary>
    /// These callbacks are invoked only from the On* handlers below. None of them passes the
    /// equipment, so a subscriber that needs it has to keep its own reference.
    /// </summary>
    public System.Action onEquipTranscend;
    public System.Action onEquipDetail;
    public System.Action onUnEquip;
    public System.Action onEquipCancel;

    //--------------------------------------------------
    // InspectorView 변수.
    //--------------------------------------------------

    public EquipEnchantInfoUI uiEnchantInfo;
    public EquipTranscendInfoUI uiTranscendInfo;
    public EquipDetailSetInfoUI uiDetailSetInfo;



    public enum ViewModeType
    {
        Enchant         = 0,
        Transcend       = 1,
        Detail          = 2,        
    }

    /// <summary>
    /// Holds the mode from the latest Apply call; only Apply writes it.
    /// </summary>
    private ViewModeType    modeType;

    //--------------------------------------------------
    // Init
    //--------------------------------------------------
    public override void Init()
    {
        // Each panel only sets up its two button captions here, and each check lets a missing
        // panel be skipped. The labels and gauges are filled later by Apply.
        if( null != uiEnchantInfo )
        {
            uiEnchantInfo.Init();
        }

        if( null != uiTranscendInfo )
        {
            uiTranscendInfo.Init();
        }

        if( null != uiDetailSetInfo )
        {
            uiDetailSetInfo.Init();
        }
    }

    //--------------------------------------------------
    // Apply
    //--------------------------------------------------
    public void Apply(EquipBase _eqBase)
    {
        // The mode is recomputed on every call, so the same view switches panels as different
        // equipment is passed in.
        modeType = GetModeType(_eqBase);

        // Visibility is set on all three panels before any of them is filled, so the panel shown
        // for the previous equipment is hidden when the mode changes. Unlike Init, these lines do
        // not check the panels for null, so all three must be assigned.
        uiEnchantInfo.SetActive(modeType == ViewModeType.Enchant);
        uiTranscendInfo.SetActive(modeType == ViewModeType.Transcend);
        uiDetailSetInfo.SetActive( modeType == ViewModeType.Detail );

        // Only the active panel is filled. For a null EquipBase the mode is Enchant, and
        // uiEnchantInfo.Apply(null) then hides its own root, which leaves no panel visible.
        switch( modeType )
        {
            case ViewModeType.Enchant:              { uiEnchantInfo.Apply(_eqBase);             } break;
            case ViewModeType.Transcend:            { uiTranscendInfo.Apply(_eqBase);           } break;
            case ViewModeType.Detail:               { uiDetailSetInfo.Apply(_eqBase); } break;
        }
    }


    //--------------------------------------------------
    // SetActive
    //--------------------------------------------------
    public new void SetActive(bool bActive)
    {
        // Only forwards to the base implementation, so calling it through a UIBase reference or
        // through this type gives the same result.
        base.SetActive( bActive );
    }

    //--------------------------------------------------
    // Manager
    //--------------------------------------------------
    private ViewModeType GetModeType( EquipBase _eqBase )
    {
        // Set equipment is checked before transcend, so equipment that is both shows the Detail
        // panel. Null equipment, or equipment that is neither, falls through to Enchant.
        if( null != _eqBase )
        {
            if( _eqBase.isSetEquip )
            {
                return ViewModeType.Detail;
            }
            else if( _eqBase.isTranscend )
            {
                return ViewModeType.Transcend;
            }
        }

        return ViewModeType.Enchant;
    }

    //--------------------------------------------------
    // OnReceive Event
    //--------------------------------------------------
    public void OnEquipExpUp()
    {
        // Each handler is a UI event target that invokes its Action only when one is assigned, so
        // a button with no listener does nothing.
        if( null != onEquipExpUp )
        {
            onEquipExpUp();
        }
    }

    public void OnEquipTranscend()
    {
        if( null != onEquipTranscend )
        {
            onEquipTranscend();
        }
    }

    public void OnEquipDetail()
    {
        if( null != onEquipDetail )
        {
            onEquipDetail();
        }
    }

    public void OnUnEquip()
    {
        if( null != onUnEquip )
        {
            onUnEquip();
        }
    }

    public void OnEquipCancel()
    {
        if (null != onEquipCancel)
        {
            onEquipCancel();
        }
    }

    //--------------------------------------------------
    // ClassDefine
    //--------------------------------------------------
    [Serializable]
    public class EquipEnchantInfoUI
    {
        //-----------------------
        // Inspector변수.
        //-----------------------
        public GameObject                       root;

        /// <summary>
        /// The widget fields below are read only by this panel's setters and are assigned in the
        /// inspector.
        /// </summary>
        public UILabel                          label_EquipName;
        public UISprite                         sprite_EquipGrade;
        public UILabel                          label_EquipStat;

        public UILabel                          label_ExpPoint;
        public UILabel                          label_ExpPercent;
        public UISprite                         sprite_Gauge;

        public UILabel                          label_srcDesc;
        public UILabel                          label_SrcCount;

        public UIButtonEx                       buttonEx_ExpUp;
        public UIButtonEx                       buttonEx_UnEquip;


        //-----------------------
        // 일반 함수.
        //-----------------------
        public void Init() 
        {
            // Both buttons are enabled and given string-table captions, and null is passed as the
            // handler argument here.
            UIUtil.SetButton( buttonEx_ExpUp,    true,       932105,         null );
            UIUtil.SetButton( buttonEx_UnEquip,  true,       932125,         null );
        }

        public void Apply(EquipBase _eqBase)
        {
            // A null EquipBase hides the panel and skips every setter, because each setter reads
            // fields of _eqBase without checking.
            if( null == _eqBase )
            {
                SetActive( false );

                return;
            }

            SetActive( true );

            SetEquipName( _eqBase );
            SetEquipGrade( _eqBase );
            SetEquipStat( _eqBase );


            // The gauge, the percentage text and the point text are three views of the same
            // experience state read from _eqBase.
            SetGauge( _eqBase );
            SetExpPrecent( _eqBase );
            SetExpPoint( _eqBase );
            SetSrcCount( _eqBase );

        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive( root, bActive );
        }

        void SetEquipName(EquipBase _eqBase)
        {
            UIUtil.SetLabel( label_EquipName, _eqBase.nameID ); 
        }

        void SetEquipGrade(EquipBase _eqBase)
        {
            Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
        }

        void SetEquipStat(EquipBase _eqBase)
        {                
            // Builds a comma-separated list of the additional stats, skipping any stat with a
            // value of zero or less. nIdx counts the entries already written, so the separator
            // goes only between entries. For stat values 5, 0 and 3, the result is two formatted
            // entries joined by a single ", ". With no positive stat, the label is set to an empty
            // string.
            StringBuilder sb = new StringBuilder();

            int nIdx = 0;

            foreach (AddStatData data in _eqBase.equipData.addStat)
            {
                if (0 < data.statValue)
                {
                    if (0 < nIdx)
                        sb.Append(", ");

                    sb.Append(Manage.Utility.GetStringFormat(932128, Manage.Utility.GetAddStatName(data.statType), data.statValue));
                    nIdx++;
                }
            }

            UIUtil.SetLabel(label_EquipStat, sb.ToString());
        }

        void SetGauge(EquipBase _eqBase)
        {
            if( null != sprite_Gauge )
            {
                // expAmount is used directly as the sprite's fill fraction, and a missing gauge
                // sprite is skipped.
                sprite_Gauge.fillAmount                 = _eqBase.expAmount;
            }
        }

        void SetExpPrecent(EquipBase _eqBase)
        {
            // The percentage goes through a string-table format here, while the transcend panel
            // formats the same value with a literal "{0}%".
            string expPrecentText = Manage.Utility.GetStringFormat( 932130, _eqBase.expPrecent);

            UIUtil.SetLabel(label_ExpPercent, expPrecentText);
        }

        void SetExpPoint(EquipBase _eqBase)
        {
            // The current experience and the part's maximum are passed together, so one formatted
            // label shows both values.
            string expPointText = Manage.Utility.GetStringFormat( 932129 , _eqBase.exp, _eqBase.partsData.maxExpPoint );

            UIUtil.SetLabel(label_ExpPoint, expPointText);
        }

        void SetSrcCount(EquipBase _eqBase)
        {
            UIUtil.SetLabel(label_srcDesc, 932102);

            List<EquipBase> lstEquips = new List<EquipBase>();
            // Counts the unequipped items that match this equipment's filter type. The filter type
            // depends only on _eqBase, so every iteration computes the same value.
            List<EquipBase> lstNonEquips = Singleton<EquipManager>.Inst.GetNoneEquips();
            foreach (var eqSrc in lstNonEquips )
            {
                TeamManage.Equip.EquipFilterType equipType = Equip.Utility.GetFilterTypeByEquipType(_eqBase.enum_EquipType);
                if (Equip.Utility.IsFilter(equipType, eqSrc) )
                {
                    lstEquips.Add(eqSrc);
                }
            }

            // With at least one match, the count is formatted through GetMoneyText and inserted
            // into a string-table format. With none, the label shows a fixed string-table message
            // instead.
            if (null != lstEquips && 0 < lstEquips.Count)
            {
                string equipText = Manage.Utility.GetStringFormat( 932101 , Manage.Utility.GetMoneyText(lstEquips.Count));
                UIUtil.SetLabel(label_SrcCount, equipText );
            }

            else
            {
                UIUtil.SetLabel(label_SrcCount, 932103);
            }                
        }

    }

    /// <summary>
    /// Has the same widgets and setters as the enchant panel, except for its first button's
    /// caption, a literal percent text, and a source section that reports a yes/no check instead of
    /// counting items.
    /// </summary>
    [Serializable]
    public class EquipTranscendInfoUI
    {

        //-----------------------
        // Inspector변수.
        //-----------------------

        //--------------
        // Upper
        //--------------
        public GameObject                       root;

        public UILabel                          label_EquipName;
        public UISprite                         sprite_EquipGrade;
        public UILabel                          label_EquipStat;

        public UILabel                          label_ExpPoint;
        public UILabel                          label_ExpPercent;
        public UISprite                         sprite_Gauge;

        public UILabel                          label_srcDesc;
        public UILabel                          label_SrcCount;

        public UIButtonEx                       buttonEx_Transcend;
        public UIButtonEx                       buttonEx_UnEquip;
        
        //-----------------------
        // 일반 함수.
        //-----------------------
        public void Init() 
        {
            UIUtil.SetButton( buttonEx_Transcend, true, 932106, null );
            UIUtil.SetButton( buttonEx_UnEquip,   true, 932125, null );
        }

        public void Apply(EquipBase _eqBase)
        {
            // As in the enchant panel, null hides the root before any field of _eqBase is read.
            if( null == _eqBase )
            {
                SetActive( false );

                return;
            }

            SetActive( true );

            SetEquipName( _eqBase );
            SetEquipGrade( _eqBase );
            SetEquipStat( _eqBase );


            SetGauge( _eqBase );
            SetExpPrecent( _eqBase );
            SetExpPoint( _eqBase );
            SetSrcCount( _eqBase );
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive( root, bActive );
        }

        void SetEquipName(EquipBase _eqBase)
        {
            UIUtil.SetLabel( label_EquipName, _eqBase.nameID ); 
        }

        void SetEquipGrade(EquipBase _eqBase)
        {
            Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
        }

        void SetEquipStat(EquipBase _eqBase)
        {                
            StringBuilder sb = new StringBuilder();

            int nIdx = 0;

            foreach (AddStatData data in _eqBase.equipData.addStat)
            {
                if (0 < data.statValue)
                {
                    if (0 < nIdx)
                        sb.Append(", ");

                    sb.Append(Manage.Utility.GetStringFormat(932128, Manage.Utility.GetAddStatName(data.statType), data.statValue));
                    nIdx++;
                }
            }

            UIUtil.SetLabel(label_EquipStat, sb.ToString());
        }

        void SetGauge(EquipBase _eqBase)
        {
            if( null != sprite_Gauge )
            {
                sprite_Gauge.fillAmount                 = _eqBase.expAmount;
            }
        }

        void SetExpPrecent(EquipBase _eqBase)
        {
            // Shows the raw value followed by a percent sign; for example, an expPrecent of 42
            // gives "42%".
            string expPrecentText = string.Format( "{0}%", _eqBase.expPrecent );

            UIUtil.SetLabel(label_ExpPercent, expPrecentText);
        }

        void SetExpPoint(EquipBase _eqBase)
        {
            string expPointText = Manage.Utility.GetStringFormat( 932129 , _eqBase.exp, _eqBase.partsData.maxExpPoint );

            UIUtil.SetLabel(label_ExpPoint, expPointText);
        }

        void SetSrcCount(EquipBase _eqBase)
        {

            UIUtil.SetLabel( label_srcDesc,     932136 );

            // The IsPossibleTranscend result picks both the message and its color. True gives
            // message 932137 in Lime, and false gives 932138 in Red.
            bool isPT       = Equip.Utility.IsPossibleTranscend( _eqBase.grade, _eqBase.equipType );
            UIUtil.SetLabel( label_SrcCount,    isPT ? 932137 : 932138 );


            UIUtil.SetColor( label_SrcCount,    isPT ? ContentsColorTBL.GetColor(ContentsColor.Lime) : ContentsColorTBL.GetColor(ContentsColor.Red) ); 
        }
    }

    /// <summary>
    /// Panel for set equipment. It shows the name, grade and stats like the other panels, plus the
    /// set's name and description and two EquipSetStatViewUI tiers. It keeps the equipment, owning
    /// player and set data from its latest Apply as read-only properties.
    /// </summary>
    [Serializable]
    public class EquipDetailSetInfoUI
    {
        //-----------------------
        // Inspector변수.
        //-----------------------
        public GameObject                   root;
        public UILabel              		label_EquipName;
        public UISprite             		sprite_EquipGrade;
        public UILabel              		label_EquipStat;

        public UILabel              		label_EquipSetName;
        public UILabel              		label_EquipSetDesc;

        public EquipSetStatViewUI                   uiSetStatView1;
        public EquipSetStatViewUI                   uiSetStatView2;
		public UIButtonEx           		buttonEx_DetailOk;
		public UIButtonEx           		buttonEx_UnEquip;


        //-----------------------
        // 일반 변수.
        //-----------------------
        public PlayerBase   playerBase                  { get; private set; }
        public EquipSetData setData                     { get; private set; }
        public EquipBase    equipBase                   { get; private set; }

        //-----------------------
        // 일반 함수.
        //-----------------------
        public void Init()
        {
			UIUtil.SetButton( buttonEx_DetailOk,    true, 932107, null );
			UIUtil.SetButton( buttonEx_UnEquip,     true, 932125, null );
        }

        public void Apply(EquipBase _eqBase)
        {
            if( null == _eqBase )
            {
                SetActive( false );

                return;
            }
            
            SetActive( true );

            equipBase           = _eqBase;
            // The owning player is looked up only for equipped items. For unequipped ones
            // playerBase is null, which makes both stat views draw their tier backgrounds in the
            // BG1 color.
            playerBase          = _eqBase.isEquip == true ? Manage.Utility.FindPlayerCard( _eqBase.playerUniqueID ) : null;
            // _eqBase is already known to be non-null here, so setData is a table lookup by setID.
            // The stat views still check it for null.
            setData             = _eqBase != null ? EquipSetTBL.GetData( _eqBase.setID ) : null;

            SetEquipName(_eqBase);
            SetEquipGrade(_eqBase);
            SetEquipStat(_eqBase);
            SetSetDescInfo( _eqBase );

            // Both views receive the same player and set, and each one picks its own tier from its
            // enum_SetType.
            uiSetStatView1.Apply(playerBase, setData);
            uiSetStatView2.Apply(playerBase, setData);
        } 

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive( root, bActive );
        }

        void SetEquipName(EquipBase _eqBase)
        {
            UIUtil.SetLabel( label_EquipName, _eqBase.nameID ); 
        }

        void SetEquipGrade(EquipBase _eqBase)
        {
            Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
        }

        void SetEquipStat(EquipBase _eqBase)
        {                
            StringBuilder sb = new StringBuilder();

            int nIdx = 0;

            foreach (AddStatData data in _eqBase.equipData.addStat)
            {
                if (0 < data.statValue)
                {
                    if (0 < nIdx)
                        sb.Append(", ");

                    sb.Append(Manage.Utility.GetStringFormat(932128, Manage.Utility.GetAddStatName(data.statType), data.statValue));
                    nIdx++;
                }
            }

            UIUtil.SetLabel(label_EquipStat, sb.ToString());
        }

        void SetSetDescInfo(EquipBase _eqBase)
        {
            if( null != _eqBase )
            {
                // The set name and description labels are visible only for set equipment. When the
                // set table has no entry, they stay visible with whatever text they held before.
                UIUtil.SetActive( label_EquipSetName,       _eqBase.isSetEquip );
                UIUtil.SetActive( label_EquipSetDesc,       _eqBase.isSetEquip );

                if( true == _eqBase.isSetEquip )
                {
                    EquipSetData eqSet      = EquipSetTBL.GetData( _eqBase.setID );

                    if( null != eqSet )
                    {
                        UIUtil.SetLabel( label_EquipSetName,    eqSet.nameNO );
                        UIUtil.SetLabel( label_EquipSetDesc,    eqSet.descNO );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows one tier of an equipment set: the piece count the tier needs, its stat bonus, and a
    /// highlighted background when the given player already has at least that many pieces of the
    /// set.
    /// </summary>
    [Serializable]
    public class EquipSetStatViewUI
    {
        //-----------------------
        // Enum 변수.
        //-----------------------
        public enum SetNoType : int
        {
            /// <summary>
            /// These values are used as indexes into EquipSetData.setDatas, so First reads the
            /// first tier and Secound reads the second.
            /// </summary>
            First       = 0,
            Secound,
        }

        //-----------------------
        // Inspector변수.
        //-----------------------
        public SetNoType        enum_SetType;
        public UIGrid           uiGrid;
        public UILabel          label_SetName;

        // 옵션 활성화 상태. 
        public GameObject       goRootStat1;
        public UILabel          label_Stat1;
        public UISprite         sprite_StatBG1;

        public GameObject       goRootStat2;
        public UILabel          label_Stat2;
        public UISprite         sprite_StatBG2;



        //-----------------------
        // 일반 변수.
        //-----------------------
        private EquipSetUnit    setUnit;

        //-----------------------
        // 일반 함수.
        //-----------------------
        public void Apply(PlayerBase player, EquipSetData _eqSet )
        {
            // Reset runs first, so a view whose tier is missing ends up with an empty name and
            // both stat rows hidden rather than stale content.
            Reset();

            // The tier is taken only if its index is within setDatas. Otherwise setUnit is null
            // and the view stays in its reset state; for example, a set with a single tier leaves
            // the Secound view blank.
            setUnit = _eqSet != null && (int)enum_SetType < _eqSet.setDatas.Count ? _eqSet.setDatas[(int)enum_SetType] : null;

            if( null != setUnit )
            {
                UIUtil.SetLabel( label_SetName, Manage.Utility.GetStringFormat( 932108,  _eqSet.setDatas[(int)enum_SetType].setCount ) );

                SetOption1( _eqSet );  
                
                // The player's set entry for this set decides the highlight. If the tier needs 4
                // pieces, a player whose set count is 4 or more gets AtsMpGauge on both
                // backgrounds. A count of 3, no player, or no matching set entry gives BG1.
                SetEquip setEquip = null != player ? player.equipment.GetSetEquip(_eqSet.uID) : null;
                if (null != setEquip && null != setUnit )
                {
                    UIUtil.SetColor(sprite_StatBG1, setUnit.setCount <= setEquip.setUnitData.setCount ? ContentsColorTBL.GetColor(ContentsColor.AtsMpGauge) : ContentsColorTBL.GetColor(ContentsColor.BG1));
                    UIUtil.SetColor(sprite_StatBG2, setUnit.setCount <= setEquip.setUnitData.setCount ? ContentsColorTBL.GetColor(ContentsColor.AtsMpGauge) : ContentsColorTBL.GetColor(ContentsColor.BG1));
                }
                
                else
                {
                    UIUtil.SetColor(sprite_StatBG1, ContentsColorTBL.GetColor(ContentsColor.BG1));
                    UIUtil.SetColor(sprite_StatBG2, ContentsColorTBL.GetColor(ContentsColor.BG1));
                }
            }
        }

        void Reset()
        {
            // Clears the title and hides both stat rows; in the shown code only SetOption1 turns a
            // row back on.
            UIUtil.SetLabel( label_SetName, string.Empty );
            UIUtil.SetActive( goRootStat1, false );
            UIUtil.SetActive( goRootStat2, false );

        }

        void SetOption1( EquipSetData _eqSet )
        {
            if( null != _eqSet )
            {

                // Repeats the index range check, also guarding against a null setDatas, and shows
                // the first stat row only when the tier exists.
                bool isActive = _eqSet.setDatas != null && (int)enum_SetType < _eqSet.setDatas.Count;
                UIUtil.SetActive( goRootStat1, isActive);
                if( true == isActive )
                {
                  EquipSetUnit eqSetUnit = _eqSet.setDatas[(int)enum_SetType];
					// Uses this class's own GetAddStatName mapping rather than the Manage.Utility
					// one used by the panels above.
					UIUtil.SetLabel( label_Stat1, Manage.Utility.GetStringFormat( 932127, GetAddStatName(eqSetUnit.addStats.statType), eqSetUnit.addStats.statValue ) );

                }
            }
        }

        /// <summary>
        /// Maps a stat type to its string-table name, and any type not listed returns an empty
        /// string.
        /// </summary>
        public static string GetAddStatName(AddStatType statType)
        {
            switch (statType)
            {
                case AddStatType.P_Power: return Manage.Utility.GetString(932110); 
                case AddStatType.P_Control: return Manage.Utility.GetString(932111); 
                case AddStatType.P_Movement: return Manage.Utility.GetString(932112); 
                case AddStatType.P_Speed: return Manage.Utility.GetString(932113); 
                case AddStatType.P_Stamina: return Manage.Utility.GetString(932114); 
                case AddStatType.P_Spirits: return Manage.Utility.GetString(932115); 
                case AddStatType.P_Recovery: return Manage.Utility.GetString(932116); 
                case AddStatType.B_Contact: return Manage.Utility.GetString(932117); 
                case AddStatType.B_Power: return Manage.Utility.GetString(932118); 
                case AddStatType.B_BattingEye: return Manage.Utility.GetString(932119); 
                case AddStatType.C_Speed: return Manage.Utility.GetString(932120); 
                case AddStatType.C_Defense: return Manage.Utility.GetString(932121); 
                case AddStatType.C_Throw: return Manage.Utility.GetString(932122); 
                case AddStatType.B_AllStat: return Manage.Utility.GetString(932123); 
                case AddStatType.P_AllStat: return Manage.Utility.GetString(932124);                 
                default:
                    return string.Empty;
            }
        }
    }
}
