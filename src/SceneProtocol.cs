using UnityEngine;

/// <summary>
/// A scene's protocol: while its scene (TScene) is alive it owns the network receive callback
/// (OnRecvMessage, which passes what it does not handle to GlobalProtocol); Destroy hands the
/// callback back to GlobalProtocol.
/// </summary>
public abstract class SceneProtocol<TScene> : IProtocol where TScene : class, IScene
{
	protected TScene scene { get; private set; }

	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	public bool Initialize(IScene obj)
	{
		scene = obj as TScene;
		if (null == scene)
		{
			Debug.LogErrorFormat("[PROTOCOL] {0} object failed!", typeof(TScene).Name);
			return false;
		}

		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}

	public void Destroy()
	{
		scene = null;
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}

	public abstract void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader);
}
