/// <summary>
/// Builds the app's table set and tears it down again. Initialize hands table singletons to the
/// shared TableManager, partly through TableRegister group calls and partly through direct Register
/// calls. It then calls TableManager.Initialize once, and only after that refreshes custom colors
/// and the packet checker. Destroy calls TableManager.Destroy and then cleans up player search.
/// AppString's first lookup, StringTBL.GetString, reads one of the tables registered here.
/// </summary>
public static class AppTables
{
	/// <summary>
	/// Passes through TableManager's own validity flag. Initialize returns true no matter what this
	/// flag holds, so this property, not Initialize's result, is where table state shows up.
	/// </summary>
	public static bool isValid { get { return Singleton<TableManager>.Inst.isValid; } }

	/// <summary>
	/// All registration happens first and TableManager.Initialize runs once after all of it. A
	/// table added to this method therefore belongs above that call, or it will miss that
	/// initialization pass.
	/// </summary>
	public static bool Initialize()
	{
		// AppTables
		TableRegister.OnMatchTBLs();
		TableRegister.OnTutorialTBLs();
		// Each argument is the instance returned by Singleton<T>.Inst for that table type, the
		// same object any other Singleton<T>.Inst access for that type returns.
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreateListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerEnchantTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreateNationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerDefaultTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonMainBannerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringGuideTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AppMoveTBL>.Inst);	
		Singleton<TableManager>.Inst.Register(Singleton<ItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonMailTypeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonBroadCastTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupExpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupGivePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupNeedPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupResetPointTBL>.Inst);
		// StringTBL is the source AppString.GetString tries before falling back to its own
		// AppStringTBL list.
		Singleton<TableManager>.Inst.Register(Singleton<StringTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringTipTBL>.Inst);
		// StringPlayerTBL backs AppString.GetPlayerString, which uses no fallback, so player
		// strings come only from this table.
		Singleton<TableManager>.Inst.Register(Singleton<StringPlayerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringStaffrollTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonSlangTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonClubSlangTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonLoadingImgTBL>.Inst);
		// ContentsColorTBL supplies the label colors that the club history panel fetches with
		// ContentsColorTBL.GetColor for its static labels and percentage.
		Singleton<TableManager>.Inst.Register(Singleton<ContentsColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<UILabelOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineKindTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineEmblemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantStatUpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePitchColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionPenaltyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageScoutSendTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageScoutOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManagePieceAddTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemCostsTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemMixTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageUniformSpecTBL>.Inst);	
		Singleton<TableManager>.Inst.Register(Singleton<EquipListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipPartsGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipSetTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerPartsTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HOFTypeDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HOFWeeklyResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionDailyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionAchievementTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionGoogleAchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CollectionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CollectionListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageRosterAddTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantPerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantProtectTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantPerStringTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageInventoryTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageContractTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamDeckTBL>.Inst);	
		Singleton<TableManager>.Inst.Register(Singleton<PlayerSynergyTBL>.Inst);	
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineEnchantTBL>.Inst);	
		Singleton<TableManager>.Inst.Register(Singleton<ManageReleaseTBL>.Inst);		
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradePlayerPointTBL>.Inst);			
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOfferPlayerKindTBL>.Inst);		
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOfferOverallTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeCountTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillChangeCostTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TrainingCostTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TrainingOpenCostTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TrainingTimeShortenTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemExchangeTBL>.Inst);		
		Singleton<TableManager>.Inst.Register(Singleton<VersusDefineTBL>.Inst);		
		Singleton<TableManager>.Inst.Register(Singleton<VersusUserGroupPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusNewWeeklyResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusEmoticonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusGameBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusWeeklyGoalListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusTodayMatchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusGameResultItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MarketCommonPriceTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MarketSearchTBL>.Inst);		
		Singleton<TableManager>.Inst.Register(Singleton<MarketSalePriceRangeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MileageResetTBL>.Inst);		
		Singleton<TableManager>.Inst.Register(Singleton<ChargeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ChargeMonthTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonShopColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonShopImageTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePackageTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<DailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<NewDailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<NewDailyMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TurnVersusActivePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TurnVersusActivePointGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TurnVersusInningResultItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TurnVersusDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<FriendInviteTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialPitchingGuideTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPitchingGuideTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonBattingGuideTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonStreakRecordTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ShopDirectDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ShopDirectListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusUserManageTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipSetEffectTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonQuickMenuTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<QuickMenuBlockTBL>.Inst);

		// Rule
		TableRegister.OnRuleTBLs();
		// Season
		TableRegister.OnSeasonTBLs();	
		// Homerun
		TableRegister.OnHomerunTBLs();
		// Club
		TableRegister.OnClubTBLs();
		// The club occupation group is the last TableRegister group, following the rule, season,
		// homerun and club groups.
		TableRegister.OnClubOccupyTBLs();

		// SystemDefineTBL is registered last, immediately before TableManager.Initialize.
		// CustomColor.Refresh and PacketChecker.Refresh come after that call, so they run only
		// once every table above has been through initialization. PacketChecker receives
		// SystemDefine.NetworkLatencyTime as it reads at that moment.
		Singleton<TableManager>.Inst.Register(Singleton<SystemDefineTBL>.Inst);
		 
		// Initialize
		Singleton<TableManager>.Inst.Initialize();

		// 색상 초기화
		CustomColor.Refresh();

		// 패킷 로스차징 타임
		PacketChecker.Refresh(SystemDefine.NetworkLatencyTime);

		// Returns true in every case, independent of TableManager.isValid.
		return true;
	}

	/// <summary>
	/// Reverses Initialize in two steps.
	/// </summary>
	public static void Destroy()
	{
		// TableManager is torn down before PlayerSearch.Cleanup, so the cleanup runs after the
		// tables are destroyed.
		Singleton<TableManager>.Inst.Destroy();

        // 플레이어 검색 초기화
        PlayerSearch.Cleanup();
	}
}
