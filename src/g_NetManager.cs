/*
 * Unity component that drives the NetworkManager on each physics step and routes what it reports.
 * FixedUpdate first checks the resume timeout, then handles at most one action from frameUpdate.
 * Connect results go to OnConnectResult and disconnects to OnDisconnectResult. Received packets go
 * either to OnRecvMessageSystem, for reconnect, resume and server-address replies, or to the
 * per-server receive callbacks. A game-server disconnect enters reconnect mode, the request sent
 * on the new connection is settled by the NET_USER_RECONNECT reply, and resuming the app starts a
 * resume handshake with a five-second limit per server.
 */
using UnityEngine;
using Gong.Platform;

public class g_NetManager : MonoBehaviour
{
	private NetworkManager        _networkmanager;
	private INetworkAction        _networkAction;
	/// <summary>
	/// Callbacks are stored as object and cast at call time to the NetworkCallBack delegate types
	/// OnConnectResult, OnRecvMessage, OnRecvMessageAx and OnRecvMessageCx.
	/// </summary>
	private object                _callback_connect;
	private object                _callback_recv;
    private object                _callback_recv_Ax;
    private object                _callback_recv_Cx;
	private dgMessage            onEvent;

	// about connect
	SERVER_TYPE ConnectingServerType;

	/// <summary>
	/// True from app resume until no server is still waiting for its resume reply, or until the
	/// timeout disconnects them all; it also stops a second resume from restarting the wait.
	/// </summary>
	bool bOnResumeConnectionStatus;

	public void Initialize(NetworkManager networkmanager, INetworkAction networkAction)
	{
		_networkmanager = networkmanager;
		_networkAction = networkAction;
		// Clears stale packet locks before the disorder watch starts, then watches with a
		// 30-second limit and reports through OnPacketDisorder.
		PacketChecker.UnlockAll();
		PacketChecker.Active(gameObject, 30f, OnPacketDisorder);
	}

	/// <summary>
	/// Checks GSERVER, ASERVER and CSERVER in turn; the first whose resume state has lasted over 5
	/// seconds clears all three states and disconnects everything. Example: resume at 100.0 with
	/// ASERVER still waiting at 105.2 gives 5.2 &gt; 5, which triggers DisconnectByResume.
	/// </summary>
	private void UpdateResumeConnectCheck(float fNow)
	{
		if (bOnResumeConnectionStatus == true)
		{
			if (_networkmanager != null)
			{
				if (_networkmanager.GetResumeConnectionState(SERVER_TYPE.GSERVER) == true)
				{
					float f_startTime = _networkmanager.GetResumeConnectionStateTime(SERVER_TYPE.GSERVER);
					if (fNow - f_startTime > 5f)
					{
						Debug.LogError("#Network : Resume Check Error!!");
						_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.GSERVER);
			        	_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.ASERVER);
			        	_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CSERVER);
						DisconnectByResume();
						return;
					}
				}
			}

			if (_networkmanager != null)
			{
				if (_networkmanager.GetResumeConnectionState(SERVER_TYPE.ASERVER) == true)
				{
					float f_startTime = _networkmanager.GetResumeConnectionStateTime(SERVER_TYPE.ASERVER);
					if (fNow - f_startTime > 5f)
					{
						Debug.LogError("#Network : Resume Check Error!!");
						_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.GSERVER);
			        	_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.ASERVER);
			        	_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CSERVER);
						DisconnectByResume();
						return;
					}
				}
			}

			if (_networkmanager != null)
			{
				if (_networkmanager.GetResumeConnectionState(SERVER_TYPE.CSERVER) == true)
				{
					float f_startTime = _networkmanager.GetResumeConnectionStateTime(SERVER_TYPE.CSERVER);
					if (fNow - f_startTime > 5f)
					{
						Debug.LogError("#Network : Resume Check Error!!");
						_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.GSERVER);
			        	_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.ASERVER);
			        	_networkmanager.OnResumeConnectionStateSuccess(SERVER_TYPE.CSERVER);
						DisconnectByResume();
						return;
					}
				}
			}			
		}
	}

	private void DisconnectByResume()
	{
		// Clearing the flag first stops UpdateResumeConnectCheck from acting again; the login
		// scene follows the three disconnects.
		bOnResumeConnectionStatus = false;
		_networkmanager.Disconnect(SERVER_TYPE.GSERVER);
		_networkmanager.Disconnect(SERVER_TYPE.ASERVER);
		_networkmanager.Disconnect(SERVER_TYPE.CSERVER);
		
		if (_networkAction != null)
			_networkAction.GoToLoginScene(true);
	}


	//---------------------------------------------------------------------
	// 메인 업데이트 함수.
	//---------------------------------------------------------------------
	void FixedUpdate()
	{
		// update resume logic
		float fNow = Time.realtimeSinceStartup;
		// realtimeSinceStartup ignores Time.timeScale, so the 5-second resume limit is measured in
		// real seconds.
		UpdateResumeConnectCheck(fNow);

		// _networkmanager must be set by Initialize before the first FixedUpdate, because it is
		// used here without a null check. A null action means nothing happened this step.
		NetworkAction Action = _networkmanager.frameUpdate(fNow);
		if (Action == null)
			return;

		switch (Action.eAction)
		{
		case NETWORK_ACTION.eNET_ONCONNECT:
			OnConnectResult(Action.bResult, Action.ServerType);
			break;
		case NETWORK_ACTION.eNET_ONDISCONNECT:
			OnDisconnectResult(Action.ServerType);
			break;
		case NETWORK_ACTION.eNET_RECV_TCP:
			// Reconnect, resume-state and server-address replies are handled here and never reach
			// the game callbacks.
			if (Action.packetType == (ushort)PROTOCOL_SYSTEM.NET_USER_RECONNECT ||
				Action.packetType == (ushort)PROTOCOL_SYSTEM.NET_CHANGE_RESUME_CONNECTION_STATE)
			{
				OnRecvMessageSystem(Action.packetType, Action.ServerType, new PacketRead(Action._buff));
				return;
			}

			if ((ushort)PROTOCOL_SYSTEM.NET_CHANGE_SERVER_ADDR == Action.packetType)
			{
				OnRecvMessageSystem(Action.packetType, Action.ServerType, new PacketRead(Action._buff));
				return;
			}

			OnRecvMessage(Action.packetType, Action.ServerType, new PacketRead(Action._buff));
			break;
		}
	}

	//---------------------------------------------------------------------
	// 네트워크 매니저에서 데이터를 받는 delegate 함수들
	//---------------------------------------------------------------------
	public object Callback_recv { set {_callback_recv = value;} }
    public object Callback_recv_Ax { set { _callback_recv_Ax = value; } }
    public object Callback_recv_Cx { set { _callback_recv_Cx = value; } }
	public object Callback_connect { set {_callback_connect = value;} }

	//////////////////////////////////////////////////////////////////////////
	// Connect만 불리는 곳
	//////////////////////////////////////////////////////////////////////////
	//---------------------------------------------------------------------
	// 네트워크 매니저에서 연결시도후 결과를 알려주는 함수.
	//---------------------------------------------------------------------
	private void OnConnectResult(bool bResult, SERVER_TYPE _ServerType)
	{
		switch (_ServerType)
		{
		// On a successful BSERVER connect, R_USER_CONNECT with a byte 0 and an int 0 is queued and
		// the connect callback is skipped; a failed connect falls through to the callback.
		case SERVER_TYPE.BSERVER:
			//접속에 성공하면 u_num을 보내준다
			if (bResult)
			{
				PacketWriter pw = _networkmanager.PacketEx(PROTOCOL_TYPE.R_USER_CONNECT, PACKET_ENCRYPT_TYPE.pET_NONE);
				pw.Serialize((byte)0);
				pw.Serialize((int)0);
				pw.SendPacketBx();
				return;
			}
			break;

		case SERVER_TYPE.GSERVER:
		case SERVER_TYPE.ASERVER:
		case SERVER_TYPE.CSERVER:
			// A connect made while the server is in reconnect mode sends NET_USER_RECONNECT
			// instead of calling the callback. Without a stored ticket nothing is sent, and the
			// outcome arrives as the server's reply in OnRecvMessageSystem.
			if (bResult && Singleton<NetworkManager>.Inst.IsReconnect(_ServerType))
			{
				Debug.LogWarning("##Newwork Reconnect Success!");
				ReconnectTicket Ticket;
				if (Singleton<NetworkManager>.Inst.FindTicket(_ServerType, out Ticket))
				{
					// AES body: the ticket's token and key, the client IP as ASCII, and the
					// current local time as an OLE Automation date. It is sent with bSystem true
					// on the same server that just connected.
					PacketWriter pw = _networkmanager.PacketEx(PROTOCOL_SYSTEM.NET_USER_RECONNECT, PACKET_ENCRYPT_TYPE.pET_AES);
					pw.Serialize(Ticket.GameToken);
					pw.Serialize(Ticket.TokenKey);
					pw.SerializeA(Garlania.Analytics.ClientIP);
					pw.Serialize(System.DateTime.Now.ToOADate());
					switch (_ServerType)
					{
					case SERVER_TYPE.GSERVER:
						pw.SendPacketEx(true);
						break;

					case SERVER_TYPE.ASERVER:
						pw.SendPacketAx(true);
						break;

					case SERVER_TYPE.CSERVER:
						pw.SendPacketCx(true);
						break;
					}
				}
				return;
			}
			break;
		}

		//접속에 실해하거나 game server가 reconnect 상태가 아니면 callback Action을 호출해줌
		if (_callback_connect != null)
		{
			NetworkResult result = new NetworkResult();
			result.bResult = bResult;
			result.ServerType = _ServerType;
			((NetworkCallBack.OnConnectResult)_callback_connect)(result);
		}
	}

	//---------------------------------------------------------------------
	// 네트워크 매니저에서 연결이 끊김을 알려주는 함수.
	//---------------------------------------------------------------------
	private void OnDisconnectResult(SERVER_TYPE _ServerType)
	{
		UnityEngine.Debug.LogWarning(string.Format("###network disconnected!!! {0}", _ServerType));

		// Lock lists are cleared on any server's disconnect, including BSERVER, which gets no
		// further handling here.
		PacketChecker.UnlockAll();

		switch (_ServerType)
		{
		case SERVER_TYPE.GSERVER:
			//공용 재접속 시도
			UpdateReconnectMode(_ServerType, true);
			break;

		// Losing the system or chat server starts no reconnect; the game returns to the menu
		// scene.
		case SERVER_TYPE.ASERVER:	// 시스템
		case SERVER_TYPE.CSERVER:	// Chatting
			if (_networkAction != null)
				_networkAction.GoToMenuScene();
			break;
		}
	}

	private void Reconnect()
	{
		Debug.LogWarning("##Newwork Reconnect Try!");

		// Retries every server still flagged for reconnect, so one call covers all of them.
		if (Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.GSERVER) ||
			Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.ASERVER) ||
			Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.CSERVER))
		{
			if (Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.GSERVER))
			{
				_networkmanager.ConnectToServerEx(null, SERVER_TYPE.GSERVER);
			}
			if (Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.ASERVER))
			{
				_networkmanager.ConnectToServerEx(null, SERVER_TYPE.ASERVER);
			}
			if (Singleton<NetworkManager>.Inst.IsReconnect(SERVER_TYPE.CSERVER))
			{
				_networkmanager.ConnectToServerEx(null, SERVER_TYPE.CSERVER);
			}
		}
	}

	private void UpdateReconnectMode(SERVER_TYPE _ServerType, bool bReconnectMode)
	{
		// Enters reconnect mode once per server, and a second disconnect while already
		// reconnecting does nothing. If a network action is present it receives Reconnect to run
		// later; otherwise Reconnect runs now.
		if (bReconnectMode == true && Singleton<NetworkManager>.Inst.IsReconnect(_ServerType) == false)
		{
			Singleton<NetworkManager>.Inst.Reconnect(_ServerType, bReconnectMode);
			if (_networkAction != null)
				_networkAction.OnReconnectMode(Reconnect);
			else
				Reconnect();
		}
	}

	private void OnPacketDisorder()
	{
		if (_networkAction != null)
		{
			_networkAction.OnPacketDisorder();
		}
	}

	//---------------------------------------------------------------------
	// 시스템 패킷 케이스
	//---------------------------------------------------------------------
	private void OnRecvMessageSystem(ushort pType, SERVER_TYPE _ServerType, PacketRead reader)
	{
		if (pType == (ushort)PROTOCOL_SYSTEM.NET_USER_RECONNECT)
		{
			// reconnect는 재접속 결과를 확인하기 위해 netmanager 의 recv system queue를 사용한다.
			byte btResult = reader.ReadByte();
			// Result 0 means success and is followed by the account number and token key, read in
			// that order to refresh the stored ticket before reconnect mode ends.
			if (0 == btResult)	// 성공
			{
				// 키 업데이트
				int _nAccountNo = reader.ReadInt32();
				int _nTokenKey = reader.ReadInt32();
				Singleton<NetworkManager>.Inst.UpdateTicket(_ServerType, _nAccountNo, _nTokenKey);

				// 리컨넥 모드 종료
				Singleton<NetworkManager>.Inst.Reconnect(_ServerType, false);
				GPSDK.PushLog("##Newwork Reconnect Success Final!");

				if (_networkAction != null)
					_networkAction.OnBreakGamePlay();
			}
			else
			{
				// Any other result drops that server and returns to the login scene.
				Singleton<NetworkManager>.Inst.Disconnect(_ServerType);
				GPSDK.PushLog(string.Format("###network Reconnect Fail!"));
				if (_networkAction != null)
					_networkAction.GoToLoginScene(false);
			}
		}
		else if (pType == (ushort)PROTOCOL_SYSTEM.NET_CHANGE_SERVER_ADDR)
		{
			// connect GSever
			byte btResult = reader.ReadByte();

			// disconnect auth server
			_networkmanager.Disconnect(ConnectingServerType);

			// connect success
			if (0 == btResult)
			{
				// Later address changes disconnect GSERVER, the type recorded here; before the
				// first success, ConnectingServerType holds its default value. The new address is
				// a 32-bit IP and a 16-bit port, passed to UpdateServerInfo for GSERVER.
				ConnectingServerType = SERVER_TYPE.GSERVER;
				uint uiIP = reader.ReadUInt32();
				ushort usPort = reader.ReadUInt16();
				_networkmanager.UpdateServerInfo(SERVER_TYPE.GSERVER, uiIP, usPort);
			}
			else
			{
				GPSDK.PushLog(string.Format("###network G Server Not Exists!!! {0}", btResult));
			}
		}
		else if (pType == (ushort)PROTOCOL_SYSTEM.NET_CHANGE_RESUME_CONNECTION_STATE)
		{
			// Each server's own state is cleared on its own; the shared flag is cleared once no
			// server is still waiting for its resume reply.
			bOnResumeConnectionStatus = false;
			if (_networkmanager != null)
			{
				_networkmanager.OnResumeConnectionStateSuccess(_ServerType);
				// Example: after a resume flags all three servers, a GSERVER reply clears only
				// GSERVER, so the flag stays true until ASERVER and CSERVER reply too.
				bOnResumeConnectionStatus = _networkmanager.GetResumeConnectionState(SERVER_TYPE.GSERVER) ||
					_networkmanager.GetResumeConnectionState(SERVER_TYPE.ASERVER) ||
					_networkmanager.GetResumeConnectionState(SERVER_TYPE.CSERVER);
			}
			GPSDK.PushLog("ResumeConnectionStatus = " + bOnResumeConnectionStatus);
		}
	}

	private void OnRecvMessage(ushort pType, SERVER_TYPE _ServerType, PacketRead reader)
	{
		try
		{
			// BSERVER, GSERVER and any other type share the default PROTOCOL_TYPE callback.
			switch (_ServerType)
			{
				case SERVER_TYPE.ASERVER:
				if (_callback_recv_Ax != null)
				{
	                ((NetworkCallBack.OnRecvMessageAx)_callback_recv_Ax)((PROTOCOL_TYPE_AX)pType, reader);
	            }
	            break;

				case SERVER_TYPE.CSERVER:
				if (_callback_recv_Cx != null)
				{
	                ((NetworkCallBack.OnRecvMessageCx)_callback_recv_Cx)((PROTOCOL_TYPE_CX)pType, reader);
	            }
	            break;

				default:
				if (_callback_recv != null)
				{
	                ((NetworkCallBack.OnRecvMessage)_callback_recv)((PROTOCOL_TYPE)pType, reader);
				}
	            break;
			}
		}
		catch (System.Exception e)
		{
			// Any exception from a handler, including a failed callback cast, is logged and passed
			// to the network action, so FixedUpdate keeps running.
			GPSDK.PushLog(e.ToString());
			Singleton<GameGlobal>.Inst.LogFile(e.ToString());
            if (_networkAction != null)
            {
                _networkAction.OnException(new ExceptionParser(e).ToString());
            }
		}
	}

	private void OnApplicationQuit()
	{
		Singleton<NetworkManager>.Inst.Release();
		GPSDK.PushLog("#Network::~OnApplicationQuit");
	}



	void OnApplicationPause(bool pauseStatus)
	{
		GPSDK.PushLog(string.Format("OnApplicationPause arg : {0}", pauseStatus));
		if (pauseStatus == false)
		{
			// Every resume reapplies the never-sleep and landscape-only rotation settings.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.orientation = ScreenOrientation.AutoRotation;
			
			// The resume handshake starts only when none is running, so all three servers share
			// one start time.
			if (_networkmanager != null && bOnResumeConnectionStatus == false)
			{
				bOnResumeConnectionStatus = true;
				float fNow = Time.realtimeSinceStartup;
				_networkmanager.OnResumeConnectionState(SERVER_TYPE.GSERVER, fNow);
				_networkmanager.OnResumeConnectionState(SERVER_TYPE.ASERVER, fNow);
				_networkmanager.OnResumeConnectionState(SERVER_TYPE.CSERVER, fNow);
			}
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{
		GPSDK.PushLog(string.Format("OnApplicationFocus arg : {0}", focusStatus));
	}

	/// <summary>
	/// Only one delegate is kept: a second call before the delay ends replaces it, and the first
	/// DelayMessage to fire runs the newer one and clears it.
	/// </summary>
	public void SendMessage(dgMessage _arg, float fDelay)
	{
		onEvent = _arg;
		Invoke("DelayMessage", fDelay);
	}

	void DelayMessage()
	{
		if (onEvent != null)
			onEvent();
		onEvent = null;
	}
}
