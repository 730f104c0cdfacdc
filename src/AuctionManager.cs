using System;
using System.Collections.Generic;
using UnityEngine;
using Auction;

/// <summary>
/// 거래소: 로비 정보, 구매 목록(전체/관심 선수), 구매 기록, 등록(판매) 기록과 대금, 등록 수.
/// 관심 선수는 favoriteInfo.lstPlayerID 에 있다.
/// </summary>
public class AuctionManager : Singleton<AuctionManager>
{
    public LobbyInfo lobbyInfo = new LobbyInfo();
    public RecruitInfo recruitInfo = new RecruitInfo();
    public RecruitInfo favoriteInfo = new RecruitInfo();
    public RecruitRecord recruitRecord = new RecruitRecord();
    public RegistRecord registRecord = new RegistRecord();
    public RegistReward registReward = new RegistReward();

    /// <summary>
    /// 등록 화면 전체의 정보 (타임세일 이벤트 여부): 등록 기록과 같이 받는다.
    /// </summary>
    public RegistRecord registInfo { get { return registRecord; } }

    public int registCount = 0;
    public int registCountMax = 0;

    /// <summary>
    /// 등록 준비 중인 카드의 uID
    /// </summary>
    public int registUID = 0;

    #region 관심 선수

    public bool IsFavorite(int playerID)
    {
        return favoriteInfo.lstPlayerID.Contains(playerID);
    }

    public void AddFavorite(int playerID)
    {
        if (!IsFavorite(playerID))
            favoriteInfo.lstPlayerID.Add(playerID);
    }

    public void RemoveFavorite(int playerID)
    {
        favoriteInfo.RemovePlayerID(playerID);
    }

    #endregion

    #region 정렬

    /// <summary>
    /// 비싼 순
    /// </summary>
    public int CompareByPrice_Down(DefaultInfo left, DefaultInfo right)
    {
        return right.price.CompareTo(left.price);
    }

    /// <summary>
    /// 강화 단계 순, 같으면 싼 순
    /// </summary>
    public int MultyCompareByEnchantPrice(DefaultInfo left, DefaultInfo right)
    {
        int result = left.enchant.CompareTo(right.enchant);
        if (result != 0)
            return result;
        return left.price.CompareTo(right.price);
    }

    /// <summary>
    /// 판매 완료(대금 수령 대기), 유찰, 판매중 순, 같으면 등록 순 (거래번호)
    /// </summary>
    public int MultyCompareByRegist(DefaultRegistInfo left, DefaultRegistInfo right)
    {
        int result = RegistOrder(left.stat).CompareTo(RegistOrder(right.stat));
        if (result != 0)
            return result;
        return left.defInfo.tradeNo.CompareTo(right.defInfo.tradeNo);
    }

    static int RegistOrder(AuctionRegistState stat)
    {
        switch (stat)
        {
            case AuctionRegistState.Sold: return 0;
            case AuctionRegistState.Failed: return 1;
        }
        return 2;
    }

    #endregion

    /// <summary>
    /// 등록 기록의 매물을 카드로 (가격은 등록가)
    /// </summary>
    public PlayerBase FindRegistPlayerByTradeNo(long tradeNo)
    {
        DefaultRegistInfo info = registRecord.Find(tradeNo);
        if (info == null)
            return null;

        PlayerBase player = PlayerFactory.BuildNewCard(info.defInfo.playerID, info.defInfo.enchant, 0);
        if (player != null)
            player.price = info.defInfo.price;
        return player;
    }

    /// <summary>
    /// 판매 완료된 매물의 거래번호들 (대금 수령 요청)
    /// </summary>
    public List<long> GetSoldTradeNoList()
    {
        List<long> lst = new List<long>();
        foreach (DefaultRegistInfo info in registRecord.lstRecordInfo)
        {
            if (info.stat == AuctionRegistState.Sold)
                lst.Add(info.defInfo.tradeNo);
        }
        return lst;
    }
}
