/*
 * Turns a game situation value into display text by looking up localized strings through
 * Manage.Utility, optionally with a count. The one-argument overload returns the base text. The
 * two-argument overload decides, for each situation, whether the count is appended, replaces the
 * text or is ignored.
 */
using Match;

namespace Unit
{
	public static class Utility
	{
		public static string GetResultFromSituationType(GameSituationType res)
		{
			switch (res)
			{
			case GameSituationType.HIT:
				return Manage.Utility.GetString(900351);
			case GameSituationType.HIT_2B:
				return Manage.Utility.GetString(900352);
			case GameSituationType.HIT_3B:
				return Manage.Utility.GetString(900353);
			case GameSituationType.BB:
				return Manage.Utility.GetString(900354);
			case GameSituationType.HBP:
				return Manage.Utility.GetString(900355);
			case GameSituationType.SF:
				return Manage.Utility.GetString(900356);
			case GameSituationType.SAC:
				return Manage.Utility.GetString(900357);
			case GameSituationType.E:
				return Manage.Utility.GetString(900358);
			case GameSituationType.SB:
				return Manage.Utility.GetString(900359);
			case GameSituationType.CS:
				return Manage.Utility.GetString(900360);
			case GameSituationType.PKO:
				return Manage.Utility.GetString(900361);
			case GameSituationType.SO:
				return Manage.Utility.GetString(900362);
			case GameSituationType.GO:
				return Manage.Utility.GetString(900363);
			case GameSituationType.AO:
				return Manage.Utility.GetString(900364);
			case GameSituationType.GDP:
				return Manage.Utility.GetString(900365);
			case GameSituationType.TP:
				return Manage.Utility.GetString(900366);
			case GameSituationType.CHANGE_IN:
				return Manage.Utility.GetString(900372);
			case GameSituationType.CHANGE_OUT:
				return Manage.Utility.GetString(900371);
			case GameSituationType.HR:
				return Manage.Utility.GetString(900368);
			case GameSituationType.OOB:
				return Manage.Utility.GetString(900393);
			}
			// Any unlisted situation shows "-".
			return "-";
		}

		public static string GetResultFromSituationType(GameSituationType res, int extraValue)
		{
			string resultFromSituationType = Utility.GetResultFromSituationType(res);
			// A count of zero or less gives an empty suffix; otherwise the count is formatted with
			// string 900395.
			string arg = (0 >= extraValue) ? string.Empty : Manage.Utility.GetStringFormat(900395, new object[]
			{
				extraValue
			});
			switch (res)
			{
			case GameSituationType.HIT:
			case GameSituationType.HIT_2B:
			case GameSituationType.HIT_3B:
			case GameSituationType.BB:
			case GameSituationType.HBP:
			case GameSituationType.SF:
			case GameSituationType.SAC:
			case GameSituationType.GO:
				// These cases append the suffix after a space, so with no count the text ends in a
				// trailing space.
				return string.Format("{0} {1}", resultFromSituationType, arg);
			case GameSituationType.E:
			case GameSituationType.SB:
			case GameSituationType.CS:
			case GameSituationType.PKO:
			case GameSituationType.SO:
			case GameSituationType.AO:
			case GameSituationType.GDP:
			case GameSituationType.TP:
			case GameSituationType.CHANGE_IN:
			case GameSituationType.CHANGE_OUT:
			case GameSituationType.OOB:
				// These cases ignore extraValue and return the base text.
				return resultFromSituationType;
			case GameSituationType.HR:
			{
				// For HR, counts 1 to 4 each select their own string in place of the base text
				// plus suffix; any other count gives the base HR text.
				if (extraValue == 1)
				{
					return Manage.Utility.GetString(900388);
				}
				if (extraValue == 2)
				{
					return Manage.Utility.GetString(900389);
				}
				if (extraValue == 3)
				{
					return Manage.Utility.GetString(900390);
				}
				if (extraValue == 4)
				{
					return Manage.Utility.GetString(900391);
				}
				return resultFromSituationType;
			}
			}
			// Unlisted situations give "-", the same as in the one-argument overload.
			return "-";
		}
	}
}
