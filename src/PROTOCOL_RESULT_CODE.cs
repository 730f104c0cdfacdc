// 트레이드 제안 packet 결과 코드 (GProtocol.TradeTraining).
public enum PROTOCOL_RESULT_CODE : byte
{
    NET_RESULT_OK = 0,
    TRADESTECK_SUCCESS,
    NET_RESULT_RESET_SUCCESS = 1,       // offer check: the offers wait (the trade screen shows codes 1 and 2)
    NET_RESULT_TRADE_COUNTNOT = 2,
    NET_RESULT_OFFER_COOLTIME,
    NET_RESULT_OFFER_COOLTIME_RESET,
    NET_RESULT_RESET_OPEN,
}
