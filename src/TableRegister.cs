/// <summary>
/// The tables of each part of the game, registered with TableManager in groups (AppTables
/// registers all groups at start; a tool scene registers only the group it needs). A group whose
/// tables another group registers (rule, homerun) registers nothing.
/// </summary>
public static class TableRegister
{
	/// <summary>
	/// Every group calls Register on the same TableManager singleton, so calling several groups
	/// accumulates their tables in one manager; these methods themselves only call Register.
	/// </summary>
	static TableManager tableMgr { get { return Singleton<TableManager>.Inst; } }

	// 경기 : 룰, 설정, 상수, 팀, 사운드
	public static void OnMatchTBLs()
	{
		// The widest group: it holds the sound, rule, config, constant, player, team, camera,
		// stadium, shader, AI and skill tables, so any screen reading one of these needs this
		// group called.
		tableMgr.Register(Singleton<SoundGroupTBL>.Inst);
		tableMgr.Register(Singleton<SoundListTBL>.Inst);
		tableMgr.Register(Singleton<GameRuleTBL>.Inst);
		tableMgr.Register(Singleton<GameConfigTBL>.Inst);
		tableMgr.Register(Singleton<GlobalConstTBL>.Inst);
		tableMgr.Register(Singleton<PlayerTBL>.Inst);
		tableMgr.Register(Singleton<TeamGroupTBL>.Inst);
		tableMgr.Register(Singleton<TeamListTBL>.Inst);
		tableMgr.Register(Singleton<TeamColorTBL>.Inst);
		tableMgr.Register(Singleton<PlayerDefinePartsItemTBL>.Inst);
		tableMgr.Register(Singleton<CameraDataTBL>.Inst);
		// SkillGradeTBL is registered here and SkillListTBL further down; no other group registers
		// either.
		tableMgr.Register(Singleton<SkillGradeTBL>.Inst);
		tableMgr.Register(Singleton<CommentatorTBL>.Inst);
		tableMgr.Register(Singleton<CommentatorListTBL>.Inst);
		tableMgr.Register(Singleton<ScaleDataTBL>.Inst);
		tableMgr.Register(Singleton<TeamUniformTBL>.Inst);
		tableMgr.Register(Singleton<AIDefenseConstTBL>.Inst);
		tableMgr.Register(Singleton<AIRunnerConstTBL>.Inst);
		tableMgr.Register(Singleton<GameCommonTBL>.Inst);
		tableMgr.Register(Singleton<OverrunPathTBL>.Inst);
		tableMgr.Register(Singleton<AISituationTBL>.Inst);
		tableMgr.Register(Singleton<IngameDirectionConditionTBL>.Inst);
		tableMgr.Register(Singleton<StadiumTBL>.Inst);
		tableMgr.Register(Singleton<StadiumConfigTBL>.Inst);
		// Both stadium option tables declare isOptional, unlike the other tables in this list
		// whose code is shown; their keys combine stadium ID with graphic quality.
		tableMgr.Register(Singleton<StadiumOptionTBL>.Inst);
		tableMgr.Register(Singleton<StadiumOptionColorTBL>.Inst);
		tableMgr.Register(Singleton<ShaderTBL>.Inst);
		tableMgr.Register(Singleton<SliceBattedBallTBL>.Inst);
		tableMgr.Register(Singleton<AISimulationTBL>.Inst);
		tableMgr.Register(Singleton<SkillListTBL>.Inst);
		tableMgr.Register(Singleton<BallDataTBL>.Inst);
		tableMgr.Register(Singleton<AIBuntConditionTBL>.Inst);
		tableMgr.Register(Singleton<AIRunnerConditionTBL>.Inst);
		tableMgr.Register(Singleton<AIPlayerChangeConstTBL>.Inst);
		tableMgr.Register(Singleton<AIBatterChangeConstTBL>.Inst);
		tableMgr.Register(Singleton<AIRunnerChangeConstTBL>.Inst);
		tableMgr.Register(Singleton<AIDefenseChangeConstTBL>.Inst);
		tableMgr.Register(Singleton<BeginnerCareTBL>.Inst);
		tableMgr.Register(Singleton<DefenseFormationTBL>.Inst);
		tableMgr.Register(Singleton<AutoDefenseFormationTBL>.Inst);
		tableMgr.Register(Singleton<AnimationShadowTBL>.Inst);
		tableMgr.Register(Singleton<PlayerDefinePitchTBL>.Inst);
		tableMgr.Register(Singleton<IngameDirectionConstTBL>.Inst);
		// HomerunDefineTBL is the only homerun table in this group; the goal point and special
		// ball tables come from OnSeasonTBLs.
		tableMgr.Register(Singleton<HomerunDefineTBL>.Inst);
	}

	// 튜토리얼 (팀 생성 포함)
	public static void OnTutorialTBLs()
	{
		// Only tutorial tables: the team, player and rule tables are not part of this group and
		// come from OnMatchTBLs.
		tableMgr.Register(Singleton<TutorialInfoTBL>.Inst);
		tableMgr.Register(Singleton<TutorialStepTBL>.Inst);
		tableMgr.Register(Singleton<TutorialGameConfigTBL>.Inst);
		tableMgr.Register(Singleton<TutorialInGameTBL>.Inst);
		tableMgr.Register(Singleton<TutorialInGameLineupTBL>.Inst);
		tableMgr.Register(Singleton<TutorialInGamePlayerPositionTBL>.Inst);
		tableMgr.Register(Singleton<TutorialInGamePlayerStatTBL>.Inst);
		tableMgr.Register(Singleton<TutorialRosterLineupTBL>.Inst);
		tableMgr.Register(Singleton<TutorialEnchantTBL>.Inst);
		tableMgr.Register(Singleton<TutorialTrainingTBL>.Inst);
		tableMgr.Register(Singleton<TutorialTrainingItemTBL>.Inst);
		tableMgr.Register(Singleton<TutorialCompleteRewardTBL>.Inst);
	}

	/// <summary>
	/// Registers nothing: GameRuleTBL is part of OnMatchTBLs, so calling only this group leaves no
	/// rule table registered.
	/// </summary>
	public static void OnRuleTBLs()
	{
	}

	/// <summary>
	/// Season group; besides the season tables, and the season homerun define and AI tables, it
	/// also carries HomerunGoalPointTBL and HomerunSpecialBallTBL.
	/// </summary>
	public static void OnSeasonTBLs()
	{
		tableMgr.Register(Singleton<SeasonSettingDifficultTBL>.Inst);
		tableMgr.Register(Singleton<SeasonGameMissionComboRewardTBL>.Inst);
		tableMgr.Register(Singleton<SeasonSpecTBL>.Inst);
		tableMgr.Register(Singleton<SeasonScheduleTBL>.Inst);
		tableMgr.Register(Singleton<SeasonHomerunTournamentTBL>.Inst);
		tableMgr.Register(Singleton<SeasonPostSeasonTBL>.Inst);
		tableMgr.Register(Singleton<SeasonPostSeasonRewardTBL>.Inst);
		tableMgr.Register(Singleton<SeasonMissionTBL>.Inst);
		tableMgr.Register(Singleton<SeasonGameMissionTBL>.Inst);
		tableMgr.Register(Singleton<SeasonActionPointTBL>.Inst);
		tableMgr.Register(Singleton<SeasonPennantRaceRewardTBL>.Inst);
		tableMgr.Register(Singleton<SeasonPlayerRewardTBL>.Inst);
		tableMgr.Register(Singleton<SeasonHomerunDefineTBL>.Inst);
		tableMgr.Register(Singleton<SeasonHomerunAITBL>.Inst);
		tableMgr.Register(Singleton<SeasonGameMvpPointTBL>.Inst);
		tableMgr.Register(Singleton<SeasonAwardPointFielderTBL>.Inst);
		tableMgr.Register(Singleton<SeasonAwardPointStarterTBL>.Inst);
		tableMgr.Register(Singleton<SeasonAwardPointRelieferTBL>.Inst);
		tableMgr.Register(Singleton<SeasonGameRewardItemTBL>.Inst);
		tableMgr.Register(Singleton<SeasonPlayerUpStatTBL>.Inst);
		tableMgr.Register(Singleton<SeasonDefaultUpStatTBL>.Inst);
		tableMgr.Register(Singleton<SeasonActionPointRewardTBL>.Inst);
		tableMgr.Register(Singleton<SeasonTeamLineupTBL>.Inst);
		tableMgr.Register(Singleton<HomerunGoalPointTBL>.Inst);
		tableMgr.Register(Singleton<HomerunSpecialBallTBL>.Inst);
	}

	/// <summary>
	/// Registers nothing: a homerun scene gets HomerunDefineTBL from OnMatchTBLs and the goal point
	/// and special ball tables from OnSeasonTBLs, so both of those groups must be called.
	/// </summary>
	public static void OnHomerunTBLs()
	{
	}

	// 클럽
	public static void OnClubTBLs()
	{
		// Club group, including the emblem design, back design, back color and back skin tables
		// and the daily and weekly club mission tables.
		tableMgr.Register(Singleton<ClubDefineTBL>.Inst);
		tableMgr.Register(Singleton<ClubAuthorityTBL>.Inst);
		tableMgr.Register(Singleton<ClubChangeTBL>.Inst);
		tableMgr.Register(Singleton<ClubDonateTBL>.Inst);
		tableMgr.Register(Singleton<ClubBuffTBL>.Inst);
		tableMgr.Register(Singleton<ClubBuffSlotTBL>.Inst);
		tableMgr.Register(Singleton<ClubDailyGiftTBL>.Inst);
		tableMgr.Register(Singleton<ClubAddDailyGiftTBL>.Inst);
		tableMgr.Register(Singleton<ClubEmblemDesignTBL>.Inst);
		tableMgr.Register(Singleton<ClubEmblemBackDesignTBL>.Inst);
		tableMgr.Register(Singleton<ClubEmblemBackColorTBL>.Inst);
		tableMgr.Register(Singleton<ClubEmblemBackSkinTBL>.Inst);
		tableMgr.Register(Singleton<ClubLevelUpTBL>.Inst);
		tableMgr.Register(Singleton<MissionClubDailyTBL>.Inst);
		tableMgr.Register(Singleton<MissionClubWeeklyTBL>.Inst);
	}

	public static void OnClubOccupyTBLs()
	{
		// Occupy tables only; the club definition, authority and buff tables come from OnClubTBLs.
		tableMgr.Register(Singleton<ClubOccupyDefineTBL>.Inst);
		tableMgr.Register(Singleton<ClubOccupyInfoTBL>.Inst);
		tableMgr.Register(Singleton<ClubOccupyBuffTBL>.Inst);
		tableMgr.Register(Singleton<ClubOccupyRankRewardTBL>.Inst);
	}
}
