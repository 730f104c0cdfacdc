/*
 * Draws the equipment tab from lists the caller supplies and reports clicks through callbacks that
 * carry ids. Apply shows the chosen player and that player's set detail, destroys every row from
 * the previous call, then builds rows for worn pieces, free pieces and players, in that order.
 * Worn and free rows pass the piece's uniqueID to onClickUnequip or onClickEquip, and player rows
 * pass the player's uniqueID to onClickPlayer. The two tab buttons pass their TeamManageSubScene
 * type to onClickTab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment screen's own tab: the chosen player and what he wears ("button_Wear1".., a click
/// takes it off), the pieces no one wears ("button_Free1".., a click puts it on), the players to
/// choose from ("button_Player1"..), the sets he has on (EquipSetActiveDetailViewUI: each set's
/// name, pieces worn and effects), and the upgrade and uniform tabs.
/// </summary>
public class EquipManageSceneUI : UIBase
{
    [SerializeField] UILabel label_PlayerName;
    [SerializeField] UIButton button_TabUpgrade;
    [SerializeField] UIButton button_TabUniform;
    [SerializeField] GameObject goRoot_List;
    [SerializeField] EquipSetActiveDetailViewUI uiSetActiveDetail;

    /// <summary>
    /// These may be null; the row and tab handlers check before calling.
    /// </summary>
    public Action<int> onClickPlayer;
    public Action<int> onClickEquip;
    public Action<int> onClickUnequip;
    public Action<TeamManageSubScene.Type> onClickTab;

    List<GameObject> rows = new List<GameObject>();

    public override void Init()
    {
        base.Init();
        if (null != uiSetActiveDetail)
            uiSetActiveDetail.Init();
        if (null != button_TabUpgrade)
            EventDelegate.Add(button_TabUpgrade.onClick, () => { if (null != onClickTab) onClickTab(TeamManageSubScene.Type.EquipUpgrade); });
        if (null != button_TabUniform)
            EventDelegate.Add(button_TabUniform.onClick, () => { if (null != onClickTab) onClickTab(TeamManageSubScene.Type.TeamUniform); });
    }

    public void Apply(PlayerBase player, List<PlayerBase> players, List<EquipBase> wearing, List<EquipBase> free)
    {
        UIUtil.SetLabel(label_PlayerName, (null != player) ? player.name : "-");
        if (null != uiSetActiveDetail && null != player)
            uiSetActiveDetail.Apply(player);
        // The set detail shows only when a player is chosen and has at least one set; otherwise it
        // is hidden even if it kept old data.
        UIUtil.SetActive(uiSetActiveDetail, null != player && 0 < player.equipment.GetSetCount());

        foreach (GameObject row in rows)
        {
            row.SetActive(false);
            Destroy(row);
        }
        rows.Clear();

        // wearing, free and players must be non-null, and each list's row names count from 1 on
        // their own.
        for (int i = 0; i < wearing.Count; ++i)
            AddRow("button_Wear" + (i + 1), EquipText(wearing[i]), wearing[i].uniqueID, onClickUnequip);
        for (int i = 0; i < free.Count; ++i)
            AddRow("button_Free" + (i + 1), EquipText(free[i]), free[i].uniqueID, onClickEquip);
        for (int i = 0; i < players.Count; ++i)
            AddRow("button_Player" + (i + 1), players[i].name + ((players[i] == player) ? " *" : ""), players[i].uniqueID, onClickPlayer);
    }

    static string EquipText(EquipBase equip)
    {
        // A piece with nameID zero or below falls back to the name of its equip type enum. Grade
        // name B and expPrecent 40 give "name [B] 40%".
        string name = (0 < equip.nameID) ? Manage.Utility.GetString(equip.nameID) : equip.enum_EquipType.ToString();
        return string.Format("{0} [{1}] {2}%", name, equip.gradeName, equip.expPrecent);
    }

    void AddRow(string rowName, string text, int id, Action<int> onClick)
    {
        GameObject root = (null != goRoot_List) ? goRoot_List : gameObject;
        GameObject go = new GameObject(rowName);
        go.transform.SetParent(root.transform, false);
        go.AddComponent<UILabel>().text = text;
        UIButton button = go.AddComponent<UIButton>();
        // The captured onClick is the delegate held when Apply ran, so a callback assigned later
        // reaches the rows only after the next Apply.
        EventDelegate.Add(button.onClick, () => { if (null != onClick) onClick(id); });
        rows.Add(go);
    }
}
