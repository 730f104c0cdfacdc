/*
 * Routes server replies for the mission scene. Each known answer is first parsed by GProtocol,
 * then handed to the matching sub-scene if the scene currently holds it. The send methods only
 * forward requests to GProtocol. Unknown packet types go to GlobalProtocol, so shared packets are
 * still handled while this scene is active.
 */
using UnityEngine;
using Net;

/// <summary>
/// Handles server replies while the mission scene is active (daily missions and their rewards, hall
/// of fame lists and rankings, collection rewards); anything it does not know is passed to GlobalProtocol.
/// </summary>
public class MissionSceneProtocol : SceneProtocol<MissionScene>
{
	public override void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_DAILY_MISSION_INFO:	OnRecv_A_DAILY_MISSION_INFO(reader); break;
			case PROTOCOL_TYPE.A_DAILY_MISSION_REWARD:	OnRecv_A_DAILY_MISSION_REWARD(reader); break;
			case PROTOCOL_TYPE.A_HOF_LIST:				OnRecv_A_HOF_LIST(reader); break;
			case PROTOCOL_TYPE.A_HOF_RANK:				OnRecv_A_HOF_RANK(reader); break;
			case PROTOCOL_TYPE.A_COLLECTION_REWARD:		OnRecv_A_COLLECTION_REWARD(reader); break;
			default:									GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
	}

	T GetSubScene<T>(MissionSubScene.Type type) where T : MissionSubScene
	{
		// Returns null when no scene is attached, and also when that sub-scene is absent or of
		// another class, so every handler null-checks the result.
		return (null != scene) ? scene.GetSubScene(type) as T : null;
	}

	#region Daily mission
	// 오늘의 일일 미션
	public void OnSend_R_DAILY_MISSION_INFO()
	{
		GProtocol.OnSend_R_DAILY_MISSION_INFO();
	}

	// 달성한 미션들의 보상 받기
	public void OnSend_R_DAILY_MISSION_REWARD(System.Collections.Generic.List<int> missionUIDs)
	{
		GProtocol.OnSend_R_DAILY_MISSION_REWARD(missionUIDs);
	}

	void OnRecv_A_DAILY_MISSION_INFO(PacketRead reader)
	{
		// GProtocol stores the data first, so Refresh reads the new missions.
		GProtocol.OnRecv_A_DAILY_MISSION_INFO(reader);

		MissionDaily daily = GetSubScene<MissionDaily>(MissionSubScene.Type.Mission);
		if (null != daily)
			daily.Refresh();
	}

	void OnRecv_A_DAILY_MISSION_REWARD(PacketRead reader)
	{
		System.Collections.Generic.List<MissionDailyData> rewarded = null;
		// The daily tab gets only the success flag; the rewarded list is not used here.
		Result result = GProtocol.OnRecv_A_DAILY_MISSION_REWARD(reader, ref rewarded);

		MissionDaily daily = GetSubScene<MissionDaily>(MissionSubScene.Type.Mission);
		if (null != daily)
			daily.OnRecvReward(result.isOK);
	}
	#endregion

	#region HallofFame
	// 명예의 전당 1위 기록들
	public void OnSend_R_HALLOFFAME_LIST()
	{
		GProtocol.OnSend_R_HOF_LIST();
	}

	// 기록 종류 하나의 순위표 (주간 / 통산)
	public void OnSend_R_HALLOFFAME_RANK(byte type, int subType, byte weekly)
	{
		GProtocol.OnSend_R_HOF_RANK(type, subType, weekly);
	}

	void OnRecv_A_HOF_LIST(PacketRead reader)
	{
		GProtocol.OnRecv_A_HOF_LIST(reader);

		HallofFame hallofFame = GetSubScene<HallofFame>(MissionSubScene.Type.HallofFame);
		if (null != hallofFame)
			hallofFame.RefreshTotalRank();
	}

	void OnRecv_A_HOF_RANK(PacketRead reader)
	{
		HofRankTypeInfo typeInfo;
		Result result = GProtocol.OnRecv_A_HOF_RANK(reader, out typeInfo);
		// A failed rank reply leaves the screen unchanged, and typeInfo is not read.
		if (!result.isOK) return;

		HallofFame hallofFame = GetSubScene<HallofFame>(MissionSubScene.Type.HallofFame);
		if (null != hallofFame)
			hallofFame.RefreshRankingList(typeInfo.type, typeInfo.subType);
	}
	#endregion

	#region Collection
	// 컬렉션 보상 받기
	public void OnSend_R_COLLECTION_REWARD(int collectionUID)
	{
		Result result = GProtocol.OnSend_R_COLLECTION_REWARD(collectionUID);
		// A Locked result shows no message; any other failure shows the generic error message.
		if (!result.isOK && result != Result.Locked)
			MessageUI.Active(940302, 2);
	}

	void OnRecv_A_COLLECTION_REWARD(PacketRead reader)
	{
		int collectionUID = 0;
		Result result = GProtocol.OnRecv_A_COLLECTION_REWARD(reader, ref collectionUID);

		// The result and uid are passed on even on failure, and OnRecvReward shows the error
		// itself.
		MissionCollection collection = GetSubScene<MissionCollection>(MissionSubScene.Type.Collection);
		if (null != collection)
			collection.OnRecvReward(result.isOK, collectionUID);
	}
	#endregion
}
