using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The roster screen: the roster's lineup in order (batting order or pitchers), then the players
/// out of the lineup, each row a button; a batter's row holds his position's button; the picked
/// player is marked. Buttons choose the roster, the pitcher or batter lineup, run the optimizer,
/// show the team decks, and open the other team manage screens.
/// </summary>
public class TeamManageRosterSceneUI : UIBase
{
    [SerializeField] UILabel label_Roster;
    [SerializeField] UILabel label_LineupType;
    [SerializeField] UIButton button_Roster1;
    [SerializeField] UIButton button_Roster2;
    [SerializeField] UIButton button_Pitcher;
    [SerializeField] UIButton button_Batter;
    [SerializeField] UIButton button_Optimize;
    [SerializeField] UIButton button_TeamDeck;
    [SerializeField] UIButton button_Equip;
    [SerializeField] UIButton button_Uniform;
    [SerializeField] UIButton button_Enchant;
    [SerializeField] UIButton button_Trade;
    [SerializeField] UIButton button_Training;
    [SerializeField] GameObject goRoot_List;

    public Action<int> onClickPlayer;
    public Action<int> onClickPosition;
    public Action onClickTeamDeck;
    public Action<int> onClickDeck;
    public Action onClickOptimize;
    public Action<int> onClickRoster;
    public Action<bool> onClickLineupType;
    public Action<TeamManageSubScene.Type> onClickMenu;

    List<GameObject> rows = new List<GameObject>();

    public override void Init()
    {
        base.Init();
        AddClick(button_Roster1, () => { if (null != onClickRoster) onClickRoster(1); });
        AddClick(button_Roster2, () => { if (null != onClickRoster) onClickRoster(2); });
        AddClick(button_Pitcher, () => { if (null != onClickLineupType) onClickLineupType(true); });
        AddClick(button_Batter, () => { if (null != onClickLineupType) onClickLineupType(false); });
        AddClick(button_Optimize, () => { if (null != onClickOptimize) onClickOptimize(); });
        AddClick(button_TeamDeck, () => { if (null != onClickTeamDeck) onClickTeamDeck(); });
        AddClick(button_Equip, () => OnMenu(TeamManageSubScene.Type.EquipManage));
        AddClick(button_Uniform, () => OnMenu(TeamManageSubScene.Type.TeamUniform));
        AddClick(button_Enchant, () => OnMenu(TeamManageSubScene.Type.PlayerEnchant));
        AddClick(button_Trade, () => OnMenu(TeamManageSubScene.Type.PlayerTrade));
        AddClick(button_Training, () => OnMenu(TeamManageSubScene.Type.Training));
    }

    static void AddClick(UIButton button, EventDelegate.Callback call)
    {
        if (null != button)
            EventDelegate.Add(button.onClick, call);
    }

    void OnMenu(TeamManageSubScene.Type type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onClickMenu)
            onClickMenu(type);
    }

    /// <summary>
    /// Rows "button_Lineup1".. show "order. position name" for the lineup (a batter's row holds
    /// "button_Position1".., his position), rows "button_Bench1".. the players out of it; the
    /// picked one ends with " *".
    /// </summary>
    public void Apply(int rosterNo, bool isPitcher, List<PlayerBase> lineup, List<PlayerBase> others, PlayerBase picked)
    {
        ClearRows(rosterNo, isPitcher ? "PITCHER" : "BATTER");

        for (int i = 0; i < lineup.Count; ++i)
        {
            PlayerBase p = lineup[i];
            PlayerPosition pos = isPitcher ? p.pitcherPosition : p.batterPosition;
            GameObject row = AddRow(root, "button_Lineup" + (i + 1), Mark(string.Format("{0}. {1} {2}", i + 1, pos, p.name), p == picked), p.uniqueID, onClickPlayer);
            if (!isPitcher)
                AddRow(row, "button_Position" + (i + 1), pos.ToString(), p.uniqueID, onClickPosition);
        }
        for (int i = 0; i < others.Count; ++i)
        {
            PlayerBase p = others[i];
            AddRow(root, "button_Bench" + (i + 1), Mark(string.Format("- {0} ({1})", p.name, p.uniqueID), p == picked), p.uniqueID, onClickPlayer);
        }
    }

    /// <summary>
    /// The team deck view: rows "button_Deck1".. show "name [grade] count held/not held", the
    /// decks registered on the roster ending with " *"; "label_TeamDeck" their names.
    /// </summary>
    public void ApplyTeamDeck(int rosterNo, TeamDeck.IDs ids, List<TeamDeckData> decks)
    {
        ClearRows(rosterNo, "TEAM DECK");

        AddRow(root, "label_TeamDeck", Manage.Utility.GetTeamDeckName(ids), 0, null);
        for (int i = 0; i < decks.Count; ++i)
        {
            TeamDeckData d = decks[i];
            string text = string.Format("{0} [{1}] {2} {3}", Manage.Utility.GetString(d.stringNo), d.deckGrade, d.deckTerms.count, d.usableDeck ? "O" : "X");
            AddRow(root, "button_Deck" + (i + 1), Mark(text, ids[d.groupType] == d.uID), d.uID, onClickDeck);
        }
    }

    GameObject root { get { return (null != goRoot_List) ? goRoot_List : gameObject; } }

    static string Mark(string text, bool picked)
    {
        return picked ? text + " *" : text;
    }

    void ClearRows(int rosterNo, string type)
    {
        UIUtil.SetLabel(label_Roster, string.Format("ROSTER {0}", rosterNo));
        UIUtil.SetLabel(label_LineupType, type);

        foreach (GameObject row in rows)
        {
            row.SetActive(false);
            Destroy(row);
        }
        rows.Clear();
    }

    GameObject AddRow(GameObject parent, string rowName, string text, int id, Action<int> onClick)
    {
        GameObject go = new GameObject(rowName);
        go.transform.SetParent(parent.transform, false);
        go.AddComponent<UILabel>().text = text;
        if (null != onClick)
            EventDelegate.Add(go.AddComponent<UIButton>().onClick, () => onClick(id));
        rows.Add(go);
        return go;
    }
}
