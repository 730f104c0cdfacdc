/*
 * Wraps one PlayerBaseList as the user's card collection and keeps the inventory capacity.
 * Building, finding and removing cards go straight to the list, and the Get methods return the
 * cards that one of PlayerBaseList's filters accepts, optionally limited to one roster number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 유저가 가진 선수 카드 목록과 카드 인벤토리 크기.
/// </summary>
public class CardManager : Singleton<CardManager>
{
    public PlayerBaseList cards { get; private set; }

    /// <summary>
    /// 카드 인벤토리에 넣을 수 있는 카드 수
    /// </summary>
    public int invenCount { get; private set; }

    public CardManager()
    {
        cards = new PlayerBaseList();
    }

    public void ResetInvenCount(int count)
    {
        // Only stores the number; nothing here checks it against the current card count.
        invenCount = count;
    }

    public PlayerBase BuildCard(int uniqueID, int playerID, int enchant)
    {
        return cards.BuildCard(uniqueID, playerID, enchant);
    }

    public PlayerBase RemoveCard(int uniqueID)
    {
        // Looks the card up first, so an unknown uniqueID returns null without calling RemoveCard
        // on the list.
        PlayerBase card = cards.FindCard(uniqueID);
        return (card != null) ? cards.RemoveCard(uniqueID) : null;
    }

    public PlayerBase FindCard(int uniqueID)
    {
        return cards.FindCard(uniqueID);
    }

    public List<PlayerBase> GetPlayers() { return cards.GetPlayers(PlayerBaseList.IsPlayer); }
    public List<PlayerBase> GetBatters() { return cards.GetPlayers(PlayerBaseList.IsBatter); }
    public List<PlayerBase> GetPitchers() { return cards.GetPlayers(PlayerBaseList.IsPitcher); }

    public List<PlayerBase> GetNonRosterPlayers() { return cards.GetPlayers(PlayerBaseList.IsNonRostetPlayer); }
    public List<PlayerBase> GetNonRosterBatters() { return cards.GetPlayers(PlayerBaseList.IsNonRostetBatter); }
    public List<PlayerBase> GetNonRosterPitchers() { return cards.GetPlayers(PlayerBaseList.IsNonRostetPitcher); }

    /// <summary>
    /// 그 로스터의 라인업에 든 선수들
    /// </summary>
    public List<PlayerBase> GetRosterPlayers(int rosterNo)
    {
        return cards.GetPlayers(PlayerBaseList.IsPlayer, rosterNo);
    }
}
