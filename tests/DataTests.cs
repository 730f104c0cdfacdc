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

	[Fact]
	public void MoneyIsKeptPerKindAndGoldIsThePointBalance()
	{
		UserBase user = new UserBase();
		user.SetMoney(E_GAME_MONEY.eGM_POINT, 1500);
		user.SetMoney(E_GAME_MONEY.eGM_CASH, 30);

		// 서버가 알려준 잔액으로 바꾼다 (쓴 뒤의 잔액)
		user.InitPrevExchange();
		user.Point_Change(1200);
		user.Mileage_Change(7);

		Assert.Equal(1200, user.GetMoney(E_GAME_MONEY.GOLD));
		Assert.Equal(30, user.GetMoney(E_GAME_MONEY.eGM_CASH));
		Assert.Equal(7, user.GetMoney(E_GAME_MONEY.eGM_MILEAGE));
	}

	[Fact]
	public void OnlyATimedItemExpiresAndItsEquipSlotsAreRosterBits()
	{
		// 로스터 번호 = 비트 인덱스 (A = 1, B = 2)
		ItemData permanent = new ItemData(1, 49900001, 3, 0, 0, 0, false);
		Assert.False(permanent.isExpire);

		ItemData uniform = new ItemData(2, 41000001, 1, (int)ITEM_EFFECT_CATEGORY.UniformBuff, 5, 0, false, 3600, 0, 1 << 2);
		Assert.False(uniform.isExpire);
		Assert.True(uniform.xEquipSlot[2]);
		Assert.False(uniform.xEquipSlot[1]);

		uniform.nExpireTime = -1;
		Assert.True(uniform.isExpire);
	}
}
