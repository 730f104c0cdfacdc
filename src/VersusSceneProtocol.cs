using UnityEngine;
using Net;

/// <summary>
/// While the versus scene is alive it owns the network receive callback: the mode's info and
/// match history refresh the versus screen; anything else goes to GlobalProtocol.
/// </summary>
public class VersusSceneProtocol : IProtocol
{
	private VersusScene scene { get; set; }

	private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

	public bool Initialize(IScene obj)
	{
		scene = obj as VersusScene;
		if (null == scene)
		{
			Debug.LogError("[PROTOCOL] versus scene object failed!");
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

	public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_VERSUS_INFO:		OnRecv_A_VERSUS_INFO(reader);		break;
			case PROTOCOL_TYPE.A_VERSUS_HISTORY:	OnRecv_A_VERSUS_HISTORY(reader);	break;
			default:								GlobalProtocol.OnRecvMessage(pType, reader);	break;
		}
	}

	void OnRecv_A_VERSUS_INFO(PacketRead reader)
	{
		GProtocol.OnRecv_A_VERSUS_INFO(reader);
		if (scene != null) scene.Refresh();
	}

	void OnRecv_A_VERSUS_HISTORY(PacketRead reader)
	{
		Versus.eModeType modeType;
		GProtocol.OnRecv_A_VERSUS_HISTORY(reader, out modeType);
		if (scene != null) scene.Refresh();
	}
}
