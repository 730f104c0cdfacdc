using System;
using System.Collections.Generic;

/// <summary>
/// 상점 상품 하나 (서버가 보내준 목록의 한 줄). b* 필드는 받은 값 그대로이고, 같은 이름의
/// 열거형 속성으로 읽는다. 판매 종료까지 남은 초(nEndSaleTime)를 넣으면 expireTimer 가 돈다.
/// </summary>
public class GoodsData
{
    /// <summary>
    /// 한 상품이 패킷에 싣는 판매 단위 수
    /// </summary>
    public const int slotMaxCount = 4;

    public int goodsID;
    public byte btGoodsCategory;
    public byte subCategory;
    public byte btBuyMethod;
    public int itemUID;
    public int chargeID;
    public List<GoodsSlotData> slotData = new List<GoodsSlotData>();

    public byte chargeTag;
    public byte btTag;
    public string tagText = string.Empty;
    public string tagTitle = string.Empty;
    public byte btBackGround;
    public int order;
    public byte btGoodsEventType;
    public int limitCount;
    public int limitNowCount;
    public byte btGroupPurchase;
    public byte btShowData;
    public byte btPurchase;
    public byte clubLevel;

    public ExpireTimer expireTimer;

    private int endSaleTime;
    public int nEndSaleTime
    {
        get { return endSaleTime; }
        set
        {
            endSaleTime = value;
            expireTimer.Active(value);
        }
    }

    public GoodsCategory category { get { return (GoodsCategory)btGoodsCategory; } }
    public GoodsBuyMethod buyMethod { get { return (GoodsBuyMethod)btBuyMethod; } }
    public GoodsEventType eventType { get { return (GoodsEventType)btGoodsEventType; } }
    public GoodsTagType tagType { get { return (GoodsTagType)btTag; } }
    public bool isShowDate { get { return btShowData != 0; } }
}
