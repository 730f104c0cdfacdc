/*
 * Extends CardUI so that the child PlayerBaseUI redraws the player each time the card is applied
 * or adjusted. The selection sprite follows SetSelected, and the condition display is passed on to
 * the child.
 */
using UnityEngine;
using Card;
using Unit;

/// <summary>
/// 선수 카드 앞면 : 자식의 PlayerBaseUI 로 선수를 그리고, 컨디션 표시와 선택 표시를 켜고 끈다.
/// </summary>
public class FrontCardItem : CardUI
{
    [SerializeField] private PlayerBaseUI unit_PlayerBase;
    [SerializeField] private UISprite sprite_Select;

    public override void Apply(PlayerBase pb = null)
    {
        base.Apply(pb);
        // With no player after the base Apply, the child keeps whatever it showed before.
        if (playerBase == null)
            return;

        if (unit_PlayerBase != null)
            unit_PlayerBase.Apply(playerBase);
    }

    public override bool Adjust(PlayerBase player)
    {
        // When the base rejects the adjustment, the child is not redrawn and false is returned.
        if (!base.Adjust(player))
            return false;

        if (unit_PlayerBase != null)
            unit_PlayerBase.Apply(playerBase);
        return true;
    }

    public override void SetSelected(bool isActive, SelectType type = SelectType.Dest)
    {
        base.SetSelected(isActive, type);
        UIUtil.SetActive(sprite_Select, isActive);
    }

    public override void SetConditionActive(bool isActive)
    {
        if (unit_PlayerBase != null)
            unit_PlayerBase.SetActiveCondition(isActive);
    }
}
