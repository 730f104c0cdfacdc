using UnityEngine;

/// <summary>
/// 경기장에 만들어 둔 선수 오브젝트 하나 (선수 ID 로 다시 찾는다)
/// </summary>
public class PlayerHash
{
	public int nPlayerID;
	public GameObject go;

	public PlayerHash(int playerID, GameObject gameObject)
	{
		nPlayerID = playerID;
		go = gameObject;
	}
}
