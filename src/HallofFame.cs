/*
 * Mission sub-scene for the hall of fame. Enter shows the UI and asks the server for the list.
 * Item clicks lead to ranking lists, which come either from HallofFameManager's cache or from a
 * rank request. Rows in the opened boxes can request a user's lineup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;	

public class HallofFame : MissionSubScene
{
	private HallofFameUI ui;
	/// <summary>
	/// Set by Initialize and never cleared, so ui.Apply runs only on the first Enter of this
	/// instance.
	/// </summary>
	private bool bOnce = false;

	public HallofFame(MissionScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.HallofFame, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();

		AppScene.Change((int)sceneType);
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(954000));

		ui = sceneUI.ActiveUI(Type.HallofFame) as HallofFameUI;

		sceneProtocol.OnSend_R_HALLOFFAME_LIST();

		Initialize ();
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(Type.HallofFame);
		ui = null;
		base.Exit();
	}

	bool Initialize()
	{
		if (bOnce == false)
		{
			// Uses the entry count that HallofFameManager holds right after the list request is
			// sent.
			ui.Apply(Singleton<HallofFameManager>.Inst.GetData().Count, new System.Action<HallofFameManager.TYPE, int>(OnItemClick));
			bOnce = true;
		}

		return true;
	}

	public void StateChange(Type type)
	{
		scene.StateChange(type);
	}

	public void RefreshTotalRank()
	{
		// Skips the refresh when Exit has already cleared ui.
		if(ui != null)
		{
			ui.RefreshTotalRank(Singleton<HallofFameManager>.Inst.GetData());
		}
	}

	public void RefreshRankingList(HallofFameManager.TYPE type, int subType)
	{
		List<HallofFameRankingData> list = Singleton<HallofFameManager>.Inst.GetWeeklyData(type, Singleton<HallofFameManager>.Inst.Weekly, subType);
		// When no list is cached for this type, week and subType, it requests one instead of
		// opening a box.
		if(list == null)
		{
			sceneProtocol.OnSend_R_HALLOFFAME_RANK((byte)type, subType, (byte)Singleton<HallofFameManager>.Inst.Weekly);
		}
		else
		{
			// WEEKLY opens the weekly box, and every other type opens the total box.
			if(type == HallofFameManager.TYPE.WEEKLY)
			{
				HallofFameWeeklyRankingBox.Open (subType, list, OnClickUserLineupView);
			}
			else
			{
				HallofFameTotalRankingBox.Open (subType, list, OnClickUserLineupView);
			}
		}
	}

	public void OnItemClick(HallofFameManager.TYPE type, int subType)
	{
		RefreshRankingList (type, subType);
	}

	public void RecvReward(int totalvalue, List<HallofFameRankingData> datalist)
	{
		HallofFameRewardBox.Open (totalvalue, datalist);
	}

    private void OnClickUserLineupView(int nUserKey, byte btUserDevision)
    {
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(nUserKey, btUserDevision);
    }
}
