using System;
using System.Collections.Generic;

/// <summary>
/// 미션 패키지 상품 하나: 상점 상품 정보, 단계별 미션(ShopDirectListTBL 의 줄), 산 뒤의 진행.
/// </summary>
public class MissionPackageData
{
    public GoodsData goods;
    public List<ShopDirectListData> lstTBLData = new List<ShopDirectListData>();
    public PackagePurchaseData purchaseData;

    public int UID { get { return goods != null ? goods.goodsID : 0; } }

    public bool isPurchased { get { return purchaseData != null && purchaseData.isPurchased; } }

    /// <summary>
    /// 모든 단계의 보상을 받았는지
    /// </summary>
    public bool isCompletedMission
    {
        get { return isPurchased && 0 < lstTBLData.Count && lstTBLData.Count <= purchaseData.btCurrentRecvCount; }
    }
}
