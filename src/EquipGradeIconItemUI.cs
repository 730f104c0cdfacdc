/*
 * Draws one equipment slot icon from an EquipUnit: a grade-colored sprite, a decoration tint, an
 * icon sprite chosen by equipment type, and a grade letter. Apply runs the four setters in a fixed
 * order, and each one handles a null EquipUnit on its own, so the parent only supplies data and
 * decides when to redraw. The icon is drawn at full brightness when the item's set appears in the
 * supplied list and is grayed out otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

///
/// @brief		
///				특정 장비 이미지 표시
///				디자인팀 어색한 구조에 따른 유연성 확보를 위해
///				Parent에서 모든 연출, 로직을 관리하고
///				그에 따른 UI만 그리는 방식으로 제작.
///
public class EquipGradeIconItemUI : UIBase
{
    //----------------
    // inspector 변수
    //----------------
    [SerializeField]
    private UISprite                        sprite_EquipIcon;

    [SerializeField]
    private UISprite                        sprite_Deco;

    [SerializeField]
    private UISprite                        sprite_Grade;

    [SerializeField]
    private UILabel                         label_Grade;

    //----------------
    // function
    //----------------
    public void Apply(List<SetEquip> sets, EquipUnit equipUnit)
    {
        SetGrade(equipUnit);
        SetDeco(equipUnit);     
        SetEquipIcon(sets, equipUnit);
        SetGradeName(equipUnit);
    }

    /// <summary>
    /// 아이콘 없을때 
    /// </summary>
    void SetDeco(EquipUnit equipUnit)
    {
        // The grade tint goes on the decoration only when no icon sprite is assigned. Whenever an
        // icon sprite exists, or the unit is null, the decoration is reset to White.
        if( null != equipUnit && null == sprite_EquipIcon )
        {            
            UIUtil.SetColor(sprite_Deco, GetDecoColor(equipUnit.equipData.grade));
        }

        else
        {
            UIUtil.SetColor(sprite_Deco, ContentsColorTBL.GetColor(ContentsColor.White));
        }
    }

    Color GetDecoColor(int grade)
    {
        // Grades 1 to 5 each have a fixed color, and any other grade falls back to the table's
        // White.
        switch (grade)
        {
            case 1: return new Color32(103, 53, 42, 255); 
            case 2: return new Color32(125, 125, 125, 255);
            case 3: return new Color32(176, 129, 0, 255);  
            case 4: return new Color32(11, 108, 194, 255);
            case 5: return new Color32(154, 0, 0, 255);        
            default:
                return ContentsColorTBL.GetColor(ContentsColor.White);
        }
    }

    void SetGrade( EquipUnit equipUnit )
    {
        if( null != equipUnit )
        {
            UIUtil.SetColor(sprite_Grade, GetGradeColor(equipUnit.equipData.grade));
        }

        else
        {
            UIUtil.SetColor(sprite_Grade, ContentsColorTBL.GetColor(ContentsColor.White));
        }
    }

    Color GetGradeColor( int grade )
    {
        // Uses the same 1-to-5 grade scale as GetDecoColor, with a separate palette for the grade
        // sprite.
        switch (grade)
        {
            case 1: return new Color32(134, 81, 69, 255);
            case 2: return new Color32(194, 194, 194, 255);
            case 3: return new Color32(217, 194, 63, 255);
            case 4: return new Color32(16, 161, 224, 255);
            case 5: return new Color32(255, 140, 131, 255);
            default:
                return ContentsColorTBL.GetColor(ContentsColor.White);
        }        
    }

    void SetEquipIcon(List<SetEquip> sets ,EquipUnit equipUnit)
    {
        if ( null != equipUnit )
        {          
            // The sprite name depends only on the equipment type, and the tint depends on set
            // membership. A null unit gets the sprite name "-" and keeps its previous tint.
            UIUtil.SetSprite( sprite_EquipIcon, GetIconSprite( equipUnit.equipData.enum_EquipType ), true );
            UIUtil.SetColor( sprite_EquipIcon, IsSetActive(sets, equipUnit) ? ContentsColorTBL.GetColor(ContentsColor.WhiteFF) : ContentsColorTBL.GetColor(ContentsColor.GrayA0) );
        }

        else
        {
            UIUtil.SetSprite( sprite_EquipIcon, "-", true );
        }
    }

    bool IsSetActive(List<SetEquip> sets, EquipUnit equipUnit)
    {
        // A linear scan that matches by setID; sets is enumerated without a null check. For
        // example, a unit with setID 7 and sets with IDs 3 and 7 returns true.
        foreach( SetEquip set in sets)
        {
            if(set.setID == equipUnit.setID)
            {
                return true;
            }
        }
        return false;
    }

    string GetIconSprite(EquipType type)
    {
        // Several batter and pitcher types share one icon; for example, both goggles types use
        // TM_ICON_001. An unlisted type logs an error and returns an empty sprite name.
        switch( type )
        {
            case EquipType.BatterGoggles:       
            case EquipType.PitcherGoggles:      return "TM_ICON_001";
            case EquipType.BatterGlove:			return "TM_ICON_002"; 
            case EquipType.BatterDefGlove:
            case EquipType.PitcherGlove:		return "TM_ICON_003"; 
            case EquipType.Bat:					return "TM_ICON_004"; 
            case EquipType.PitcherRosinbag:     return "TM_ICON_005"; 
            case EquipType.ElbowGuard:
            case EquipType.AnkleGuard:
            case EquipType.BatterGuard:	        return "TM_ICON_006"; 
            case EquipType.BatterSpikes:
            case EquipType.PitcherSpikes:       return "TM_ICON_007"; 
            case EquipType.PitcherBubblegum:    return "TM_ICON_009"; 
            case EquipType.BatterNecklace:      
            case EquipType.PitcherNecklace:           return "TM_ICON_010";

            default:
                Debug.LogErrorFormat( "ERROR  getIconSprite{0}", type);
                return string.Empty;
        }
    }

    void SetGradeName(EquipUnit equipUnit)
    {
        // A null unit or missing equipData leaves the label with its previous text.
        if( null != equipUnit && null != equipUnit.equipData )
        {
            UIUtil.SetLabel( label_Grade, GetGradeName(equipUnit.equipData.grade) );
        }
    }

    string GetGradeName(int grade)
    {
        // For example, grade 4 gives "S", grade 5 gives "SS", and anything outside 1 to 5 gives an
        // empty label.
        switch (grade)
        {
            case 1:     return "C";
            case 2:     return "B";
            case 3:     return "A";
            case 4:     return "S";
            case 5:     return "SS";    
            default:    return  string.Empty; 
        }
    }
}
