/// <summary>
/// 인앱 결제 확인 응답의 실패 코드 (0 은 성공).
/// </summary>
public enum IAPErrorCode : byte
{
    UnablePurchase = 1,
    PurchaseOverflow = 2,
    FenretoIAP_Maintance = 3,
}
