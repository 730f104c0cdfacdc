/*
 * Runs the season creation sub-scene. It tracks the chosen season year, level and team in a
 * SeasonSetInfo, wires the creation UI's level selection and create events to itself, and on
 * confirmation asks the scene protocol to start the season. Selecting a level updates the year
 * from spec data and refreshes the reward panel. Pressing create opens SeasonCreateConfirmBoxUI,
 * and only its Ok answer sends the start request.
 */
using System;
using UnityEngine;

public class SeasonCreateScene : SeasonSubScene
{
    SeasonSetInfo setInfo;

    public SeasonCreateScene(SeasonScene root)
        : base(root, Type.SeasonCreate)
    {
    }

    public SeasonCreateSceneUI createSceneUI { get; private set; }
    public SeasonSetInfo seasonSetInfo { get { return setInfo; } }
    public override void Enter()
    {
        base.Enter();

        // Cleared on each entry so a choice from a previous visit does not carry over.
        setInfo.seasonYear = 0;
        setInfo.seasonLevel = 0;
        setInfo.seasonTeamID = 0;

        createSceneUI = sceneUI.ActiveSeasonCreateUI();
        if (createSceneUI != null)
        {
            // The handlers are set before ApplyLevelSelectUI, which selects level 1, so a
            // selection raised during that call can reach OnSelectSeasonLevel.
            createSceneUI.onCreate = OnCreateSeason;
            createSceneUI.onSelectLevel = OnSelectSeasonLevel;

            createSceneUI.ApplyLevelSelectUI(seasonMgr.createInfo);
        }

        if(seasonMgr.createInfo.isNewSeasonOpen)
        {
            string levelString = string.Empty;
            string gameCount = string.Empty;

            SeasonSettingDifficult diffData = Season.Utility.GetSeasonDifficultData(seasonMgr.createInfo.btNewSeasonLevel);
            if (diffData != null)
                levelString = Manage.Utility.GetString(diffData.nameStringID);

            string msg = Manage.Utility.GetStringFormat(911006, levelString);
            MessageUI.Active(msg);
        }
    }
    public override void Exit()
    {
	    // Nulling the reference first makes any later OnSelectSeasonLevel call skip the UI update.
	    createSceneUI = null;
        sceneUI.InactiveSeasonCreateUI();

        base.Exit();
    }

    public override bool OnBack()
    {
        AppScene.Back();
        return true;
    }

    public void OnCreateSeason()
    {
        SeasonCreateConfirmBoxUI.Open(seasonSetInfo.seasonLevel, OnClickCreateSeason);
    }

    private void OnClickCreateSeason(MsgID id)
    {
        // Cancel or any other answer leaves the scene unchanged.
        if (MsgID.Ok == id)
            sceneProtocol.OnSend_R_SEASON_START(seasonSetInfo);
    }

    public void OnSelectSeasonLevel(int value)
    {
        setInfo.seasonLevel = value;

        //시즌 설정 정보에서 연도 검색
        SeasonSpecData specData = Season.Utility.GetSeasonSpecData(value);
        // Without spec data the year keeps its previous value, which is 0 right after Enter.
        if (specData != null)
            setInfo.seasonYear = specData.year;

        if(createSceneUI != null)
            createSceneUI.ApplyRewardInfoUI(value);
    }
}
