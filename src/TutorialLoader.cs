/*
 * Sets up and launches an in-game tutorial match for a team number. Start reads the tutorial row
 * for that team, fills the match settings, builds the home and away teams through BuildTeam, and
 * writes a fixed opening state into the game loader. It then hands off to MatchStart, which
 * registers the data manager with TutorialManager and loads the gameplay scene. A missing row or a
 * failed team build returns early, and no scene is loaded.
 */
using UnityEngine;

public static class TutorialLoader
{
    static public void Start( Match.DataManager dataMgr, int teamNo, bool isWithDH )
    {
        int teamID = Manage.Utility.GetTeamIDFromTeamNO( teamNo );
        // With no tutorial row for this team number, nothing is set up or loaded.
        TutorialInGameData data = TutorialInGameTBL.GetData( teamNo );
        if ( data == null )
        {
            return;
        }

        if (dataMgr == null)
        {
            // A null data manager is replaced here by a new one in tutorial mode, which is
            // initialized before use.
            dataMgr = new Match.DataManager(Match.GameMode.Tutorial);
            dataMgr.Initialize ();
        }

        //--------------------------------------------------------
        // 초기화
        //--------------------------------------------------------
        if ( dataMgr != null )
        {
            Match.SetInfo setInfo = dataMgr.setInfo;
            setInfo.gameNo = teamNo;
            setInfo.gameLevel = Match.GameLevel.Normal;
            // Counts the innings from the start inning through the ninth; for example, StartInning
            // 7 gives 9 - 7 + 1 = 3.
            setInfo.gameInning = 9 - data.StartInning + 1;
            setInfo.stadiumID = Manage.Utility.GetStadiumIDFromTeamID( teamID );
            setInfo.isWithDH = isWithDH;

            //--------------------------------------------------------
            // 팀 빌드
            //--------------------------------------------------------
            if (!BuildTeam(dataMgr, data, isWithDH))
            {
                // By the time a failed build returns here, setInfo has already been changed.
                return;
            }

            //--------------------------------------------------------
            // GameLoader 설정
            //--------------------------------------------------------
            dataMgr.gameLoader.outCount = 1;
            // Fixed opening state: one out, and each team's inning scores are replaced with a
            // single entry. playInning is then set to the tutorial's start inning.
            dataMgr.gameLoader.awayTeamInfo.inningScore.Clear();
            dataMgr.gameLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(1, 2));
            dataMgr.gameLoader.homeTeamInfo.inningScore.Clear();
            dataMgr.gameLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(1, 1));

            dataMgr.gameLoader.playInning = data.StartInning;

            MatchStart( dataMgr );
        }
    }

    // 튜토리얼 팀 생성 함수
    static private bool BuildTeam(Match.DataManager dataMgr, TutorialInGameData gameData, bool isWithDH)
    {
        // In every gameData array used here (Pitcher, TeamID and Condition), index 0 is for the
        // home team and index 1 for the away team.
        int homePitcherID = gameData.Pitcher[0];
        int awayPitcherID = gameData.Pitcher[1];

        //--------------------------------------------------------
        // home team 빌드
        //--------------------------------------------------------
        if ( TeamFactory.Build_MyTutorialTeam( dataMgr, Manage.Utility.GetTeamIDFromTeamNO( gameData.TeamID[0] ), homePitcherID, isWithDH) == false )
        {
            return false;
        }
        // Records are built right after each team's build, because they are read from that team's
        // players. The return value is not checked.
        BuildRealPlayerRecords( dataMgr, FieldType.Home );

        foreach( PlayerBase p in dataMgr.teamMgr.homeTeam.players )
        {
            if( p == null ) continue;
            // Every non-null player on a side gets the same stamina scaling and that side's
            // condition from the tutorial row.
            p.staminaScaling = 1000; // 지친 선수 제외
            p.condition = (ConditionState)gameData.Condition[0];
        }


        //--------------------------------------------------------
        // away team 빌드
        //--------------------------------------------------------
        if ( TeamFactory.Build_AITutorialTeam( dataMgr, Manage.Utility.GetTeamIDFromTeamNO( gameData.TeamID[1] ), awayPitcherID, isWithDH) == false )
        {
            return false;
        }
        BuildRealPlayerRecords( dataMgr, FieldType.Away );

        foreach( PlayerBase p in dataMgr.teamMgr.awayTeam.players )
        {
            if( p == null ) continue;
            p.staminaScaling = 1000; // 지친 선수 제외
            p.condition = (ConditionState)gameData.Condition[1];
        }

        return true;
    }

    static private bool BuildRealPlayerRecords(Match.DataManager matchMgr, FieldType fieldType)
    {
        // Returns false when the manager has no team for this side.
        Match.TeamInfo teamInfo = matchMgr.teamMgr.GetTeam(fieldType);
        if (teamInfo == null)
        {
            return false;
        }

        Match.GameLoader gameLoader = matchMgr.gameLoader;
        if (gameLoader == null)
        {
            // If there is no loader, a new one is created with the manager's play type and
            // quick-play flag and applied to the manager before the records are stored.
            gameLoader = new Match.GameLoader();
            gameLoader.playType = matchMgr.playType;
            gameLoader.playQuick = matchMgr.playQuick;
            matchMgr.ApplyGameLoader(gameLoader);
        }

        if (gameLoader == null)
        {
            return false;
        }

        // One RealRecord is made per non-null player, in team order.
        var recordList = new System.Collections.Generic.List<IRecord>(36);
        foreach (var player in teamInfo.players)
        {
            if (player != null)
            {
                recordList.Add(new RealRecord(player));
            }
        }

        // The side is chosen from teamInfo.fieldType, not from the fieldType argument. Any other
        // field type stores nothing but still returns true.
        switch (teamInfo.fieldType)
        {
            case FieldType.Home: gameLoader.homeTeamInfo.seasonRecords = recordList; break;
            case FieldType.Away: gameLoader.awayTeamInfo.seasonRecords = recordList; break;
        }

        return true;
    }

	static void MatchStart( Match.DataManager dataMgr )
	{
		// The data manager is stored in TutorialManager before the game mode is switched and the
		// scene is loaded.
		Singleton<TutorialManager>.Inst.matchDataMgr = dataMgr;

        GameData.OnMatchMode( Match.GameMode.Tutorial );
        if ( dataMgr != null )
        {
            dataMgr.SetModuleType( Match.PlayModuleType.Tutorial );

            AppScene.Load( SceneType.GamePlayScene );
            AppSound.StopBGMSound();
        }
	}
}
