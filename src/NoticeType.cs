/// <summary>
/// 알림 표시(빨간 점)를 붙이는 곳 (서버가 보내는 종류 번호)
/// </summary>
public enum NoticeType
{
    None = 0,
    Inventory,
    Enchant,
    Collection,
    Auction,
    Roulette,
    HallofFame,
    Friend,
    DailyMission,
    NewDailyMission,
    Max
}
