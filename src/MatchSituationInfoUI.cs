/*
 * Fills one row of a match situation record with a player's name, year, enchant, overall, position
 * and the result of a play, and colors the result by its kind. Apply is the entry point. It looks
 * the player up in PlayerTBL by the info's playerID and passes the data to the individual setters.
 * Each setter returns early when its serialized widget group or the specific widget is null, so a
 * partly wired prefab still shows what it has. A null info becomes zero enchant, zero overall and
 * GameSituationType.Max, which falls to the white default colors, while Reset writes placeholder
 * values straight into every widget.
 */
using UnityEngine;

using Card;
using Manage;

/// <summary>
/// 경기 상황 기록 정보
/// </summary>
[RequireComponent(typeof(UIDragScrollView))]
public class MatchSituationInfoUI : UIBase
{
    /// <summary>
    /// Widgets for the result cell: a fill sprite, a line sprite and the result text, all set
    /// together by SetSituation from the same type and extraValue.
    /// </summary>
    [System.Serializable]
    public class Situation
    {
        public UISprite sprite_Color = null;
        public UISprite sprite_Line = null;
        public UILabel label_Result = null;
    }

    /// <summary>
    /// These groups also carry the enum settings (year size, enchant size, position type, language)
    /// that Apply reads directly, so year, enchant and position must be assigned before Apply runs.
    /// </summary>
    [SerializeField] private Unit.UnitSub.PlayerName names = null;
    [SerializeField] private Unit.UnitSub.PlayerYear year = null;
    [SerializeField] private Unit.UnitSub.PlayerEnchant enchant = null;
    [SerializeField] private Unit.UnitSub.PlayerPosition position = null;
    [SerializeField] private Unit.UnitSub.PlayerCard cardData = null;
    [SerializeField] private Situation situation = null;

    /// <summary>
    /// Two matching color tables: Main_ tints the fill sprite and Line_ tints the line sprite. For
    /// the four RGB colors each Line_ value is a lighter shade of its Main_ counterpart, for
    /// example red 244,83,83 against 247,94,94.
    /// </summary>
    private class SituationColor
    {
        public static UIColor Main_Blue = new UIColor(121, 189, 247);               // Blue
        public static UIColor Main_Red = new UIColor(244, 83, 83);                  // Red
        public static UIColor Main_Yellow = new UIColor(255, 212, 61);              // Yellow
        public static UIColor Main_Green = new UIColor(84, 209, 125);               // Green
        public static UIColor Main_White = CustomColor.Color_06;                    // White
        public static UIColor Main_Gray = CustomColor.Color_10;

        public static UIColor Line_Blue = new UIColor(155, 209, 254);               //Blue
        public static UIColor Line_Red = new UIColor(247, 94, 94);                  //Red
        public static UIColor Line_Yellow = new UIColor(254, 224, 117);             //Yellow
        public static UIColor Line_Green = new UIColor(110, 250, 155);              //Green
        public static UIColor Line_White = CustomColor.Color_07;                    //White
        public static UIColor Line_Gray = CustomColor.Color_11;                     //Gray
    }


    public void Apply(Match.GameSituationInfo info)
    {
        // Only a positive playerID is looked up. A zero or negative id, or a null info, leaves
        // playerData null, so the name and year setters leave their labels untouched and
        // SetPosition shows PlayerPosition.Max.
        PlayerData playerData = (info != null && 0 < info.playerID) ? PlayerTBL.GetData(info.playerID) : null;

        SetPlayerName(playerData, UnitEnum.Length.Short);
        SetPlayerYear(playerData, year.enum_YearSize);
        SetPlayerEnchant(info != null ? info.enchant : 0, enchant.enum_EnchantSize);
        SetOverall(info != null ? info.overall : 0);
        // With no info, GameSituationType.Max is passed; no case in either color switch matches
        // it, so both sprites get the white default.
        SetSituation(info != null ? info.situation : Match.GameSituationType.Max, info != null ? info.extraValue : 0);
        // The whole info is passed rather than a position, because lineup mode reads info.position
        // and info.index while main-position mode reads the player's own mainPosition.
        SetPosition(info, playerData, position.enum_PosType, position.enum_Language);
    }

    //이름 셋팅
    public void SetPlayerName(PlayerData _playerData, UnitEnum.Length length = UnitEnum.Length.Short)
    {
        if (null == _playerData || null == names) return;
        if (!names.label_Name) return;

        // Any length other than Short or Full leaves the label as it was.
        switch (length)
        {
            case UnitEnum.Length.Short:
                UIUtil.SetLabel(names.label_Name, _playerData.name);
                break;
            case UnitEnum.Length.Full:
                UIUtil.SetLabel(names.label_Name, _playerData.fullName);
                break;
        }
    }

    //엔젤 연차 설정 
    public void SetPlayerYear(PlayerData _playerData, UnitEnum.Size size = UnitEnum.Size.Small)
    {
        if (null == _playerData || null == year) return;

        // The label and the background icon are set independently, so either one may be missing
        // from the prefab.
        if (null != year.label_Year)
            UIUtil.SetLabel(year.label_Year, Card.Utility.GetYearText(_playerData));

        if (null != year.sprite_YearBG)
            Card.Utility.SetCardIcon(year.sprite_YearBG, Card.Utility.GetYearIcon(_playerData, size));
    }

    /// <summary>
    /// Unlike the name and year setters, this runs without player data, so a zero enchant still
    /// sets the text, the background and both effects. The effect calls run after the group check,
    /// whether or not the label or background exists, and each one checks its own sprite.
    /// </summary>
    public void SetPlayerEnchant(int _enchant, UnitEnum.Size size = UnitEnum.Size.Small, bool isRecharter = false)
    {
        if (null == enchant) return;

        if (null != enchant.label_Enchant)
            UIUtil.SetLabel(enchant.label_Enchant, Card.Utility.GetEnchantText(_enchant));

        if (null != enchant.sprite_EnchantBG)
            Card.Utility.SetCardIcon(enchant.sprite_EnchantBG, Card.Utility.GetEnchantBG(_enchant, size), true);

        SetEffectEnchantBG(_enchant);
        SetEffectEnchantBorder(_enchant);
    }

    public void SetPosition(Match.GameSituationInfo info, PlayerData _playerData, UnitEnum.PositionType posType, UnitEnum.Language lang = UnitEnum.Language.English)
    {
        // Without info or player data the label shows the name for PlayerPosition.Max, and the
        // slot index keeps its previous text.
        if (null == info || null == _playerData)
        {
            SetPosition(PlayerPosition.Max, lang);
            return;
        }

        switch (posType)
        {
            case UnitEnum.PositionType.LineupPos:
                // Lineup mode shows the position from the match record, but any player whose
                // mainPosition is 10 or more shows as SUB. For example, mainPosition 12 with
                // info.position 3 shows SUB, and mainPosition 4 with info.position 3 shows
                // position 3.
                PlayerPosition invenPos_line = (10 <= _playerData.mainPosition) ? PlayerPosition.SUB : (PlayerPosition)info.position;
                SetPosition(invenPos_line, lang);
                // Both modes format the slot index as a batting order with bPitcher false.
                SetSlotIndex(info != null ? info.index : 0, false);
                break;
            case UnitEnum.PositionType.MainPos:
                // Main-position mode ignores info.position and casts the player's own
                // mainPosition, with the same SUB cutoff at 10.
                PlayerPosition invenPos_main = (10 <= _playerData.mainPosition) ? PlayerPosition.SUB : (PlayerPosition)_playerData.mainPosition;
                SetPosition(invenPos_main, lang);
                SetSlotIndex(info != null ? info.index : 0, false);
                break;
        }
    }
    //포지션 셋팅
    public void SetPosition(PlayerPosition _position, UnitEnum.Language lang = UnitEnum.Language.English)
    {
        if (null == position || null == position.label_Position) return;

        // A language other than English or Korean leaves the label unchanged.
        switch (lang)
        {
            case UnitEnum.Language.English:
                UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionNameENG(_position));
                break;
            case UnitEnum.Language.Korean:
                UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionName(_position));
                break;
        }
    }

    /// <summary> 순서 표시 </summary>
    public void SetSlotIndex(int slotIndex, bool bPitcher)
    {
        if (null == position || null == position.label_SlotIndex) return;

        // Card.Utility.GetBattingOrder turns the raw slot index into the displayed order text.
        UIUtil.SetLabel(position.label_SlotIndex, Card.Utility.GetBattingOrder(bPitcher, slotIndex));
    }

    //오버롤 셋팅
    public void SetOverall(int overall)
    {
        if (null == cardData || null == cardData.label_Overall) return;

        // Apply passes 0 when there is no info, so an empty row shows "0" here.
        UIUtil.SetLabel(cardData.label_Overall, overall.ToString());
    }

    //상황 셋팅
    public void SetSituation(Match.GameSituationType _res, int extraValue)
    {
        // The text, the line color and the fill color all come from the same type and extraValue
        // pair, so they always describe the same result.
        if (null == situation) return;

        if (null != situation.label_Result)
            UIUtil.SetLabel(situation.label_Result, GetResultFromSituationType(_res, extraValue));

        if (null != situation.sprite_Line)
            UIUtil.SetColor(situation.sprite_Line, GetLineColorFromSituationType(_res, extraValue));

        if (null != situation.sprite_Color)
            UIUtil.SetColor(situation.sprite_Color, GetColorFromSituationType(_res, extraValue));
    }

    /// <summary>
    /// 에인젤 엔차트 배경 이펙트
    /// </summary>
    private void SetEffectEnchantBG(int _enchant)
    {
        // The effect is attached under the background sprite's GameObject, so a row with no
        // background sprite gets no effect.
        if (null == enchant.sprite_EnchantBG) return;

        SetEffectEnchantBG(enchant.sprite_EnchantBG.gameObject, _enchant);
    }

    private void SetEffectEnchantBG(GameObject root, int _enchant)
    {
        if (null == root) return;

        // The prefab is chosen by the serialized enum_EnchantSize, not by the size argument given
        // to SetPlayerEnchant. From Apply the two agree only because Apply passes that same field.
        Unit.EffectPlayerEnchantMarkUI ei = UIUtil.GetPrefab<Unit.EffectPlayerEnchantMarkUI>(root, Card.Utility.GetEffectEnchantBG(enchant.enum_EnchantSize));
        if (null != ei)
            ei.Apply(_enchant);
    }

    /// <summary>
    /// 에인젤 엔차트 보더 이펙트
    /// </summary>
    private void SetEffectEnchantBorder(int _enchant)
    {
        if (null == enchant.sprite_EnchantBorder) return;

        SetEffectEnchantBorder(enchant.sprite_EnchantBorder.gameObject, _enchant);
    }

    private void SetEffectEnchantBorder(GameObject root, int _enchant)
    {
        if (null == root) return;

        // The border effect is also chosen by the serialized enum_EnchantSize, independent of the
        // size argument.
        Unit.EffectPlayerEnchantBorderUI ei = UIUtil.GetPrefab<Unit.EffectPlayerEnchantBorderUI>(root, Card.Utility.GetEffectEnchantBorder(enchant.enum_EnchantSize));
        if (null != ei)
            ei.Apply(_enchant);
    }

    /// <summary>
    /// Restores an empty look: dashes in the labels, the dash string as the sprite name for the
    /// year and enchant icons, "0" for overall, and white tones on the situation sprites. Unlike
    /// the setters it reads every group without a null check, so all groups must be assigned.
    /// </summary>
    public void Reset()
    {
        string str = "-";

        // 이름
        UIUtil.SetLabel(names.label_Name, str);

        // 연차
        UIUtil.SetLabel(year.label_Year, str);
        UIUtil.SetSprite(year.sprite_YearBG, str);

        // 엔차트
        UIUtil.SetLabel(enchant.label_Enchant, str);
        UIUtil.SetSprite(enchant.sprite_EnchantBG, str);

        // 포지션
        UIUtil.SetLabel(position.label_Position, str);
        UIUtil.SetLabel(position.label_SlotIndex, str);

        UIUtil.SetLabel(cardData.label_Overall, "0");

        // 상황
        UIUtil.SetLabel(situation.label_Result, str);
        UIUtil.SetColor(situation.sprite_Line, SituationColor.Main_White);
        UIUtil.SetColor(situation.sprite_Color, SituationColor.Line_White);
    }

    private string GetResultFromSituationType(Match.GameSituationType res, int extraValue = 0)
    {
        // Result text comes from the shared Unit.Utility helper; only the colors are decided in
        // this class.
        return Unit.Utility.GetResultFromSituationType(res, extraValue);
    }

    /// <summary> 상황 기록 컬러 </summary>
    private UnityEngine.Color GetColorFromSituationType(Match.GameSituationType res, int extraValue = 0)
    {
        // Fill color by result: HIT, HIT_2B, HIT_3B, BB, HBP and E are blue; HR and SF are yellow;
        // the eight cases from CS to TP are red; SB is green; CHANGE_IN and CHANGE_OUT are gray;
        // anything else is white. A positive extraValue turns the first five and SAC yellow. For
        // example, HIT with extraValue 1 is yellow and with 0 is blue, and SAC with 0 is red.
        switch (res)
        {
            case Match.GameSituationType.HIT:
            case Match.GameSituationType.HIT_2B:
            case Match.GameSituationType.HIT_3B:
            case Match.GameSituationType.BB:
            case Match.GameSituationType.HBP:
                return 0 < extraValue ? SituationColor.Main_Yellow : SituationColor.Main_Blue;
                
            case Match.GameSituationType.E:
                return SituationColor.Main_Blue;
                
            case Match.GameSituationType.HR:
            case Match.GameSituationType.SF:
                return SituationColor.Main_Yellow;
                
            case Match.GameSituationType.CS:
            case Match.GameSituationType.OOB:
            case Match.GameSituationType.PKO:
            case Match.GameSituationType.SO:
            case Match.GameSituationType.GO:
            case Match.GameSituationType.AO:
            case Match.GameSituationType.GDP:
            case Match.GameSituationType.TP:
                return SituationColor.Main_Red;
                
            case Match.GameSituationType.SAC:
                return 0 < extraValue ? SituationColor.Main_Yellow : SituationColor.Main_Red;
                
            case Match.GameSituationType.SB:
                return SituationColor.Main_Green;
                
            case Match.GameSituationType.CHANGE_IN:
            case Match.GameSituationType.CHANGE_OUT:
                return SituationColor.Main_Gray;
                
            default:
                return SituationColor.Main_White;
        }
    }

    /// <summary> 상황 기록 라인 컬러 </summary>
    private UnityEngine.Color GetLineColorFromSituationType(Match.GameSituationType res, int extraValue = 0)
    {
        // Mirrors GetColorFromSituationType case for case but returns the Line_ shades. A type
        // added to one switch needs the same placement in the other, or the fill and line colors
        // will disagree.
        switch (res)
        {
            case Match.GameSituationType.HIT:
            case Match.GameSituationType.HIT_2B:
            case Match.GameSituationType.HIT_3B:
            case Match.GameSituationType.BB:
            case Match.GameSituationType.HBP:
                return 0 < extraValue ? SituationColor.Line_Yellow : SituationColor.Line_Blue;

            case Match.GameSituationType.E:
                return SituationColor.Line_Blue;

            case Match.GameSituationType.HR:
            case Match.GameSituationType.SF:
                return SituationColor.Line_Yellow;

            case Match.GameSituationType.CS:
            case Match.GameSituationType.OOB:
            case Match.GameSituationType.PKO:
            case Match.GameSituationType.SO:
            case Match.GameSituationType.GO:
            case Match.GameSituationType.AO:
            case Match.GameSituationType.GDP:
            case Match.GameSituationType.TP:
                return SituationColor.Line_Red;

            case Match.GameSituationType.SAC:
                return 0 < extraValue ? SituationColor.Line_Yellow : SituationColor.Line_Red;

            case Match.GameSituationType.SB:
                return SituationColor.Line_Green;

            case Match.GameSituationType.CHANGE_IN:
            case Match.GameSituationType.CHANGE_OUT:
                return SituationColor.Line_Gray;

            default:
                return SituationColor.Line_White;
        }
    }

    private bool IsPitcherPosition(PlayerPosition _pos)
    {
        return PlayerPosition.P == _pos
            || PlayerPosition.SP == _pos
            || PlayerPosition.RP == _pos
            || PlayerPosition.CP == _pos;
    }

    /// <summary>
    /// This overload counts only ePP_P as a pitcher, while the PlayerPosition overload also accepts
    /// SP, RP and CP.
    /// </summary>
    private bool IsPitcherPosition(E_PLAYER_POSITION _pos)
    {
        return E_PLAYER_POSITION.ePP_P == _pos;
    }
}
