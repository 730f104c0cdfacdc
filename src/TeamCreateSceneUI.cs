/*
 * Builds the team creation screen for the current step. In the team choice step it makes one
 * clickable label per choosable team; in the name step it shows the name input with its check and
 * create buttons instead. Clicks are forwarded through the onSelectTeam, onCheckName and onCreate
 * callbacks set by the owner, and the owner reports the name check back through SetResult.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team creation screen: the teams to choose from ("button_Team1"..), then the name input
/// ("input_TeamName") with its check and create buttons and the check's result.
/// </summary>
public class TeamCreateSceneUI : UIBase
{
    [SerializeField] UILabel label_Step;
    [SerializeField] UILabel label_Team;
    [SerializeField] UILabel label_Result;
    [SerializeField] UIInput input_TeamName;
    [SerializeField] UIButton button_Check;
    [SerializeField] UIButton button_Create;
    [SerializeField] GameObject goRoot_List;

    public Action<int> onSelectTeam;
    public Action<string> onCheckName;
    public Action onCreate;

    List<GameObject> rows = new List<GameObject>();

    public override void Init()
    {
        base.Init();
        if (null != button_Check)
            EventDelegate.Add(button_Check.onClick, () => { if (null != onCheckName) onCheckName(null != input_TeamName ? input_TeamName.value : string.Empty); });
        if (null != button_Create)
            EventDelegate.Add(button_Create.onClick, () => { if (null != onCreate) onCreate(); });
    }

    public void Apply(TeamCreateScene.Step step, List<TeamGroupData> teams, int teamNo)
    {
        UIUtil.SetLabel(label_Step, step.ToString());

        // Rows from the previous Apply are removed first so repeated calls don't stack buttons;
        // SetActive(false) hides each row at once because Destroy takes effect only later in the
        // frame.
        foreach (GameObject row in rows)
        {
            row.SetActive(false);
            Destroy(row);
        }
        rows.Clear();

        bool isName = TeamCreateScene.Step.TeamName == step;
        UIUtil.SetActive(input_TeamName, isName);
        UIUtil.SetActive(button_Check, isName);
        UIUtil.SetActive(button_Create, isName);
        UIUtil.SetLabel(label_Result, string.Empty);

        // A teamNo of 0 or less means no team is chosen yet, which shows "-".
        TeamGroupData selected = (0 < teamNo) ? TeamGroupTBL.GetData(teamNo) : null;
        UIUtil.SetLabel(label_Team, (null != selected) ? Manage.Utility.GetString(selected.teamNameFullNo) : "-");
        if (isName)
            return;

        GameObject root = (null != goRoot_List) ? goRoot_List : gameObject;
        for (int i = 0; i < teams.Count; ++i)
        {
            // 고를 수 없는 팀(올스타)은 빼고
            if (!teams[i].teamChageable)
                continue;
            // Copied into a local so each click handler captures its own team number.
            int no = teams[i].teamGroupNo;
            // Names use the list index plus one, so skipped teams leave gaps in the numbering.
            GameObject go = new GameObject("button_Team" + (i + 1));
            go.transform.SetParent(root.transform, false);
            go.AddComponent<UILabel>().text = Manage.Utility.GetString(teams[i].teamNameFullNo);
            EventDelegate.Add(go.AddComponent<UIButton>().onClick, () => { if (null != onSelectTeam) onSelectTeam(no); });
            rows.Add(go);
        }
    }

    public void SetResult(bool ok)
    {
        UIUtil.SetLabel(label_Result, ok ? "OK" : "NG");
    }
}
