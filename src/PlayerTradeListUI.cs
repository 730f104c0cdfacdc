/*
 * Keeps a pooled grid of CardUI cards in a scroll view, mapped by each card's uniqueID. Init must
 * run with a pool root first, because the methods that create or remove cards return early without
 * a pool. Apply rebuilds the whole grid and selects the listed IDs. Add, Remove, Adjust and the
 * SetSelected methods then change single cards, and presses on any card are forwarded through
 * onDetail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerTradeListUI
{
    #region DELEGATES
    public dgOnUIEventArg1 onDetail;
    #endregion

    #region INSPECTOR
    [SerializeField] private UIScrollView scroll;
    [SerializeField] private UIGrid grid;

    [SerializeField] private GameObject prefab;
    private GameObjectPool pool;
    #endregion

    /// <summary>
    /// One entry per card, keyed by CardUI.uniqueID read after the card's Apply.
    /// </summary>
    private Dictionary<int, CardUI> dic = new Dictionary<int, CardUI>();// <PlayerBase UID, Card>

    /// <summary>
    /// Applied to each card as it is added. Init resets it to Vector3.one, so set it after Init.
    /// </summary>
    public Vector3 cardScale { get; set; }

    public int count { get { return (null != dic) ? dic.Count : 0; } }

    #region Inito
    public void Init(GameObject poolRoot)
    {
        // The pool is built only once, and only when both the prefab and the root exist; it starts
        // with 12 cards and grows by 12.
        if (null == pool && null != prefab && null != poolRoot)
        {
            Init_ObjPool(poolRoot);
        }

        cardScale = Vector3.one;
    }

    private void Init_ObjPool(GameObject poolRoot)
    {
        pool = GameObjectPool.MakeComponent(poolRoot, prefab, 12 /* Count */, 12 /* add count */);
    }
    #endregion

    public void Clear()
    {
        dic.Clear();

        if (null != pool)
        {
            pool.Remove(grid.gameObject);
        }
    }

    public void Apply(List<PlayerBase> datalst, List<int> lstSelectPlayer = null, CardUI.dgOnClickCard dgUID = null)
    {
        // A null list returns before Clear, so the current cards stay.
        if (null == datalst) return;

        Clear();

        Apply_RosterList(datalst, dgUID);
        if (null != lstSelectPlayer) Apply_CardSelectState(lstSelectPlayer);

        if (null != scroll)
        {
            // The view is enabled for ResetPosition and then stays on only with more than 12
            // cards; for example, 12 cards turn scrolling off.
            scroll.enabled = true;
            scroll.ResetPosition();
            scroll.enabled = (dic.Count <= 12) ? false : true;
        }
    }

    private void Apply_RosterList(List<PlayerBase> datalst, CardUI.dgOnClickCard dgUID)
    {
        if (null == pool) return;

        foreach (PlayerBase e in datalst)
        {
            GameObject go = pool.AddChild(grid.gameObject);
            if (null != go)
            {
                Apply_Card(go, e, dgUID);
            }
        }

        grid.repositionNow = true;
    }

    private void Apply_Card(GameObject go, PlayerBase pb, CardUI.dgOnClickCard dgUID)
    {
        if (null == go) return;

        CardUI cui = go.GetComponent<CardUI>();
        if (null == cui) return;

        cui.Apply(pb);
        cui.transform.localScale = cardScale;
        cui.onClickUID = dgUID;
        cui.onPressEvent = OnDetail;
        // Every card starts unselected; Apply_CardSelectState then selects the requested IDs.
        cui.SetSelected(false, Card.SelectType.Dest);

        // Dictionary.Add throws on a repeated key, so a list holding the same uniqueID twice
        // throws here. Add checks Contains first.
        dic.Add(cui.uniqueID, cui);
    }

    private void Apply_CardSelectState(List<int> lstSelectPlayer)
    {
        foreach (int e in lstSelectPlayer)
        {
            CardUI cui = null;
            // IDs with no card are ignored.
            if (dic.TryGetValue(e, out cui))
            {
                cui.SetSelected(true, Card.SelectType.Dest);
            }
        }
    }

    public void Add(PlayerBase pb, CardUI.dgOnClickCard dg = null)
    {
        // Does nothing without a pool, or when a card with this uniqueID already exists.
        if (null == pool || Contains(pb.uniqueID)) return; // 중복 예외처리.

        GameObject go = pool.AddChild(grid.gameObject);
        if (null != go)
        {
            Apply_Card(go, pb, dg);
        }
        grid.repositionNow = true;
    }

    public void Remove(int uid)
    {
        if (null == pool || !Contains(uid)) return;

        CardUI cui = FindListItem(uid);

        // The card leaves the map before its object is handed to pool.Delete.
        dic.Remove(cui.uniqueID);
        pool.Delete(cui.gameObject);
        grid.repositionNow = true;
    }

    public void Adjust(PlayerBase pb)
    {
        foreach (KeyValuePair<int, CardUI> pair in dic)
        {
            if (pair.Key == pb.uniqueID)
            {
                pair.Value.Apply(pb);
                return;
            }
        }
    }

    /// <summary>
    /// Walks every pair; the result matches a key lookup.
    /// </summary>
    private bool Contains(int uid)
    {
        foreach (KeyValuePair<int, CardUI> pair in dic)
        {
            if (pair.Key == uid)
            {
                return true;
            }
        }

        return false;
    }

    private CardUI FindListItem(int uID)
    {
        foreach (KeyValuePair<int, CardUI> pair in dic)
        {
            if (pair.Key == uID)
            {
                return pair.Value;
            }
        }

        return null;
    }

    #region SELECT
    /// <summary>
    /// An unknown ID changes nothing.
    /// </summary>
    public void SetSelected(int uid, bool active)
    {
        foreach (KeyValuePair<int, CardUI> pair in dic)
        {
            if (pair.Key == uid)
            {
                pair.Value.SetSelected(active, Card.SelectType.Dest);
                return;
            }
        }
    }

    public void SetSelectedAll(bool active)
    {
        foreach (KeyValuePair<int, CardUI> pair in dic)
        {
            pair.Value.SetSelected(active, Card.SelectType.Dest);
        }
    }
    #endregion

    private void OnDetail(int id)
    {
        if (null != onDetail)
        {
            onDetail(id);
        }
    }
}
