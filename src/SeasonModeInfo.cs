/*
 * Describes a season match for display: MakeModeInfo copies year, level, round, series and each
 * team's league, division and mode value from the season manager, and MakeHRDerbyInfo does the
 * same for a home-run derby without team data. The overrides then turn these values into localized
 * title and per-team value strings.
 */
using UnityEngine;
using Match;
using Manage;
using Utility = Manage.Utility;

public class SeasonModeInfo : GameModeInfo
{
	public TeamInfo awayTeam;
	public TeamInfo homeTeam;

	/// <summary>
	/// Stored as an int and exposed as SeasonSeries through seasonSeries.
	/// </summary>
	private int seriesNo { get; set; }
	private int typeNo { get; set; }
	public bool isHRDerby { get; private set; }
	public int seasonYear { get; private set; }
	public int seasonLevel { get; private set; }
	public int seasonRound { get; private set; }

	public SeasonSeries seasonSeries
	{
		get { return (SeasonSeries)seriesNo; }
		private set { seriesNo = (int)value; }
	}

	public override GameMode GetGameMode()
	{
		return GameMode.Season;
	}

	public override string GetModeString()
	{
		string _series = string.Empty;

		// A derby title uses only the year; otherwise a series name is chosen and then wrapped
		// with year and round.
		if (isHRDerby)
		{
			_series = Utility.GetStringFormat(910184, seasonYear); // {0} HR DERBY
		}
		else
		{
			switch (seasonSeries)
			{
				case SeasonSeries.PennantRace:
					_series = Utility.GetString(910055);
					break;
				case SeasonSeries.PostSeason_C:
					// This series uses a literal string instead of a localized lookup.
					_series = "와일드카드";
					break;
				case SeasonSeries.PostSeason_B:
					_series = Utility.GetString(910056);
					break;
				case SeasonSeries.PostSeason_A:
					_series = Utility.GetString(910057);
					break;
				case SeasonSeries.PostSeason_S:
					_series = Utility.GetString(910058);
					break;
				// Any series not listed above uses the default name.
				default:
					_series = Utility.GetString(910052);
					break;
			}

			// The regular season uses its own format string, while all other series share one;
			// each is filled with year, series name and round.
			if (seasonSeries == SeasonSeries.RegularSeason)
			{
				_series = Utility.GetStringFormat(910167, seasonYear, _series, seasonRound);
			}
			else
			{
				_series = Utility.GetStringFormat(910054, seasonYear, _series, seasonRound);
			}
		}

		return _series;
	}

	public override string GetValueString(bool isAway)
	{
        // The value is shown as at least 1: a 0 or -1 from GetSeasonModeValue, for example from a
        // missing post-season schedule, displays as 1.
        int value = isAway ? awayValue : homeValue;
		string _value = Utility.GetLeagueString(isAway ? awayTeam.leagueNo : homeTeam.leagueNo);

		// Outside CYVERA, the league name is replaced by a fixed string and the division is left out.
		if (!Config.isCYVERA) _value = Utility.GetString(910011);
		
		string _division = string.Format("{0} ", Utility.GetDivisionString(isAway ? awayTeam.divisionNo : homeTeam.divisionNo));

		if (!Config.isCYVERA) _division = string.Empty;
		
		_value = string.Format("{0} - {1}{2}{3}", _value, _division, (0 < value) ? value : 1, Utility.GetString(910018));

		return _value;
	}

	public static SeasonModeInfo MakeModeInfo(SeasonManager seasonMgr, int awayTeamId, int homeTeamId)
	{
		SeasonModeInfo modeInfo = new SeasonModeInfo();

		// With no manager or season info, the returned object keeps default values, including zero
		// league and division.
		if ((null != seasonMgr) && (null != seasonMgr.seasonInfo))
		{
			modeInfo.seasonYear = seasonMgr.seasonInfo.seasonYear; // 910054(GetStringFormat)
			modeInfo.seasonLevel = seasonMgr.seasonInfo.seasonLevel;
			modeInfo.seasonRound = seasonMgr.seasonInfo.roundNumber; // 910054(GetStringFormat)
			modeInfo.seasonSeries = seasonMgr.seasonInfo.seriesType; // 910054(Replace with GetString)
			modeInfo.isHRDerby = false;

			modeInfo.awayValue = seasonMgr.GetSeasonModeValue(modeInfo.seasonSeries, awayTeamId); // 910018(GetString)
			modeInfo.homeValue = seasonMgr.GetSeasonModeValue(modeInfo.seasonSeries, homeTeamId); // 910018(GetString)

			// TeamInfo is a struct held in fields, so Set updates these copies in place; a null
			// team leaves them at 0.
			modeInfo.awayTeam.Set(seasonMgr.teamMgr.FindTeam(awayTeamId));
			modeInfo.homeTeam.Set(seasonMgr.teamMgr.FindTeam(homeTeamId));
		}

		return modeInfo;
	}

	public static SeasonModeInfo MakeHRDerbyInfo(SeasonInfo seasonInfo)
	{
		SeasonModeInfo modeInfo = new SeasonModeInfo();

		if (null != seasonInfo)
		{
			modeInfo.seasonYear = seasonInfo.seasonYear; // 910054(GetStringFormat)
			modeInfo.seasonLevel = seasonInfo.seasonLevel;
			modeInfo.seasonRound = seasonInfo.roundNumber; // 910054(GetStringFormat)
			modeInfo.seasonSeries = seasonInfo.seriesType; // 910054(Replace with GetString)
			modeInfo.isHRDerby = true;

			// Derby info carries no team values; the teams keep their default league and division.
			modeInfo.awayValue = 0;
			modeInfo.homeValue = 0;
		}

		return modeInfo;
	}

	public struct TeamInfo
	{
		public int leagueNo { get; private set; }
		public int divisionNo { get; private set; }

		public void Set(Season.Team team)
		{
			if (null == team)
			{
				return;
			}

			leagueNo = team.league;
			divisionNo = team.division;
		}
	}
}
