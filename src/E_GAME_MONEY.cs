/// <summary>
/// 게임 재화 종류: 포인트(골드), 캐쉬, 마일리지
/// </summary>
public enum E_GAME_MONEY
{
    eGM_POINT = 0,
    eGM_CASH,
    eGM_MILEAGE,

    GOLD = eGM_POINT,
}
