/// <summary>
/// 아이템 효과 분류 (ItemTBL 의 itemEffectCategory)
/// </summary>
public enum ITEM_EFFECT_CATEGORY
{
    /// <summary>
    /// Values come in blocks of ten by kind; the numbers between the blocks are unused.
    /// </summary>
    None = 0,
    GameMoney = 1,
    Cash = 2,
    Mileage = 3,
    GameMoneyPack = 4,
    CPIFreeCash = 5,
    PlayerPack = 10,
    PlayerPiece = 11,
    PieceBox = 12,
    SkillPack = 13,
    UserPack = 14,
    Package = 15,
    PlayerEquip = 20,
    EquipUpgradeItem = 21,
    EquipExpUpItem = 22,
    Uniform = 30,
    UniformBuff = 31,
    TeamChange = 32,
    Condition = 40,
    StaminaItem = 41,
    ExpItem = 42,
    Trainer = 43,
    TraiingHelpItem = 44,
    QuickTicket = 50,
    VersusTicket = 51,
    HomerunTicket = 52,
    RouletteGoldItem = 60,
    RouletteCashItem = 61,
}
