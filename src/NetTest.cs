/*
 * A Unity test component that drives a game-server connection through the NetworkManager singleton
 * from on-screen IMGUI buttons. Pressing Connect initializes the manager, requests a connection
 * whose outcome arrives in OnConnectResult, and registers OnRecvMessage for incoming packets. A
 * successful connect sets bConnected, which hides the Connect button, and sends a user-connect
 * request. Quitting the application disconnects the same server type.
 */
using UnityEngine;

public class NetTest : MonoBehaviour
{
	protected int m_nRecvCount = 0;
	protected bool bConnected = false;

	/// <summary>
	/// Passed to every connect call and to Disconnect, so they all target the same connection.
	/// </summary>
	private SERVER_TYPE ServerType = SERVER_TYPE.GSERVER;

	void Start ()
	{
		
	}

	void OnApplicationQuit()
	{
		Debug.Log("NetTest::~OnApplicationQuit");
		Singleton<NetworkManager>.Inst.Disconnect(ServerType);
	}

	void OnApplicationFocus(bool focused) {
		Debug.Log("NetTest::~OnApplicationFocus:" + focused);
	}

	void OnApplicationPause(bool paused) {
		Debug.Log("NetTest::~OnApplicationPause:" + paused);
	}

	void OnGUI()
	{
		string cBuffer = string.Empty;
		
		GUIStyle labelstyle = new GUIStyle(GUI.skin.label);
		labelstyle.fontSize = 20;
		
		GUIStyle buttonstyle = new GUIStyle(GUI.skin.button);
		buttonstyle.fontSize = 20;
		
		GUI.Label(new Rect(10, 10, 500, 90), cBuffer, labelstyle);

		// The && short-circuits, so this button is drawn only while bConnected is false.
		if (!bConnected && GUI.Button(new Rect(10, 100, 250, 70), "Connect", buttonstyle))
		{
            Singleton<NetworkManager>.Inst.Initialize();
            Singleton<NetworkManager>.Inst.ConnectedToServer("203.0.113.10", 19004, OnConnectResult, ServerType);
			Singleton<NetworkManager>.Inst.CallBackRecv(OnRecvMessage);
		}

		if (GUI.Button(new Rect(10, 200, 250, 70), "SendPacket", buttonstyle))
		{

		}

		if (GUI.Button(new Rect(10, 100, 250, 70), "ReConnect", buttonstyle))
		{
			Singleton<NetworkManager>.Inst.Initialize();
			// Reports to OnReConnectResult instead and does not register a receive handler again.
			Singleton<NetworkManager>.Inst.ConnectedToServer("203.0.113.10", 19004, OnReConnectResult, ServerType);
		}
	}

	void OnReConnectResult(NetworkResult result)
	{
		if (result.bResult)
		{
			Debug.LogWarning("##Network re connect success!!");
		}
	}

	void OnConnectResult(NetworkResult result)
	{
		if (result.bResult)
		{
			bConnected = true;

			PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_USER_CONNECT);
			// The request body is a uint followed by a ushort, both zero here.
			pw.Serialize((uint)0);
			pw.Serialize((ushort)0);
			pw.SendPacketEx();
			Debug.LogWarning("##Network connect success!!");
		}
		else
		{
			Debug.LogError("##Network connect failed!!");
		}

	}

	void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		switch (pType)
		{
			case PROTOCOL_TYPE.A_USER_CONNECT:
				{
					// Reply fields are read in a fixed order: a byte, a uint32 user id, then two
					// uint16 values.
					byte bResult = reader.ReadByte();
					uint nUserId = reader.ReadUInt32();
					ushort BounceVal = reader.ReadUInt16();
					ushort usPort = reader.ReadUInt16();
					
					break;
				}
			default:
				// Every protocol type other than A_USER_CONNECT is handled here.
				Debug.LogError("##Network unknown packet!!");
				break;
		}
	}
}
