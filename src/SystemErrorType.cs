/// <summary>
/// 결과의 분류 (Net.Result 의 server 자리). INTERNAL 은 클라이언트가 응답을 읽다가 판정한 오류로,
/// 코드는 CustomErrorType 에 있다. 상점 구매 응답의 결과 바이트도 이 값을 쓴다.
/// </summary>
public enum SystemErrorType : ushort
{
    INTERNAL = 0,

    // 상점 구매 결과 (A_SHOP_BUY_ITEM): 잔액은 성공처럼 반영한다.
    SHOP_ITEM_OPTION_NOT_FOUND = 21,
    ALREADY_HAVE_COMEBACK_PAKAGE_ITEM = 22,
}
