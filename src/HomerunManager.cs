using UnityEngine;

/// <summary>
/// Singleton for the homerun mode: owns the match data manager that the homerun match runs on.
/// </summary>
public class HomerunManager : Singleton<HomerunManager>
{
	/// <summary>
	/// The menu the homerun scene opens on; its number is the scene's first sub-scene.
	/// </summary>
	public enum MenuType
	{
		FindFriend = 0,
		Max
	}

	//! data manager
	Match.DataManager m_matchDataMgr;
	public Match.DataManager matchDataMgr
	{
		get
		{
			if (m_matchDataMgr == null)
				m_matchDataMgr = new Match.DataManager(Match.GameMode.HomerunMode);
			return m_matchDataMgr;
		}
	}
}
