using Xunit;

public class TeamTests
{
	static void LoadEquipTables()
	{
		if (Singleton<ItemTBL>.Inst.length == 0) Assert.True(Singleton<ItemTBL>.Inst.Initialize());
		if (Singleton<EquipListTBL>.Inst.length == 0) Assert.True(Singleton<EquipListTBL>.Inst.Initialize());
		if (Singleton<EquipGradeTBL>.Inst.length == 0) Assert.True(Singleton<EquipGradeTBL>.Inst.Initialize());
		if (Singleton<EquipPartsGradeTBL>.Inst.length == 0) Assert.True(Singleton<EquipPartsGradeTBL>.Inst.Initialize());
	}

	[Fact]
	public void EquipmentIsReadyToTranscendOnlyAtItsGradesExpCapAndNeverAtTheTopGrade()
	{
		LoadEquipTables();

		// 1등급 배트: 경험치 한도 1000
		EquipBase bat = new EquipBase(1, 41000101, 999);
		Assert.True(bat.isValid);
		Assert.False(bat.isTranscend);

		bat.SetEquipBase(41000101, 1200);
		Assert.Equal(1000, bat.exp);
		Assert.True(bat.isTranscend);

		// 최고 등급(다음 등급 없음)은 한도에 닿아도 초월할 수 없다
		EquipBase top = new EquipBase(2, 41000301, 3000);
		Assert.True(top.isTranscendMax);
		Assert.False(top.isTranscend);
	}
}
