/// <summary>
/// 상품의 판매 단위 하나: 수량, 판매가/정가, 보너스 아이템
/// </summary>
public class GoodsSlotData
{
    public int saleCount;
    public int salePrice;
    public int realPrice;
    public int bonusItemUID;
    public int bonusCount;
}
