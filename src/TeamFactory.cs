/*
 * Builds Match.TeamInfo objects and registers them with a data manager's team manager. The private
 * _Build_* methods assemble a team from table lineups (AI and tutorial), from all-star entries, or
 * from the user's roster, and return null when any lookup fails. The public Build/Rebuild wrappers
 * check the data manager, set bPlay, userCode and fieldType, call teamMgr.AddTeam and log the
 * result. The home run derby builder starts from the user's team and swaps in a generated pitcher
 * and the chosen batter. RefreshMyTeamPlayerStatus copies live condition and training values back
 * onto a built team.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TeamFactory
{
    /// <summary>
    /// Builds an AI team from three tables in a chain: the team list row, its group row for the
    /// name, and the season lineup for the DH setting. Any missing row returns null. Pitchers are
    /// placed first, then batters, and level stats and deck effects are applied last.
    /// </summary>
    static Match.TeamInfo _Build_AITeam(int teamID, int starter, int level, int enchant, bool isWithDH)
    {
        TeamListData teamData = TeamListTBL.GetData(teamID);
        if (teamData == null)
        {
            return null;
        }

        TeamGroupData teamGroup = TeamGroupTBL.GetData(teamData.teamNo);
        if (teamGroup == null)
        {
            return null;
        }

        SeasonTeamLineupData lineupData = SeasonTeamLineupTBL.GetData(teamID, isWithDH);
        if (lineupData == null)
        {
            return null;
        }

        Match.TeamInfo newTeam = new Match.TeamInfo();

        newTeam.teamName = Manage.Utility.GetString(teamGroup.teamNameFullNo);
        newTeam.teamID = teamID;
        newTeam.teamNo = teamData.teamNo;
        // starter is clamped to 0..11, so 15 becomes 11 and -1 becomes 0.
        newTeam.starter = Mathf.Clamp(starter, 0, 11);
        newTeam.players = new PlayerBase[(int)ConstValue.MaxPlayers];
        // The deck ids come from the difficulty level, not from any roster.
        newTeam.teamDeckIDs = Season.Utility.GetSeasonDifficultAITeamDeck(level);
        newTeam.teamUniformID = (int)Manage.Define.ConstValue.Default;
        newTeam.awayUniformID = teamData.teamUniform[(int)TeamListData.ArrUniform.AwayUniformSpecID];
        newTeam.homeUniformID = teamData.teamUniform[(int)TeamListData.ArrUniform.HomeUniformSpecID];

        // 투수 로스터 설정
        int index = (int)Manage.Define.ConstValue.Zero;

        for (int i = (int)Match.Define.E_TeamPitcher.SP_1; i < (int)Match.Define.E_TeamPitcher.Max; ++i)
        {
            // Indices below RP_1 read startingPitcher by the same index. From RP_1 on, indices are
            // shifted, so RP_1 + 2 reads subPitcher[2].
            int cardID = (i < (int)Match.Define.E_TeamPitcher.RP_1) ? lineupData.startingPitcher[i] : lineupData.subPitcher[i - (int)Match.Define.E_TeamPitcher.RP_1];
            // A cardID of zero or below, a card missing from PlayerTBL, or a failed BuildNewCard
            // each drops that pitcher without taking a slot.
            PlayerData playerData = (0 < cardID) ? PlayerTBL.GetData(cardID) : null;
            if (playerData != null)
            {
                PlayerBase playerCard = PlayerFactory.BuildNewCard(cardID, enchant, 0);
                if (playerCard != null)
                {
                    playerCard.pitcherIndex = i;
                    playerCard.pitcherPosition = GetPitcherPositionByLineup(i);
                    playerCard.condition = ConditionState.Normal;
                    playerCard.staminaRate = 1.0f;

                    // 투수 할당.
                    newTeam.players[index++] = playerCard;
                }
            }
        }

        // 타자 로스터 설정
        for (int i = (int)Match.Define.E_TeamBatter.C; i < (int)Match.Define.E_TeamBatter.Max; ++i)
        {
            // Starting batters read startingBatterLineUp[i]. Later indices read subBatter, shifted
            // by MaxStarting.
            int cardID = (i < (int)Match.Define.E_TeamBatter.MaxStarting) ? lineupData.startingBatterLineUp[i] : lineupData.subBatter[i - (int)Match.Define.E_TeamBatter.MaxStarting];
            // Bench batters get the fixed position value 13 instead of a table position.
            int position = (i < (int)Match.Define.E_TeamBatter.MaxStarting) ? lineupData.startingBatterPosition[i] : 13;
            PlayerData playerData = (0 < cardID) ? PlayerTBL.GetData(cardID) : null;
            if (playerData != null)
            {
                PlayerBase playerCard = PlayerFactory.BuildNewCard(cardID, enchant, 0);
                if (playerCard != null)
                {
                    playerCard.batterIndex = i;
                    playerCard.batterPosition = (PlayerPosition)position;
                    playerCard.condition = ConditionState.Normal;
                    playerCard.staminaRate = 1.0f;
                    newTeam.players[index++] = playerCard;
                }
            }
            else
            {
                // Only an empty lineup slot whose position is C reaches the search below. The
                // pitcher whose pitcherIndex equals starter then also takes this batting index and
                // position, so one card holds both roles.
                if (position == (int)PlayerPosition.C)
                {
                    // 투수에 포함된 C가 있는지 확인하고 LineupIndex 업데이트
                    foreach (PlayerBase pitcher in newTeam.players)
                    {
                        if (pitcher != null && pitcher.pitcherIndex == newTeam.starter)
                        {
                            pitcher.batterIndex = i;
                            pitcher.batterPosition = (PlayerPosition)position;
                            break;
                        }
                    }
                } // if
            } // if
        } // for

        // 난이도별 스텟 세팅
        Season.Utility.ApplyAITeamStat(newTeam, level);

        TeamDeck.Utility.ApplyTeamDeck(newTeam);

        return newTeam;
    }//_Build_AITeam

    /// <summary>
    /// Compares against the pitcher enum bounds: indices below RP_1 are SP, those from RP_1 up to
    /// CP are RP, and CP and beyond are CP.
    /// </summary>
    static PlayerPosition GetPitcherPositionByLineup(int index)
    {
        if (index < (int)Match.Define.E_TeamPitcher.RP_1)
        {
            return PlayerPosition.SP;
        }
        if (index < (int)Match.Define.E_TeamPitcher.CP)
        {
            return PlayerPosition.RP;
        }
        return PlayerPosition.CP;
    }

    /// <summary>
    /// Passes teamID as the unique code too, so the team's userCode equals its teamID.
    /// </summary>
    public static bool BuildSeasonAITeam(Match.DataManager dataMgr, FieldType fieldType, int teamID, int starter = (int)Manage.Define.ConstValue.Default, int level = (int)Manage.Define.ConstValue.One /* : AIlevel */, int enchant = (int)Manage.Define.ConstValue.One, bool bPlay = false)
    {
        return BuildSeasonAITeamEx(dataMgr, teamID, fieldType, teamID, starter, level, enchant, bPlay);
    }

    /// <summary>
    /// uniqueCode becomes the team's userCode. The DH setting is taken from dataMgr, not from the
    /// caller.
    /// </summary>
    public static bool BuildSeasonAITeamEx(Match.DataManager dataMgr, int uniqueCode, FieldType fieldType, int teamID, int starter = (int)Manage.Define.ConstValue.Default, int level = (int)Manage.Define.ConstValue.One /* : AIlevel */, int enchant = (int)Manage.Define.ConstValue.One, bool bPlay = false)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] AITeam build error!");
            return false;
        }

        Match.TeamInfo teamInfo = _Build_AITeam(teamID, starter, level, enchant, dataMgr.isWithDH);
        if (teamInfo == null)
        {
            Debug.LogErrorFormat("[TEAM] AITeam build error! : {0}, {1}, {2}", dataMgr.gameMode, fieldType, teamID);
            return false;
        }

        teamInfo.bPlay = bPlay;
        teamInfo.userCode = uniqueCode;
        teamInfo.fieldType = fieldType;
        // The synergy ids are reset to a fresh empty set for the AI team.
        teamInfo.synergyIDs = new Synergy.IDs(); // clear
        dataMgr.teamMgr.AddTeam(teamInfo);

        Debug.LogFormat("[TEAM] AITeam build success! : {0}, {1}, {2}", dataMgr.gameMode, teamInfo.fieldType, teamInfo.teamID);
        return true;
    }

    /// <summary>
    /// Builds an all-star team from team.players entries. An entry with a positive uniqueID is a
    /// clone of the user's owned card and gets no level stats. Any other entry is built from
    /// playerID and then gets level stats. The team starts with starter 0 and an empty deck id set.
    /// </summary>
    static Match.TeamInfo _Build_AllStarTeam(Season.AllStarTeam team, int enchant, int level)
    {
        TeamListData teamData = TeamListTBL.GetData(team.teamID);
        if (teamData == null)
        {
            return null;
        }

        TeamGroupData teamGroup = TeamGroupTBL.GetData(teamData.teamNo);
        if (teamGroup == null)
        {
            return null;
        }

        Match.TeamInfo newTeam = new Match.TeamInfo();

        newTeam.teamName = Manage.Utility.GetString(teamGroup.teamNameFullNo);
        newTeam.teamID = team.teamID;
        newTeam.teamNo = teamData.teamNo;
        newTeam.starter = (int)Manage.Define.ConstValue.Zero;
        newTeam.players = new PlayerBase[(int)ConstValue.MaxPlayers];
        newTeam.teamDeckIDs = new TeamDeck.IDs();
        newTeam.teamUniformID = (int)Manage.Define.ConstValue.Default;
        newTeam.awayUniformID = teamData.teamUniform[(int)TeamListData.ArrUniform.AwayUniformSpecID];
        newTeam.homeUniformID = teamData.teamUniform[(int)TeamListData.ArrUniform.HomeUniformSpecID];

        // 로스터 설정
        int index = (int)Manage.Define.ConstValue.Zero;
        // team.players must not produce more cards than MaxPlayers, or the index++ assignment
        // below throws.
        foreach (Season.AllStarPlayer data in team.players)
        {
            PlayerBase playerCard = null;
            if (0 < data.uniqueID)
            {
                PlayerBase orgCard = Singleton<CardManager>.Inst.FindCard(data.uniqueID);
                if (orgCard != null)
                {
                    playerCard = orgCard.Clone();
                }
            }
            else
            {
                playerCard = PlayerFactory.BuildNewCard(data.playerID, enchant, 0);

                // 난이도별 스텟 세팅
                Season.Utility.ApplyAIPlayerStat(playerCard, level);
            }

            if (playerCard != null)
            {
                playerCard.staminaRate = 1.0f;
                playerCard.condition = ConditionState.Normal;

                // 투수
                if (Manage.Utility.IsPitcherPosition(data.position))
                {
                    playerCard.pitcherPosition = data.position;
                    playerCard.pitcherIndex = data.lineup;
                    playerCard.batterPosition = PlayerPosition.None;
                    playerCard.batterIndex = (int)ConstValue.InvalidIndex;
                }
                else // 타자
                {
                    playerCard.pitcherPosition = PlayerPosition.None;
                    playerCard.pitcherIndex = (int)ConstValue.InvalidIndex;
                    playerCard.batterPosition = data.position;
                    playerCard.batterIndex = data.lineup;
                }

                // 플레이어 할당.
                newTeam.players[index++] = playerCard;
            }
            else
            {
                // A card that cannot be found or built is logged, Debug.Break pauses the editor,
                // and the card is skipped without using a slot.
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        } // foreach

        return newTeam;
    }//_Build_AllStarTeam

    /// <summary>
    /// team must not be null, because _Build_AllStarTeam reads team.teamID straight away. userCode
    /// is set to the all-star team's teamID.
    /// </summary>
    public static bool BuildSeasonAllStarTeam(Match.DataManager dataMgr, FieldType fieldType, Season.AllStarTeam team, int level, int enchant = (int)Manage.Define.ConstValue.One, bool bPlay = false)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] AllStar Team build error!");
            return false;
        }

        Match.TeamInfo teamInfo = _Build_AllStarTeam(team, enchant, level);
        if (teamInfo == null)
        {
            Debug.LogErrorFormat("[TEAM] AllStar Team build error! : {0}, {1}, {2}", dataMgr.gameMode, fieldType, team.teamID);
            return false;
        }

        teamInfo.bPlay = bPlay;
        teamInfo.userCode = team.teamID;
        teamInfo.fieldType = fieldType;
        teamInfo.synergyIDs = new Synergy.IDs(); // clear
        dataMgr.teamMgr.AddTeam(teamInfo);
        Debug.LogFormat("[TEAM] AllStar Team build success! : {0}, {1}, {2}", dataMgr.gameMode, teamInfo.fieldType, teamInfo.teamID);
        return true;
    }

    /// <summary>
    /// Returns a clone of orgPlayer that carries srcPlayer's batting and pitching slots. The clone
    /// therefore takes over the lineup role of the card it replaces, and neither input is changed.
    /// </summary>
    static PlayerBase CloneLineupInfo(PlayerBase orgPlayer, PlayerBase srcPlayer)
    {
        PlayerBase cloneCard = orgPlayer.Clone();

        // 라인업 정보 갱신.
        cloneCard.batterIndex = srcPlayer.batterIndex;
        cloneCard.batterPosition = srcPlayer.batterPosition;
        cloneCard.pitcherIndex = srcPlayer.pitcherIndex;
        cloneCard.pitcherPosition = srcPlayer.pitcherPosition;
        return cloneCard;
    }

    /// <summary>
    /// Builds the user's team from dataMgr.playRoster with DH on and the default starter, then
    /// swaps in a pitcher card and the derby batter. userCode is 101 for Home and 102 for any other
    /// field type. Both uniform ids are derived from uniformSpecID.
    /// </summary>
    public static bool BuildSeasonHRDerby(Match.DataManager dataMgr, FieldType fieldType, int teamID, PlayerBase player, bool bPlay, int pitcherID, int uniformSpecID)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] HRDerby build error!");
            return false;
        }

        if (player == null)
        {
            Debug.LogErrorFormat("[TEAM] HRDerby build error! : {0}", dataMgr.gameMode);
            return false;
        }

        Match.TeamInfo teamInfo = _Build_MyTeam(teamID, dataMgr.playRoster, (int)Manage.Define.ConstValue.Default, true);
        if (teamInfo == null)
        {
            Debug.LogErrorFormat("[TEAM] AITeam build error! : {0}, {1}, {2}, {3}, {4}", dataMgr.gameMode, dataMgr.playRoster, fieldType, teamID, player.playerID);
            return false;
        }

        teamInfo.bPlay = bPlay;
        teamInfo.userCode = (fieldType == FieldType.Home) ? 101 : 102;
        teamInfo.fieldType = fieldType;
        teamInfo.teamUniformID = uniformSpecID;
        teamInfo.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, uniformSpecID, teamID);
        teamInfo.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, uniformSpecID, teamID);

        PlayerBase pitcher = PlayerFactory.BuildNewCard(int.MaxValue, pitcherID);

        // 투수 설정
        for (int i = 0; i < teamInfo.players.Length; ++i)
        {
            if (teamInfo.players[i] != null && teamInfo.players[i].pitcherIndex == (int)Manage.Define.ConstValue.Default)
            {
                teamInfo.players[i] = CloneLineupInfo(pitcher, teamInfo.players[i]);
                break;
            }
        }

        // 타자 설정
        bool bFind = false;
        // A roster card with the same playerNO as the derby player is replaced in place, keeping
        // that card's lineup slot.
        for (int i = 0; i < teamInfo.players.Length; ++i)
        {
            if (teamInfo.players[i] != null && teamInfo.players[i].playerNO == player.playerNO)
            {
                teamInfo.players[i] = CloneLineupInfo(player, teamInfo.players[i]);
                bFind = true;
                break;
            }
        }

        if (!bFind)
        {
            // This loop has no break, so every card whose batterIndex equals Default is replaced
            // by a copy of the derby player.
            for (int i = 0; i < teamInfo.players.Length; ++i)
            {
                if (teamInfo.players[i] != null && teamInfo.players[i].batterIndex == (int)Manage.Define.ConstValue.Default)
                {
                    teamInfo.players[i] = CloneLineupInfo(player, teamInfo.players[i]);
                }
            }
        }

        dataMgr.teamMgr.AddTeam(teamInfo);
        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}, {4}", dataMgr.gameMode, dataMgr.playRoster, teamInfo.fieldType, teamInfo.teamID, player.playerID);
        return true;
    }

    /// <summary>
    /// Unpacks the derby entry. isUserCtrl becomes the team's bPlay flag.
    /// </summary>
    public static bool BuildSeasonHRDerbyEx(Match.DataManager dataMgr, FieldType fieldType, Match.HRDerbyPlayerEx hrPlayer, int pitcherID, int uniformSpecID)
    {
        return BuildSeasonHRDerby(dataMgr, fieldType, hrPlayer.player.teamID, hrPlayer.player.player, hrPlayer.isUserCtrl, pitcherID, uniformSpecID);
    }

    /// <summary>
    /// Builds the user's team from a roster found by number, with the same name, uniform and
    /// starter-clamp rules as the AI build. Deck ids come from the roster, and synergy ids are
    /// reset. Returns null if the team row, group row or roster is missing.
    /// </summary>
    static Match.TeamInfo _Build_MyTeam(int teamID, int playRoster, int starter, bool isWithDH)
    {
        TeamListData teamData = TeamListTBL.GetData(teamID);
        if (teamData == null)
        {
            return null;
        }

        TeamGroupData teamGroup = TeamGroupTBL.GetData(teamData.teamNo);
        if (teamGroup == null)
        {
            return null;
        }

        Roster roster = Singleton<RosterManager>.Inst.FindRoster(playRoster);
        if (roster == null)
        {
            return null;
        }

        Match.TeamInfo newTeam = new Match.TeamInfo();

        newTeam.teamName = Manage.Utility.GetString(teamGroup.teamNameFullNo);
        newTeam.teamID = teamID;
        newTeam.teamNo = teamData.teamNo;
        newTeam.starter = Mathf.Clamp(starter, 0, 11);
        newTeam.players = new PlayerBase[(int)ConstValue.MaxPlayers];

        newTeam.teamDeckIDs = roster.teamDeckIDs;
        newTeam.synergyIDs = new Synergy.IDs(); // clear

        newTeam.teamUniformID = (int)Manage.Define.ConstValue.Default;
        newTeam.awayUniformID = teamData.teamUniform[(int)TeamListData.ArrUniform.AwayUniformSpecID];
        newTeam.homeUniformID = teamData.teamUniform[(int)TeamListData.ArrUniform.HomeUniformSpecID];

        // 로스터 설정
        List<PlayerBase> listLineupPlayers = (isWithDH) ? roster.GetLineupPlayers() : roster.GetLineupPlayers(newTeam.starter);

        // 로스터를 적용한다...
        for (int i = 0; i < listLineupPlayers.Count; ++i)
        {
            // (!) Clone을 통해서 팩토리에서 만들어지진 않지만, 복제해서 만든다...
            newTeam.players[i] = listLineupPlayers[i].Clone();
        }

        // Deck effects are applied after cloning, so they run on the team's own copies.
        TeamDeck.Utility.ApplyTeamDeck(newTeam); // 여기서 장비 정보에 따른 처리를 해줌.
        return newTeam;
    }

    /// <summary>
    /// userCode is set to teamID. _Build_MyTeam has already reset the synergy ids.
    /// </summary>
    public static bool BuildSeasonMyTeam(Match.DataManager dataMgr, FieldType fieldType, int teamID, int starter, bool bPlay)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] MyTeam build error!");
            return false;
        }

        Match.TeamInfo teamInfo = _Build_MyTeam(teamID, dataMgr.playRoster, starter, dataMgr.isWithDH);
        if (teamInfo == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, fieldType, teamID);
            return false;
        }

        teamInfo.bPlay = bPlay;
        teamInfo.userCode = teamID;
        teamInfo.fieldType = fieldType;
        dataMgr.teamMgr.AddTeam(teamInfo);
        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, teamInfo.fieldType, teamInfo.teamID);
        return true;
    }

    /// <summary>
    /// Rebuilds the user's team from the current roster and DH setting. The team id, starter,
    /// bPlay, userCode and fieldType are kept from dataMgr.userTeamInfo. The rebuilt team is passed
    /// to AddTeam like a new one.
    /// </summary>
    public static bool RebuildSeasonMyTeam(Match.DataManager dataMgr)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] MyTeam rebuild error!");
            return false;
        }

        // 이전 팀 정보
        Match.TeamInfo bkTeam = dataMgr.userTeamInfo;
        if (bkTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam rebuild error! : {0}, {1}", dataMgr.gameMode, dataMgr.playRoster);
            return false;
        }

        Match.TeamInfo curTeam = _Build_MyTeam(bkTeam.teamID, dataMgr.playRoster, bkTeam.starter, dataMgr.isWithDH);
        if (curTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam rebuild error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, bkTeam.fieldType, bkTeam.teamID);
            return false;
        }

        curTeam.bPlay = bkTeam.bPlay;
        curTeam.userCode = bkTeam.userCode;
        curTeam.fieldType = bkTeam.fieldType;
        dataMgr.teamMgr.AddTeam(curTeam);
        Debug.LogFormat("[TEAM] MyTeam rebuild success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, curTeam.fieldType, curTeam.teamID);
        return true;
    }
    
    /// <summary>
    /// Copies condition, stamina, recharge and training values from each owned card, matched by
    /// uniqueID, onto the team's copy. Players with no owned card, and null slots, are left as they
    /// are. Returns false only for a null team.
    /// </summary>
    public static bool RefreshMyTeamPlayerStatus(Match.TeamInfo team)
    {
        if (team == null)
        {
            return false;
        }

        foreach (PlayerBase player in team.players)
        {
            if ( player == null)
            {
                continue;
            }

            PlayerBase originPlayer = Manage.Utility.FindPlayerCard(player.uniqueID);
            if (originPlayer != null)
            {
                player.condition = originPlayer.condition;
                player.staminaRate = originPlayer.staminaRate;
                player.remainRecharter = originPlayer.remainRecharter;
                player.trainingEXP = originPlayer.trainingEXP;
                player.trainingPoint = originPlayer.trainingPoint;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds the tutorial user team. It is fixed to the Home field with bPlay set, and the
    /// home-fence stats are used.
    /// </summary>
    public static bool Build_MyTutorialTeam(Match.DataManager dataMgr, int teamID, int starter, bool isWithDH)
    {
        Match.TeamInfo teamInfo = _Build_Team(teamID, starter, isWithDH, true);
        if (teamInfo == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, FieldType.Home, teamID);
            return false;
        }

        teamInfo.bPlay = true;
        teamInfo.userCode = teamID;
        teamInfo.fieldType = FieldType.Home;
        dataMgr.teamMgr.AddTeam(teamInfo);
        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, teamInfo.fieldType, teamInfo.teamID);
        return true;
    }

    /// <summary>
    /// Builds the tutorial opponent. It is fixed to the Away field with bPlay off, and the
    /// away-fence stats are used.
    /// </summary>
    public static bool Build_AITutorialTeam(Match.DataManager dataMgr, int teamID, int starter, bool isWithDH)
    {
        Match.TeamInfo teamInfo = _Build_Team(teamID, starter, isWithDH, false);
        if (teamInfo == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, FieldType.Home, teamID);
            return false;
        }

        teamInfo.bPlay = false;
        teamInfo.userCode = teamID;
        teamInfo.fieldType = FieldType.Away;
        dataMgr.teamMgr.AddTeam(teamInfo);
        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, teamInfo.fieldType, teamInfo.teamID);
        return true;
    }

    /// <summary>
    /// Unlike the other builders, starter is not clamped and no deck or synergy ids are set.
    /// players is null when the tutorial lineup table has no rows for the team.
    /// </summary>
    static Match.TeamInfo _Build_Team(int teamID, int starter, bool isWithDH, bool bHome)
    {
        TeamListData teamData = TeamListTBL.GetData(teamID);
        if (teamData == null)
        {
            return null;
        }

        TeamGroupData teamGroup = TeamGroupTBL.GetData(teamData.teamNo);
        if (teamGroup == null)
        {
            return null;
        }

        return new Match.TeamInfo()
        {
            teamName = Manage.Utility.GetString(teamGroup.teamNameFullNo),
            teamID = teamID,
            teamNo = teamData.teamNo,
            starter = starter,

            teamUniformID = (int)Manage.Define.ConstValue.Default,
            awayUniformID = teamData.teamUniform[(int)TeamListData.ArrUniform.AwayUniformSpecID],
            homeUniformID = teamData.teamUniform[(int)TeamListData.ArrUniform.HomeUniformSpecID],

            players = _Build_PlayerArray(teamData.teamNo, starter, isWithDH, bHome)
        };
    }

    /// <summary>
    /// Creates one card per tutorial lineup row, using the row's PlayerUID for both constructor
    /// arguments. Rows beyond MaxPlayers are ignored. Each card takes either the pitcher role or
    /// the batter role; the DH columns are used when isWithDH is set.
    /// </summary>
    static PlayerBase[] _Build_PlayerArray(int teamNo, int starter, bool isWithDH, bool bHome)
    {
        List<TutorialInGameLineupData> lineupDataList = TutorialInGameLineupTBL.GetData(teamNo);
        if (lineupDataList == null)
        {
            return null;
        }

        PlayerBase[] playerList = new PlayerBase[(int)ConstValue.MaxPlayers];
        for (int index = 0; index < lineupDataList.Count; ++index)
        {
            if (playerList.Length <= index)
            {
                break;
            }

            playerList[index] = new PlayerBase(lineupDataList[index].PlayerUID, lineupDataList[index].PlayerUID);
            if (lineupDataList[index].IsPitcher(isWithDH))
            {
                playerList[index].pitcherIndex = (isWithDH) ? lineupDataList[index].DHBattingOrder : lineupDataList[index].BattingOrder;
                playerList[index].pitcherPosition = (PlayerPosition)((isWithDH) ? lineupDataList[index].DHPosition : lineupDataList[index].Position);
                playerList[index].batterIndex = (int)ConstValue.InvalidIndex;
                playerList[index].batterPosition = PlayerPosition.None;

                // Json은 1부터 시작!
                playerList[index].pitcherIndex--;
                // The position-stat table must hold a row for every fence and position pair used,
                // because .stats is read without a null check.
                TutorialInGamePlayerPositionData dataInGameAddStat = TutorialInGamePlayerPositionTBL.GetData((bHome) ? (int)OffenceType.HomeFence : (int)OffenceType.AwayFence, (int)playerList[index].pitcherPosition);
                playerList[index].SetPositionStat(dataInGameAddStat.stats);
            }
            else
            {
                playerList[index].pitcherIndex = (int)ConstValue.InvalidIndex;
                playerList[index].pitcherPosition = PlayerPosition.None;
                playerList[index].batterIndex = (isWithDH) ? lineupDataList[index].DHBattingOrder : lineupDataList[index].BattingOrder;
                playerList[index].batterPosition = (PlayerPosition)((isWithDH) ? lineupDataList[index].DHPosition : lineupDataList[index].Position);

                // Json은 1부터 시작!
                playerList[index].batterIndex--;
                TutorialInGamePlayerPositionData dataInGameAddStat = TutorialInGamePlayerPositionTBL.GetData((bHome) ? (int)OffenceType.HomeFence : (int)OffenceType.AwayFence, (int)playerList[index].batterPosition);
                playerList[index].SetPositionStat(dataInGameAddStat.stats);

            }
        } // for loop ...

        // Without DH, the first non-pitcher at C is moved to batter index 14 and position Max. The
        // card at 14 + starter then takes the catcher's old batting index as DH. For example, with
        // starter 2 the card in playerList[16] becomes DH.
        if (isWithDH == false)
        {
            int index = (int)ConstValue.InvalidIndex;
            // This loop reads each slot until it finds the catcher, so the rows must fill the
            // array at least that far, or the null slot throws.
            for (int i = 0; i < playerList.Length; ++i)
            {
                if (playerList[i].isPitcher)
                {
                    continue;
                }

                if (playerList[i].batterPosition != PlayerPosition.C)
                {
                    continue;
                }

                index = playerList[i].batterIndex;
                playerList[i].batterIndex = 14;
                playerList[i].batterPosition = PlayerPosition.Max;
                break;
            }

            int idx = 14 + starter;
            // If no catcher was found, index is still InvalidIndex, and the DH gets that value.
            playerList[idx].batterIndex = index;
            playerList[idx].batterPosition = PlayerPosition.DH;
        }

        return playerList;
    }
}
