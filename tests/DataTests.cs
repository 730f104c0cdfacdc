using System;
using Xunit;

public class DataTests
{
	[Fact]
	public void ExpireTimerCountsDownFromActiveAndANeverStartedTimerIsExpired()
	{
		ExpireTimer never = default(ExpireTimer);
		Assert.True(never.isExpire);
		Assert.Equal(TimeSpan.Zero, never.remainTime);

		ExpireTimer timer = new ExpireTimer();
		timer.Active(90 * 60);
		Assert.False(timer.isExpire);
		Assert.Equal(1, timer.hours);
		Assert.InRange(timer.minutes, 29, 30);
		Assert.InRange(timer.seconds, 90 * 60 - 2, 90 * 60);

		timer.Active(-5);
		Assert.True(timer.isExpire);
		Assert.True(timer.seconds < 0);
		Assert.Equal(0d, timer.totalSeconds);
	}

	// 친구 목록의 교체: 같은 팀이 다시 오면 새로 넣지 않고 그 정보(접속 여부)로 바꾼다
	// (요청 수락으로 친구가 되는 길은 ScenesTests 의 친구 씬 테스트가 간다)
	[Fact]
	public void AFriendAddedAgainReplacesTheOneInTheList()
	{
		FriendManager friends = new FriendManager();
		friends.AddFriend(FriendType.Accept, new FriendData { friendIndex = 77, friendName = "Tigers" }, true);
		friends.AddFriend(FriendType.Accept, new FriendData { friendIndex = 77, friendName = "Tigers", btOnline = 1 }, true);

		Assert.Equal(1, friends.GetFriends(FriendType.Accept).Count);
		Assert.True(friends.GetFriend(FriendType.Accept, 77).isOnline);
	}

	[Fact]
	public void HallOfFameRankingsAreAskedForUntilReceivedAndTheAllTimeOneIgnoresTheWeek()
	{
		HallofFameManager hof = new HallofFameManager();
		hof.Weekly = 12;
		Assert.Null(hof.GetWeeklyData(HallofFameManager.TYPE.WEEKLY, hof.Weekly, 3));

		var weekly = new System.Collections.Generic.List<HallofFameRankingData> { new HallofFameRankingData(3, 1, 5, "A", 40, 1, 9, 82) };
		var total = new System.Collections.Generic.List<HallofFameRankingData> { new HallofFameRankingData(3, 1, 2, "B", 900, 1, 8, 82) };
		hof.ApplyRankingPlayer(12, 3, weekly);
		hof.ApplyRankingPlayer(-1, 3, total);

		Assert.Same(weekly, hof.GetWeeklyData(HallofFameManager.TYPE.WEEKLY, 12, 3));
		Assert.Null(hof.GetWeeklyData(HallofFameManager.TYPE.WEEKLY, 13, 3));
		Assert.Same(total, hof.GetWeeklyData(HallofFameManager.TYPE.TOTAL, 13, 3));
	}

	[Fact]
	public void PieceExchangeSpendsThePiecesAndTheDailyCapCountsTheExtension()
	{
		var data = new PlayerPiece.PlayerPieceData(1001, "event", 0, 30, 5);
		var ready = new PlayerPiece.PiecePlayerInfo(2, 5001, 0, 1000);
		ready.SetExchangeInfo(new PlayerPiece.PieceExchangeInfo(10, 40600001, 12, 1));
		var notYet = new PlayerPiece.PiecePlayerInfo(1, 5002, 0, 1000);
		notYet.SetExchangeInfo(new PlayerPiece.PieceExchangeInfo(10, 40600001, 3, 1));
		data.AddPiecePlayer(notYet);
		data.AddPiecePlayer(ready);

		data.SortPiecePlayerInfoList();
		Assert.Same(ready, data.pPlayerList[0]);

		data.FindPiecePlayer(2).UpdateExchange();
		Assert.True(ready.isHave);
		Assert.Equal(2, ready.pExcInfo.havePiece);
		Assert.False(ready.isExchangeActive);

		data.UpdateTodayMaxPiece(5);
		data.UpdateTodayMaxPiece(8);
		Assert.Equal(5, data.todayMaxPiece);
		Assert.Equal(3, data.todayMaxAddPiece);
	}

	[Fact]
	public void ScoutEventsAreKeptPerKindAndNoOptionChosenHasNoSale()
	{
		ScoutEventInfo events = new ScoutEventInfo();
		events.SetFreeEvent(1, new ScoutFreeEvent(1, 0));
		events.SetFreeEvent(2, new ScoutFreeEvent(1, 600));
		events.SetScouterEvent(3, new ScouterEvent(5, 20, 0, 0));
		events.SetOptionEvent(SCOUTER_OPTION_TYPE.eSOT_LEAGUE, 30);

		// 무료 영입은 기다림이 끝난 종류만
		Assert.True(events.IsActiveFreeEventByKind(1) && events.GetFreeEventExpireTimeByKind(1) <= 0);
		Assert.InRange(events.GetFreeEventExpireTimeByKind(2), 598, 600);
		Assert.False(events.IsActiveFreeEventByKind(3));

		Assert.Equal(20, events.GetEventScoutDispatchSale(3));
		Assert.Equal(0, events.GetEventScoutDispatchSale(1));

		byte sale = 99;
		Assert.False(events.IsActiveOptionEventByType(SCOUTER_OPTION_TYPE.eSOT_NONE, ref sale));
		Assert.Equal(0, sale);
		Assert.True(events.IsActiveOptionEventByType(SCOUTER_OPTION_TYPE.eSOT_LEAGUE, ref sale));
		Assert.Equal(30, sale);
	}

	[Fact]
	public void ItemsAreCountedDownAndLeaveTheInventoryAtZeroAndOnlyATimedOneExpires()
	{
		ItemManager items = new ItemManager();
		items.AddItem(501, 49900001, 10, false, 0, 0);
		items.AddItem(502, 41000001, 1, false, 3600, 0);

		// 같은 인벤 번호를 다시 받으면 개수만 바뀐다
		items.AddItem(501, 49900001, 7, false, 0, 0);
		ItemData gold;
		Assert.True(items.GetItemByUniqueID(501, out gold));
		Assert.Equal(7, gold.nStackCount);
		Assert.False(gold.isExpire);		// 기간 없는 아이템은 만료되지 않는다

		items.UseItem(501, 3);
		Assert.Equal(4, items.GetItemByItemID(49900001).nStackCount);
		items.UseItem(501, 4);
		Assert.Null(items.GetItemByItemID(49900001));
		Assert.False(items.UseItem(501, 1));

		// 유니폼: 로스터마다 하나, 벗기면 다른 로스터는 그대로
		Assert.False(items.OnEquipUniform(1, 502, 41000002));
		Assert.True(items.OnEquipUniform(1, 502, 41000001));
		Assert.True(items.OnEquipUniform(2, 502, 41000001));
		Assert.True(items.UnEquipUniform(1, 0));
		Assert.False(items.UnEquipUniform(1, 0));
		ItemData uniform;
		items.GetItemByUniqueID(502, out uniform);
		Assert.True(uniform.xEquipSlot[2]);
		Assert.False(uniform.xEquipSlot[1]);

		// 기간제: 남은 기간이 지나면 만료
		Assert.False(uniform.isExpire);
		uniform.nExpireTime = -1;
		Assert.True(uniform.isExpire);
	}
}
