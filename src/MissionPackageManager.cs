/*
 * Holds mission package products and the user's purchase state for each. AddGoodsData registers a
 * product together with its step rows. Purchase records are attached to products by UID
 * afterwards, and the received-step count is updated in place.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 미션 패키지 상품 목록과 구매 이력
/// </summary>
public class MissionPackageManager : Singleton<MissionPackageManager>
{
    public List<MissionPackageData> packageList = new List<MissionPackageData>();

    public List<MissionPackageData> GetMissionPackageList()
    {
        return packageList;
    }

    public MissionPackageData GetMissionPackageDataByUID(int uid)
    {
        return packageList.Find(x => x.UID == uid);
    }

    /// <summary>
    /// 상품을 목록에 넣고 그 단계별 미션을 테이블에서 모은다 (1 단계부터 끊길 때까지).
    /// </summary>
    public void AddGoodsData(GoodsData goods)
    {
        // Adding a product again replaces its old entry, so the list holds at most one entry per
        // goods ID.
        packageList.RemoveAll(x => x.UID == goods.goodsID);

        MissionPackageData data = new MissionPackageData();
        data.goods = goods;
        // Steps are looked up from 1 upward and stop at the first missing one, so a table with
        // steps 1, 2 and 4 collects only 1 and 2. At most 254 steps are read.
        for (byte step = 1; step < byte.MaxValue; ++step)
        {
            ShopDirectListData tbl = Singleton<ShopDirectListTBL>.Inst.GetMissionListData(goods.goodsID, step);
            if (tbl == null)
                break;
            data.lstTBLData.Add(tbl);
        }
        packageList.Add(data);
    }

    public void ClearPurchaseData()
    {
        // Only the purchase links are cleared; the products stay so a fresh purchase list can be
        // attached again.
        foreach (MissionPackageData data in packageList)
            data.purchaseData = null;
    }

    public void AddPurchaseData(PackagePurchaseData purchase)
    {
        MissionPackageData data = GetMissionPackageDataByUID(purchase.nMissionProductUID);
        // A purchase whose product UID is not in the list is dropped.
        if (data != null)
            data.purchaseData = purchase;
    }

    /// <summary>
    /// 보상을 받은 단계 수를 갱신한다.
    /// </summary>
    public void RefreshPurchaseData(int uid, byte recvCount)
    {
        MissionPackageData data = GetMissionPackageDataByUID(uid);
        if (data != null && data.purchaseData != null)
            data.purchaseData.btCurrentRecvCount = recvCount;
    }
}
