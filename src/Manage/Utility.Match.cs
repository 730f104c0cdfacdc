namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// 지금 타석의 타자(bBatter) 또는 마운드의 투수의 모드 기록 (시즌이면 시즌 누적)
		/// </summary>
		public static IRecord GetRecord(bool bBatter)
		{
			Match.GameManager gameMgr = Match.Instance.gameMgr;
			if (gameMgr == null)
				return null;
			Match.Player player = bBatter ? gameMgr.attackTeam.curBatter : gameMgr.defenseTeam.pitcher;
			if (player == null || player.playerBase == null)
				return null;
			return UtilityUI.GetRecordByMode(Match.Instance.gameMode, player.teamID, player.playerBase);
		}
	}
}
