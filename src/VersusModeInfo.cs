/// <summary>
/// Describes a versus match for the shared game mode display. The game mode is always Versus. The
/// mode label depends on modeType: Action and Simulation share one string id, Friendly uses
/// another, and anything else gets a fallback. The value text formats the away or home rank point.
/// MakeModeInfo copies the current mode and both teams' rank points, so both teams need user info.
/// </summary>
public class VersusModeInfo : Match.GameModeInfo
{
	public Versus.eModeType modeType;
	public VersusModeInfo() : base() {}

	public override Match.GameMode GetGameMode()
	{
		return Match.GameMode.Versus;
	}

	public override string GetModeString()
	{
		string modeString = string.Empty;
		switch(this.modeType)
		{
		case Versus.eModeType.Action:
		case Versus.eModeType.Simulation:
			modeString = Manage.Utility.GetString(910075);
			break;
		case Versus.eModeType.Friendly:
			modeString = Manage.Utility.GetString(910076);
			break;
		default:
			modeString = Manage.Utility.GetString(910053);
			break;
		}

		return modeString;
	}

	public override string GetValueString(bool isAway)
	{
		return Manage.Utility.GetStringFormat(910090, isAway ? this.awayValue : this.homeValue);
	}

	public static VersusModeInfo MakeModeInfo(VersusManager versusMgr) {
		return new VersusModeInfo()
		{
			modeType = versusMgr.curModeType,
			awayValue = versusMgr.matchDataMgr.teamMgr.awayTeam.userInfo.nowRankingPoint,
			homeValue = versusMgr.matchDataMgr.teamMgr.homeTeam.userInfo.nowRankingPoint,
		};
	}
}
