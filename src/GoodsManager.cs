using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 상점 상품 목록 (분류별로 서버에서 다시 받는다), 연계(Chain) 상품의 진행 단계, 마켓 상품 정보.
/// </summary>
public class GoodsManager : Singleton<GoodsManager>
{
    private List<GoodsData> goods = new List<GoodsData>();
    private List<Garlania.IAP.Product> products = new List<Garlania.IAP.Product>();

    /// <summary>
    /// 마일리지 상점이 갱신될 때까지 남은 초
    /// </summary>
    public int nMileageRemainTime;

    /// <summary>
    /// 연계 상품 중 지금 살 수 있는 단계 (0 부터)
    /// </summary>
    public int chainIndex { get; private set; }
    public ExpireTimer chainTimer;

    public void AddGoods(GoodsData data)
    {
        goods.RemoveAll(x => x.goodsID == data.goodsID);
        goods.Add(data);
    }

    public void RemoveGoods(byte category)
    {
        goods.RemoveAll(x => x.btGoodsCategory == category);
    }

    public void RemoveGoods(GoodsCategory category)
    {
        RemoveGoods((byte)category);
    }

    /// <summary>
    /// 진열 순서 (order 오름차순, 같으면 상품 ID 순)
    /// </summary>
    public void SortGoods()
    {
        goods.Sort((a, b) => a.order != b.order ? a.order.CompareTo(b.order) : a.goodsID.CompareTo(b.goodsID));
    }

    public GoodsData GetGoodsData(int goodsID)
    {
        return goods.Find(x => x.goodsID == goodsID);
    }

    public List<GoodsData> GetGoodsList(GoodsCategory category)
    {
        return goods.FindAll(x => x.category == category);
    }

    public void InitChainGoods(int nowIndex, int remainTime)
    {
        chainIndex = nowIndex;
        chainTimer.Active(remainTime);
    }

    public void NextChainGoods()
    {
        ++chainIndex;
    }

    /// <summary>
    /// 지금 살 수 있는 연계 상품 (모두 샀으면 null)
    /// </summary>
    public GoodsData GetChainGoods()
    {
        List<GoodsData> chain = GetGoodsList(GoodsCategory.Chain);
        return chainIndex < chain.Count ? chain[chainIndex] : null;
    }

    /// <summary>
    /// 구매가 끝난 상품의 한정 수량을 하나 쓴다 (개인/전체 수량 한정, 무료 상품).
    /// </summary>
    public void Adjust_EventGoodsState(GoodsData data, Net.GoodsBuyData buyData)
    {
        if (data == null)
            return;

        switch (data.eventType)
        {
            case GoodsEventType.PersonalCount:
            case GoodsEventType.TotalCount:
            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
            case GoodsEventType.FreeForce:
                if (data.limitNowCount < data.limitCount)
                    ++data.limitNowCount;
                break;
        }
    }

    public void Adjust_EventGoodsState(int goodsID, Net.GoodsBuyData buyData)
    {
        Adjust_EventGoodsState(GetGoodsData(goodsID), buyData);
    }

    /// <summary>
    /// 마켓에서 받아 온 상품 정보를 넣는다.
    /// </summary>
    public void SetProducts(List<Garlania.IAP.Product> list)
    {
        products = (list != null) ? list : new List<Garlania.IAP.Product>();
    }

    /// <summary>
    /// 상품 ID (또는 마켓 상품 ID)의 마켓 정보
    /// </summary>
    public Garlania.IAP.Product ProductInfo(string pid)
    {
        return products.Find(x => x.PID == pid || x.marketPID == pid);
    }
}
