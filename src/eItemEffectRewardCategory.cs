/// <summary>
/// Item effect categories gathered as rewards (values of ITEM_EFFECT_CATEGORY).
/// </summary>
public enum eItemEffectRewardCategory
{
	EXP_UP_PLAYER = (int)ITEM_EFFECT_CATEGORY.ExpItem,
}
