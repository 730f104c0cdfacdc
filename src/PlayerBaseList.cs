/*
 * Keeps the player cards held by the client in one list and offers lookup, removal and filtered
 * views over it. BuildCard makes a card through PlayerFactory, stamps the given unique ID on it
 * and appends it. FindCard, FindCard2CardID and RemoveCard scan the list front to back and act on
 * the first match. GetPlayers copies out the cards accepted by a dgIsEqualCard predicate,
 * optionally also requiring roster membership. The static Is... methods are ready-made predicates
 * for it that combine the pitcher test, roster membership, rental status and remainRecharter.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerBaseList
{
    public delegate bool dgIsEqualCard(PlayerBase card);

    /// <summary>
    /// Capacity never goes below 25: asking for 10 reserves 25, and the default 50 reserves 50.
    /// </summary>
    public PlayerBaseList(int capacity = 50)
    {
        cards = new List<PlayerBase>(Mathf.Max(25, capacity));
    }

    public List<PlayerBase> cards { get; private set; }

    public int cardCount { get { return cards.Count; } }

    public PlayerBase this[int index] { get { return cards[index]; } }

    // 메모리 정리
    public void Cleanup()
    {
        cards.Clear();
    }

    /// <summary>
    /// On a factory failure the error is logged, a debugger break is requested and null is returned
    /// without touching the list.
    /// </summary>
    public PlayerBase BuildCard(int uniqueID, int playerID, int enchant)
    {
        PlayerBase card = PlayerFactory.BuildNewCard(playerID, enchant, 0);
        if (card == null)
        {
            Debug.LogErrorFormat("[CARD] build is failed! ({0},{1},{2})", uniqueID, playerID, enchant);
            Debug.DebugBreak();
            return null;
        }

        // The unique ID comes from the caller, and no check is made for an ID already in the list;
        // FindCard returns whichever card with that ID comes first.
        card.uniqueID = uniqueID;
        cards.Add(card);
        return card;        
    }

    public PlayerBase RemoveCard(int uniqueID)
    {
        PlayerBase card = null;
        for (int c = 0; c < cards.Count; c++)
        {
            card = cards[c];
            if (card.uniqueID == uniqueID)
            {
                cards.Remove(card);
                break;
            }
        }
        return card;
    }

    public PlayerBase FindCard(int uniqueID)
    {
        for (int c = 0; c < cards.Count; c++)
            if (cards[c].uniqueID == uniqueID) return cards[c];
        return null;
    }

    /// <summary>
    /// Matches on playerID rather than uniqueID, so when several cards share a player the first in
    /// the list is returned.
    /// </summary>
    public PlayerBase FindCard2CardID(int playerID)
    {
        for (int c = 0; c < cards.Count; c++)
            if (cards[c].playerID == playerID) return cards[c];
        return null;
    }

    public List<PlayerBase> GetPlayers(dgIsEqualCard isEqualCard)
    {
        var ret = new List<PlayerBase>(cards.Count);
        foreach (PlayerBase card in cards)
            if (isEqualCard(card) == true) ret.Add(card);
        return ret;
    }

    /// <summary>
    /// A card is kept when the predicate accepts it and its membership in the given roster equals
    /// isInclude; passing false selects cards outside that roster.
    /// </summary>
    public List<PlayerBase> GetPlayers(dgIsEqualCard isEqualCard, int roster, bool isInclude = true)
    {
        var ret = new List<PlayerBase>(cards.Count);
        foreach (PlayerBase card in cards)
            if (isEqualCard(card) == true && isInclude == card.IsIncludeToRoster(roster)) ret.Add(card);
        return ret;
    }

    /// <summary>
    /// Accepts every card, so GetPlayers(IsPlayer) copies the whole list.
    /// </summary>
    static public bool IsPlayer(PlayerBase card)
    {
        return true;
    }
    static public bool IsBatter(PlayerBase card)
    {
        bool isPitcher = true;
        return isPitcher != card.IsPitcher() ? true : false;
    }
    static public bool IsPitcher(PlayerBase card)
    {
        bool isPitcher = true;
        return isPitcher == card.IsPitcher() ? true : false;
    }

    /// <summary>
    /// A card counts as usable while remainRecharter is above zero.
    /// </summary>
    static public bool IsUsablePlayer(PlayerBase card)
    {
        return 0 < card.remainRecharter ? true : false;
    }
    static public bool IsUsableBatter(PlayerBase card)
    {
        return 0 < card.remainRecharter && false == card.IsPitcher() ? true : false;
    }
    static public bool IsUsablePitcher(PlayerBase card)
    {
        return 0 < card.remainRecharter && true == card.IsPitcher() ? true : false;
    }
    static public bool IsRosterPlayer(PlayerBase card)
    {
        return card.IsIncludeToRoster() ? true : false;
    }

    static public bool IsRosterBatter(PlayerBase card)
    {
        return card.IsIncludeToRoster() && false == card.IsPitcher() ? true : false;
    }
    static public bool IsRosterPitcher(PlayerBase card)
    {
        return card.IsIncludeToRoster() && true == card.IsPitcher() ? true : false;
    }
    static public bool IsNonRostetPlayer(PlayerBase card)
    {
        return !card.IsIncludeToRoster() ? true : false;
    }
    static public bool IsNonRostetBatter(PlayerBase card)
    {
        return !card.IsIncludeToRoster() && false == card.IsPitcher() ? true : false;
    }
    static public bool IsNonRostetPitcher(PlayerBase card)
    {
        return !card.IsIncludeToRoster() && true == card.IsPitcher() ? true : false;
    }

    /// <summary>
    /// Rental cards must also have remainRecharter above zero; other cards pass on the batter test
    /// alone.
    /// </summary>
    static public bool IsUsableAutoOptimazerBatter(PlayerBase card)
    {
        if (true == card.isRentalCard)
            return 0 < card.remainRecharter && false == card.IsPitcher() ? true : false;

        return false == card.IsPitcher() ? true : false;
    }
    static public bool IsUsableAutoOptimazerPitcher(PlayerBase card)
    {
        if (true == card.isRentalCard)
            return 0 < card.remainRecharter && true == card.IsPitcher() ? true : false;

        return true == card.IsPitcher() ? true : false;
    }
}
