/*
 * Runs the collection tab of the mission scene. Enter shows the collection UI and wires its filter
 * and selection callbacks. Filtering regroups the list by league, and selecting opens the detail
 * box. A reward press is checked locally before the request goes out through the scene protocol.
 * The reply comes back to OnRecvReward, which shows the reward item and refreshes both the list
 * and the detail box.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The collection sub-scene: the user's collections grouped by team (filtered by league), the
/// detail of the chosen one, and its reward once enough of its cards are held.
/// </summary>
public class MissionCollection : MissionSubScene
{
	private CollectionUI ui;
	/// <summary>
	/// Starts at All and keeps the last chosen filter for every later Refresh.
	/// </summary>
	private Collection.LeagueOption league = Collection.LeagueOption.All;

	public MissionCollection(MissionScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.Collection, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();

		AppScene.Change((int)sceneType);
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(953001));

		ui = sceneUI.ActiveUI(Type.Collection) as CollectionUI;
		if (ui != null)
		{
			ui.filterAction = OnFilter;
			ui.SelectThemaAction = OnSelectThema;
			Refresh();
		}
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(Type.Collection);
		// Cleared so that Refresh and OnRecvReward skip the list once the tab has been left.
		ui = null;
		base.Exit();
	}

	void Refresh()
	{
		if (ui != null)
			ui.Apply(Singleton<CollectionManager>.Inst.GetCollectionGroupList(league));
	}

	void OnFilter(Collection.LeagueOption option)
	{
		league = option;
		Refresh();
	}

	void OnSelectThema(CollectionData data)
	{
		CollectionDetailBoxUI.Open(data, OnReward);
	}

	void OnReward(int collectionUID)
	{
		// A collection that is unknown or not in the NeedReward state shows the error message and
		// sends nothing.
		CollectionData data = Singleton<CollectionManager>.Inst.GetMyCollectionInfo(collectionUID);
		// 보상을 받을 수 있는 컬렉션만 요청한다.
		if (data == null || data.State != CollectionSeriesData.State.NeedReward)
		{
			MessageUI.Active(940302, 2);
			return;
		}
		sceneProtocol.OnSend_R_COLLECTION_REWARD(collectionUID);
	}

	public void OnRecvReward(bool isOK, int collectionUID)
	{
		if (!isOK)
		{
			MessageUI.Active(940302, 2);
			return;
		}

		CollectionData data = Singleton<CollectionManager>.Inst.GetMyCollectionInfo(collectionUID);
		CollectionSeriesData info = (data != null) ? data.GetBasicInfo() : null;
		// Without series info the item dialog is skipped, but both views still refresh.
		if (info != null)
			MessageItemBoxUI.OpenDialog(MessageItemBoxUI.TYPE.Item, info.RewardItemID, info.RewardItemCount, MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(940303));

		if (ui != null)
			ui.Refresh();
		CollectionDetailBoxUI.Refresh();
	}
}
