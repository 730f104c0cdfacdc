using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Team creation for a new user: sub scene 0 chooses the team (its default players come with it)
/// and plays the in-game tutorial with it, whose end brings the user to sub scene 1, the name. A
/// name the code refuses (empty, longer than maxNameLength) is turned down before it is sent; the
/// server's check must pass before the team is created. After the creation the user's data loads
/// again and the main menu opens.
/// </summary>
public class TeamCreateScene : SceneRoot<TeamCreateSceneProtocol, TeamCreateSceneUI>
{
    public const int maxNameLength = 12;

    public enum Step
    {
        SelectTeam = 0,
        TeamName = 1,
    }

    public TeamCreateManager createMgr { get { return Singleton<TeamCreateManager>.Inst; } }

    public Step step { get; private set; }
    public string checkedName { get; private set; }
    bool isCreating;

    void Update()
    {
        // 생성 뒤 데이터 로드가 끝나면 메인 메뉴로
        if (isCreating && Net.GServer.isLogin)
        {
            isCreating = false;
            AppScene.Load(SceneType.MainMenuScene, true);
        }
    }

    protected override void OnInitialize()
    {
        if (null != sceneUI)
        {
            sceneUI.onSelectTeam = OnSelectTeam;
            sceneUI.onCheckName = OnCheckName;
            sceneUI.onCreate = OnCreate;
        }
    }

    public override bool OnBack()
    {
        if (Step.TeamName == step)
        {
            OnMove((int)Step.SelectTeam);
            return true;
        }
        return false;
    }

    public override bool OnMove(int subScene)
    {
        Initialize("TeamCreate/TeamCreateSceneUI");

        step = (Step.TeamName == (Step)subScene && 0 < createMgr.teamNo) ? Step.TeamName : Step.SelectTeam;
        AppScene.Change((int)step);
        checkedName = null;
        if (null != sceneUI)
            sceneUI.Apply(step, TeamGroupTBL.GetListData(), createMgr.teamNo);
        return true;
    }

    void OnSelectTeam(int teamNo)
    {
        createMgr.teamNo = teamNo;
        createMgr.CreateCard();
        // 고른 팀으로 튜토리얼 경기 : 그 끝(TutorialManager.End)이 이름 단계로 데려온다
        Singleton<TutorialManager>.Inst.bCreate = true;
        Singleton<TutorialManager>.Inst.Start(TutorialInfoTBL.TYPE.InGame);
        TutorialLoader.Start(null, teamNo, Manage.Utility.IsWithDHFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNo)));
    }

    /// <summary>
    /// 0 when the name can be sent: 1 when it is empty, 2 when it is too long.
    /// </summary>
    public static int CheckName(string name)
    {
        name = (name ?? string.Empty).Trim();
        if (0 == name.Length)
            return 1;
        if (maxNameLength < name.Length)
            return 2;
        return 0;
    }

    void OnCheckName(string name)
    {
        checkedName = null;
        int ret = CheckName(name);
        if (0 != ret)
        {
            // 팀 이름을 입력하세요 / 팀 이름이 너무 깁니다
            MessageUI.Active(1 == ret ? 916011 : 916012, 1.5f, true, false);
            if (null != sceneUI)
                sceneUI.SetResult(false);
            return;
        }
        createMgr.teamName = name.Trim();
        sceneProtocol.OnSend_R_TEAMNAME_CHECK(createMgr.teamName);
    }

    public void OnNameChecked(int result)
    {
        checkedName = (0 == result) ? createMgr.teamName : null;
        if (0 != result)
            MessageUI.Active(1 == result ? 916013 : 916012, 1.5f, true, false);
        if (null != sceneUI)
            sceneUI.SetResult(0 == result);
    }

    void OnCreate()
    {
        if (string.IsNullOrEmpty(checkedName) || checkedName != createMgr.teamName)
        {
            // 이름 확인을 먼저
            MessageUI.Active(916014, 1.5f, true, false);
            return;
        }

        TeamCreateInfo info = new TeamCreateInfo(createMgr.teamNo, checkedName);
        foreach (PlayerBase player in createMgr.BatterList)
            info.AddBatter(player.playerID, player.batterIndex + 1, player.batterPosition);
        foreach (PlayerBase player in createMgr.PitcherList)
            info.AddPitcher(player.playerID, player.pitcherIndex + 1, PlayerPosition.SP);
        sceneProtocol.OnSend_R_TEAM_CREATE(info);
    }

    public void OnCreated(int result)
    {
        if (0 == result)
        {
            isCreating = true;
            // 메인 메뉴가 튜토리얼 권유를 한 번 띄운다 (OnTutorialTry)
            Singleton<TutorialManager>.Inst.bForceTutorialTry = true;
            return;
        }
        MessageUI.Active(3 == result ? 916015 : 916013, 1.5f, true, false);
    }
}
