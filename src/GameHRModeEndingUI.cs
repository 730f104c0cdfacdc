/*
 * Shows the user's home-run count, longest distance and best point score at the end of a home-run
 * mode game. SetActive(state) turns it on only in GameEnd and GameExit, and only in home-run mode.
 * OnEnter then fills the labels from the user player of the player round. Missing data at any step
 * shows zeros.
 */
using UnityEngine;
using Match;

/// <summary>
/// 홈런 모드 끝: 친 홈런 수와 최고 비거리, 점수.
/// </summary>
public class GameHRModeEndingUI : UIBase, IGameStateUI
{
	[SerializeField] private UILabel label_HRCount;
	[SerializeField] private UILabel label_Distance;
	[SerializeField] private UILabel label_Point;
	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private DataManager dataMgr { get { return Match.Instance.dataMgr; } }
	private HRDerby hrData { get { return dataMgr.hrDerby; } }
	private HRDerbyRound playerRound { get { return hrData != null ? hrData.GetPlayerRound() : null; } }
	private HRDerbyPlayerEx hrPlayer { get { return playerRound != null ? playerRound.GetUserPlayer() : null; } }

	public override void Init()
	{
		base.Init();
		SetActive(false);
	}

	public void Apply()
	{
		UIUtil.SetLabel(label_HRCount, (hrPlayer != null ? hrPlayer.totalCount : 0).ToString());
		// The cast truncates the distance, so 123.9 shows 123.
		UIUtil.SetLabel(label_Distance, (hrPlayer != null ? (int)hrPlayer.maxDistance : 0).ToString());
		// The n0 format groups digits and drops decimals, for example 12345 as "12,345" under a
		// culture that uses commas.
		UIUtil.SetLabel(label_Point, string.Format("{0:n0}", hrPlayer != null ? hrPlayer.maxPoint : 0));
	}

	public void OnEnter(StateType state)
	{
		SetActive(state);
		if (!isActive)
			return;
		Apply();
	}

	public void OnUpdate(StateType state) { }
	public void OnExit(StateType state) { }

	public void SetActive(StateType state)
	{
		bool bActive = false;
		switch (state)
		{
		case StateType.GameEnd:
		case StateType.GameExit:
			bActive = gameMgr.isHomerunMode;
			break;
		}
		SetActive(bActive);
	}
}
