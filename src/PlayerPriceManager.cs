/*
 * Caches player prices on the client, keyed by player ID and enchant level, with an ExpireTimer on
 * each entry. Add inserts a price or refreshes the stored entry in place, and Get answers 0 for
 * anything not cached. Before a request, Checking prunes the cache once it has grown to 500
 * entries. It then strikes from the caller's key list every key already cached, and returns true
 * when nothing remains to fetch. MakeKeyList builds such a list from collection card info, and
 * PriceComparer supplies key equality and hashing for the dictionary.
 */
using System.Collections.Generic;
using System;

public struct PriceKey
{
    public int playerID;
    public int enchant;

    public PriceKey(int playerID, int enchant) { this.playerID = playerID; this.enchant = enchant; }
    public void Set(int playerID, int enchant) { this.playerID = playerID; this.enchant = enchant;}
}

public class PlayerPrice
{
    public int playerID;
    public int enchant;
    public long price;
    public ExpireTimer expireTimer = new ExpireTimer();
    

    public PlayerPrice(int playerID, int enchant, long price, int remainSec)
    {
        Set(playerID, enchant, price, remainSec);
    }

    public void Set(int playerID, int enchant, long price, int remainSec)
    {
        this.playerID = playerID;
        this.enchant = enchant;
        this.price = price;
        this.expireTimer.Active(remainSec);
    }

    public void Set(PlayerPrice price)
    {
        this.Set(price.playerID, price.enchant, price.price, price.expireTimer.seconds);
    }
}

public class PlayerPriceManager : Singleton<PlayerPriceManager>
{
    public Dictionary<PriceKey, PlayerPrice> dicPrices = new Dictionary<PriceKey, PlayerPrice>(new PriceComparer());

    public static List<PriceKey> MakeKeyList(CollectionData data)
    {
        // Returns null when either the data or its card info is null.
        var lstInfo = (null != data) ? data.GetCardInfo() : null;
        if (null == lstInfo) return null;

        List<PriceKey> lstKey = new List<PriceKey>(lstInfo.Count);
        for (int i = 0; i < lstInfo.Count; ++i)
        {
            lstKey.Add(new PriceKey(lstInfo[i].CardUID, lstInfo[i].CardEnchantValue));
        }
        return lstKey;
    }

    private int cleanCount { get { return 500; } }

    public void Add(PlayerPrice priceInfo)
    {
        var key = new PriceKey(priceInfo.playerID, priceInfo.enchant);
        if (false == dicPrices.ContainsKey(key))
        {
            dicPrices.Add(key, priceInfo);
        }
        else
        {
            // The stored object stays in the dictionary; its fields are overwritten and its timer
            // is rearmed with the incoming entry's seconds.
            dicPrices[key].Set(priceInfo);
        }        
    }

    public long Get(PriceKey key)
    {
        // A missing key yields 0, the same as a cached price of 0.
        if (0 >= dicPrices.Count) return 0;
        if (false == dicPrices.ContainsKey(key)) return 0;
        return dicPrices[key].price;
    }

    public long Get(int playerID, byte enchant)
    {
        return Get(new PriceKey(playerID, enchant));
    }

    public void Clean()
    {
        var lstExpired = new List<PriceKey>();
        // Expired keys are gathered first because a Dictionary cannot be changed while it is
        // enumerated.
        foreach (var findIdx in dicPrices)
        {
            if (true == findIdx.Value.expireTimer.isExpire)
                lstExpired.Add(findIdx.Key);
        }
        foreach (var key in lstExpired)
            dicPrices.Remove(key);

        // If 500 or more unexpired entries remain, the whole cache is dropped.
        if (cleanCount <= dicPrices.Count) Clear();
    }

    public void Clear()
    {
        dicPrices.Clear();
    }

    public bool Checking(ref List<PriceKey> lstReq)
    {
        // Dictionary 체크
        if (cleanCount <= dicPrices.Count) Clean();

        // 리스트 체크
        if (null != lstReq)
        {
            // Walking backwards keeps RemoveAt from skipping the element after each removal.
            // Example: requesting A, B, C with A cached leaves B, C and returns false.
            for (int i = lstReq.Count - 1; i >= 0; --i)
            {
                if (dicPrices.ContainsKey(lstReq[i]))
                    lstReq.RemoveAt(i);
            }
        }

        return (null == lstReq || 0 >= lstReq.Count) ? true : false;
    }

    public class PriceComparer : IEqualityComparer<PriceKey>
    {
        bool IEqualityComparer<PriceKey>.Equals(PriceKey lhs, PriceKey rhs)
        {
            if (lhs.playerID == rhs.playerID && lhs.enchant == rhs.enchant)
                 return true;
            return false;
        }
        int IEqualityComparer<PriceKey>.GetHashCode(PriceKey obj)
        {
            // XOR of the two fields, e.g. player 7 at enchant 3 hashes to 4. Keys that collide,
            // such as (1,1) and (2,2), are still told apart by Equals.
            return (obj.playerID ^ obj.enchant).GetHashCode();
        }
    }
}
