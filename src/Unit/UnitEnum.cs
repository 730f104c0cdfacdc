// 유닛 UI 가 쓰는 열거형
namespace UnitEnum
{
	// 선수 기록 : 타자 기록은 B_Game 부터 B_ALL 앞까지, 투수 기록은 P_Game 부터 P_ALL 앞까지 (PlayerRecordUI 가 이 순서로 칸을 찾는다)
	public enum PlayerRecord
	{
		None = -1,

		B_Game,
		B_Bat,
		B_SacrificeHit,
		B_Hit1,
		B_Hit2,
		B_Hit3,
		B_Homerun,
		B_RBI,
		B_Runs,
		B_StrikeOut,
		B_Balls,
		B_BallD,
		B_StealTry,
		B_StealSuccess,
		B_AB,
		B_HIT,
		B_AVG,
		B_OBP,
		B_SLG,
		B_OPS,
		B_ALL,

		P_Game,
		P_Outs,
		P_Win,
		P_Lose,
		P_Hold,
		P_Save,
		P_OpponentBat,
		P_SacrificeHit,
		P_PHit,
		P_PHomerun,
		P_PRuns,
		P_PStrikeOut,
		P_Balls,
		P_BallD,
		P_QS,
		P_CG,
		P_SHO,
		P_Inning,
		P_BSD,
		P_ERA,
		P_OBA,
		P_WHIP,
		P_ALL,

		// 시즌 수상 부문 : 위의 기록과 같은 값이면 그 기록 칸으로 보인다
		Bat = B_AVG,		// 타율
		Hr = B_Homerun,		// 홈런
		Rbi = B_RBI,		// 타점
		Run = B_Runs,		// 득점
		Slg = B_SLG,		// 장타율
		Bo = B_OBP,			// 출루율
		Wobba = P_ALL + 1,	// 타자 wOBA
		Bao = P_OBA,		// 피안타율
		Whip = P_WHIP,
		Inn = P_Inning,		// 이닝
		Hr_A = P_PHomerun,	// 피홈런
		Wobpa,				// 투수 wOBA
	}

	// 선수 능력치 : 투수 능력치는 8 아래, 타자 능력치는 8 부터 (PlayerStatCompareUI)
	public enum PlayerStat
	{
		P_Control,
		P_Movement,
		P_Power,
		P_Speed,
		P_Stamina,
		P_Spirits,
		P_Recovery,

		B_LContact = 8,
		B_RContact,
		B_Power,
		B_Eye,
		B_Speed,
		B_Defense,
		B_Throw,
	}

	public enum PlayerStatType
	{
	}

	public enum Size
	{
		Small,
		Medium,
		Large,
	}

	public enum CardKind
	{
		FrontCard,
		BackCard,
		SmallCard,
	}

	public enum Language
	{
		Korean,
		English,
	}

	public enum IconSize
	{
		IconSize_64,
	}

	public enum Length
	{
		Short,
		Full,
	}

	public enum TeamSymbol
	{
		Symbol_32,
		CYVERA,
		SYVIZO,
	}

	public enum PositionType
	{
		MainPos,
		LineupPos,
	}

	public enum TeamEmblem
	{
		Emblem_Primart,
	}
}
