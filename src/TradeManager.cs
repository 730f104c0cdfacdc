/*
 * Plain data holders for trade offers, the player's trade match info, and training slots and
 * items. None of them has any behaviour.
 */
using System.Collections.Generic;

//-----------------------------------------------------------------------------------------------
// 자유계약 거래제시
//-----------------------------------------------------------------------------------------------
public class TradeSuggestData
{
    public byte btOfferIndex;
    public byte btOfferType;
    /// <summary>
    /// Money amounts are held as long, like playerPrice.
    /// </summary>
    public long nObtainMoney;
    public int nPlayerUID;
    public long playerPrice;
}

//-----------------------------------------------------------------------------------------------
// 자유계약 거래정보 (내 매치 정보)
//-----------------------------------------------------------------------------------------------
public class TradeInfo
{
    /// <summary>
    /// Both flags start false until set.
    /// </summary>
    public bool IsUpOffer = false;
    public bool IsUpOverall = false;
    public int league;                   // 리그
    public int division;                 // 디비전
    /// <summary>
    /// Null until assigned, so readers must check it.
    /// </summary>
    public List<TradeMatData> listMatData = null;
}

public class TradeMatData
{
    public int playerID;
    public int enchantValue;
}

//-----------------------------------------------------------------------------------------------
// 특별훈련
//-----------------------------------------------------------------------------------------------
public class TraningData
{
    public int slotNo;
    public int playerID;
    public int enchatStep;
    public int trainingStep;
}

public class TraningItem
{
    public int itemID;
    public int itemCount;
}

public class TraningHourCurtailment
{
    public int slotNo;
    public int playerID;
    public int enchatStep;
    public int trainingStep;
    /// <summary>
    /// Null by default.
    /// </summary>
    public List<TraningItem> hourCurtailment;
}
