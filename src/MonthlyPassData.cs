/// <summary>
/// 월정액 상품 하나와 남은 시간(초)
/// </summary>
public class MonthlyPassData
{
    public int monthlyPassID;
    public int monthlyPassSeconds;
}
