/*
 * Holds match-wide debug values and edits the innings, counts and scores in gameInfo. Each edit
 * invokes the static onEvent afterward, so listeners can refresh. Update forces Time.timeScale to
 * 0 on every frame while stop is set.
 */
using UnityEngine;
using Match;

public class cheat_util : cheatBase
{
	public bool	speedAccept;
	public float	AISimulationSpeed;
	
	public bool	stop;
	
	public bool	staticOverall;
	
	public int	overallAway = 130;
	public int	overallHome = 130;
	
	public int	LackCount = 1000000;
	public bool	forceLack;
	
	public int	batterAdmissionNO = 1;
	public int	pitcherAdmissionNO = 1;

	public bool	randomBallCount;
	
	public IngameDirectionType ingameDirection;
	
	public bool	useForceAdmission;	//이밴트 전에 체크하여 밸런스 보정을 한다.
	public bool	useActive;

	/// <summary>
	/// Static, so one listener is shared by every instance. Each Inc or Dec method invokes it even
	/// when the value did not change.
	/// </summary>
	static public delegateVoid onEvent = null;

	public delegate void delegateVoid();

	void Update()
	{
		if (stop) {
			Time.timeScale = 0f;
		} else {
		}
	}
	
	/// <summary>
	/// Has no override keyword, so it hides cheatBase.Initialize. CheatManager's calls through
	/// cheatBase run the base method, which sets the same vr field.
	/// </summary>
	public void Initialize(CheatManager mod)
	{
		vr = mod;
	}
	
	public int overallValue(bool home)
	{
		return home ? overallHome : overallAway;
	}
	
	public void SetDirection()
	{
		{
			// IngameDirectionType.Max returns early, before the interface is reset.
			if (ingameDirection == IngameDirectionType.Max)
				return;

			// Resets the interface before the direction plays.
			gameMgr.gameInterface.OnReset();
						
			gameMgr.PlayDirection(ingameDirection);
		}
	}
	
	public int admissionValue(bool bBatter)
	{
		return bBatter ? batterAdmissionNO : pitcherAdmissionNO;
	}
	
	// inc dec
	
	public void IncInning()
	{
		// The inning stays within 1 to inningLimit. At the limit it is left unchanged, but onEvent
		// still fires.
		if (gameMgr.gameInfo.inning < gameMgr.gameInfo.inningLimit) {
			gameMgr.gameInfo.SetInning (gameMgr.gameInfo.inning + 1);
		}

		if (onEvent != null)
			onEvent ();

	}
	
	public void DecInning()
	{
		// Stops at 1, the lower end of the range.
		if (gameMgr.gameInfo.inning > 1 ) {
			gameMgr.gameInfo.SetInning (gameMgr.gameInfo.inning - 1);
		}

		if (onEvent != null)
			onEvent ();
	}
	
	public void IncStrikeCount()
	{
		// Any range checks on the count are left to gameInfo.
		gameMgr.gameInfo.IncStrikeCount ();

		if (onEvent != null)
			onEvent ();
	}
	
	public void DecStrikeCount()
	{
		gameMgr.gameInfo.DecStrikeCount ();

		if (onEvent != null)
			onEvent ();
	}
	
	public void IncBallCount()
	{
		gameMgr.gameInfo.IncBallCount ();

		if (onEvent != null)
			onEvent ();
	}
	
	public void DecBallCount()
	{
		gameMgr.gameInfo.DecBallCount ();

		if (onEvent != null)
			onEvent ();
	}
	
	public void IncOutCount()
	{
		gameMgr.gameInfo.IncOutCount ();

		if (onEvent != null)
			onEvent ();
	}
	
	public void DecOutCount()
	{
		gameMgr.gameInfo.DecOutCount ();

		if (onEvent != null)
			onEvent ();
	}
	
	public void IncScore(bool bHome)
	{
		// Scores are changed directly on gameScore, with no range check here.
		if (bHome) {
			gameMgr.gameInfo.gameScore.homeScore++;
		} else {
			gameMgr.gameInfo.gameScore.awayScore++;
		}

		if (onEvent != null)
			onEvent ();
	}
	
	public void DecScore(bool bHome)
	{
		if (bHome) {
			gameMgr.gameInfo.gameScore.homeScore--;
		} else {
			gameMgr.gameInfo.gameScore.awayScore--;
		}

		if (onEvent != null)
			onEvent ();
	}

	public void SetEffAlwaysShow(bool bShow)
	{
		// Covers both teams' batters and pitchers. Null players and players without parts are
		// skipped, and the others are given the flag and ActiveSetItemEffect(-1, bShow).
		for (int i = 0; i < gameMgr.attackTeam.batters.Length; i++)
		{
			if (gameMgr.attackTeam.batters[i] != null && gameMgr.attackTeam.batters[i].parts != null)
			{
				gameMgr.attackTeam.batters[i].parts.alwaysActive = bShow;
				gameMgr.attackTeam.batters[i].parts.ActiveSetItemEffect(-1, bShow);
			}
		}
		
		for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; i++)
		{
			if (gameMgr.attackTeam.pitchers[i] != null && gameMgr.attackTeam.pitchers[i].parts != null)
			{
				gameMgr.attackTeam.pitchers[i].parts.alwaysActive = bShow;
				gameMgr.attackTeam.pitchers[i].parts.ActiveSetItemEffect(-1, bShow);
			}
		}
		
		for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; i++)
		{
			if (gameMgr.defenseTeam.pitchers[i] != null && gameMgr.defenseTeam.pitchers[i].parts != null)
			{
				gameMgr.defenseTeam.pitchers[i].parts.alwaysActive = bShow;
				gameMgr.defenseTeam.pitchers[i].parts.ActiveSetItemEffect(-1, bShow);
			}
		}
		
		for (int i = 0; i < gameMgr.defenseTeam.batters.Length; i++)
		{
			if (gameMgr.defenseTeam.batters[i] != null && gameMgr.defenseTeam.batters[i].parts != null)
			{
				gameMgr.defenseTeam.batters[i].parts.alwaysActive = bShow;
				gameMgr.defenseTeam.batters[i].parts.ActiveSetItemEffect(-1, bShow);
			}
		}
	}
}
