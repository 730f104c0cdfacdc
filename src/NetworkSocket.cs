/*
 * Wraps one TCP connection to a game server and frames its packets. Init builds a fresh TcpClient
 * and cipher, the client is then connected, and OnConnect takes the stream and marks the socket
 * connected. Disconnect tears everything down and nulls the cipher, so Init must run again before
 * reuse. PacketEncrpt and PacketDecrpt use the send and receive counters both as one-byte packet
 * sequences and as the XOR key, and Init, OnConnect and Disconnect all reset them.
 */
using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using com.mimul.crypt;

public class NetworkSocket
{
	SERVER_TYPE ServerType = SERVER_TYPE.SERVER_MAX;
	private TcpClient mClient;
	private NetworkStream mStream;

	/// <summary>
	/// Counts of packets sent and received on this connection; each packet's sequence byte and XOR
	/// key come from them.
	/// </summary>
	private int m_SendCount;
	private int m_RecvCount;

	private AESCipher m_Cipher;

	CONNECTION_STATUS m_eConnectStatus;

	float fHeartBeat;
	public bool IsPauseConnectionState;
	public float fCheckTime;

	public NetworkSocket()
	{

	}

	~NetworkSocket()
	{
		Disconnect();
	}

	public void Init(SERVER_TYPE _type, AddressFamily _af)
	{
		if (mClient != null)
			Disconnect();

		if (m_Cipher != null)
		{
			m_Cipher = null;
		}

		m_Cipher = new AESCipher(null, null);
		mClient = new TcpClient(_af);
		ServerType = _type;

		m_SendCount = 0;
		m_RecvCount = 0;
	}

	public void OnConnect()
	{
		// GetStream needs an already connected client, so this runs only after the connect has
		// finished.
		mStream = mClient.GetStream();


		m_SendCount = 0;
		m_RecvCount = 0;

		// These timeouts are in milliseconds, so blocking reads and writes give up after one
		// second.
		mClient.ReceiveTimeout = 1000;
		mClient.SendTimeout = 1000;

		ConnectStatus = CONNECTION_STATUS.eCS_CONNECTED;
	}

	public void Disconnect()
	{
		if (mClient != null)
		{
			if (mClient.Connected == true)
			{
				mClient.Client.Disconnect(false);
				mClient.Client.Close();
			}

			mClient.Close();

			mClient = null;
		}

		if (mStream != null)
		{
			mStream = null;
		}

		m_eConnectStatus = CONNECTION_STATUS.eCS_WAIT;
		m_SendCount = 0;
		m_RecvCount = 0;

		// With the cipher gone, CipherKey and any AES or XOR packet fail until Init creates a new
		// one.
		m_Cipher = null;
	}

	//---------------------------------------------------------------------
	// 현재 connect 되어 있는 서버 type을 가져온다.
	//---------------------------------------------------------------------
	public SERVER_TYPE ConnectServer { get {return ServerType ;} }

	//---------------------------------------------------------------------
	// 현재 소켓이 연결되어 있는 상태인지 체크하는 함수.
	//---------------------------------------------------------------------
	public bool Connected
	{
		// TcpClient.Connected reports the state as of the last socket operation, so a peer that
		// dropped silently still reads true here; ConnectCheck probes actively.
		get {
			if (mClient == null)
				return false;

			return mClient.Connected;
		}
	}

	//---------------------------------------------------------------------
	// 현재 소켓을 리턴하는 함수.
	//---------------------------------------------------------------------
	public TcpClient NetSocket()
	{
		if (mClient == null)
			throw new NullReferenceException("#Network : Disconnected Socket");

		return mClient;
	}

	//---------------------------------------------------------------------
	// 현재 스트림을 리턴하는 함수.
	//---------------------------------------------------------------------
	public NetworkStream NetStream()
	{
		if (mStream == null)
			throw new NullReferenceException("#Network : Disconnected net stream");

		return mStream;
	}

	//---------------------------------------------------------------------
	// CipherKey를 리턴한다.
	//---------------------------------------------------------------------
	public byte[] CipherKey {get { return m_Cipher.GetKey();}}

	// 현재 소켓의 커넥션 상태를 리턴하거나 설정하는 메서드
	public CONNECTION_STATUS ConnectStatus
	{
		get	{ return m_eConnectStatus; }
		set	{ m_eConnectStatus = value; }
	}

	public void UpdateHeartBeat(float fNow)
	{
		// Stores a deadline 180 units past fNow, in whatever clock the caller passes: fNow 10
		// gives 190, which HeartBeat returns.
		fHeartBeat = fNow + 180f;
	}

	public float HeartBeat()
	{
		return fHeartBeat;
	}
	#region Network Sequence

	//---------------------------------------------------------------------
	// 보낸 횟수
	//---------------------------------------------------------------------
	public int SendCount
	{
		get { return m_SendCount; }
	}

	//---------------------------------------------------------------------
	// 받은 횟수
	//---------------------------------------------------------------------
	public int RecvCount
	{
		get { return m_RecvCount; }
	}

	//---------------------------------------------------------------------
	// 보낸 횟수 증가
	//---------------------------------------------------------------------
	public void IncSendCount()
	{
		// Wraps at MAX_PACKET_SEQUENCE back to 1, not 0: with a maximum M the counts run 1..M, 1,
		// 2, …, so 0 appears only right after a reset.
		if (m_SendCount < NetworkConstants.MAX_PACKET_SEQUENCE)
			m_SendCount ++;
		else
			m_SendCount = 1;
	}

	//---------------------------------------------------------------------
	// 받은 횟수 증가
	//---------------------------------------------------------------------
	public void IncRecvCount()
	{
		if (m_RecvCount < NetworkConstants.MAX_PACKET_SEQUENCE)
			m_RecvCount ++;
		else
			m_RecvCount = 1;
	}

	public bool ConnectCheck()
	{
		if (mClient == null)
			return false;
		// Poll with a zero timeout is true when data is waiting or the peer has closed; a Peek
		// that reads zero bytes tells the two apart without consuming data, and any socket error
		// counts as disconnected.
		if (mClient.Client.Poll(0, SelectMode.SelectRead))
		{
			try
			{
				byte[] buff = new byte[1];
	            if(mClient.Client.Receive(buff, SocketFlags.Peek) == 0)
	            {
	            	buff = null;
	            	return false;
	            }
	            buff = null;
			}
			catch (Exception)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Parses one frame from the start of _buff: size, encryption type, sequence, checksum and
	/// packet type in little-endian order, then the body. Returns null for a frame longer than
	/// _recvSize, a wrong sequence, a header-only frame or a bad checksum; usPacketType stays 0
	/// when the frame is incomplete.
	/// </summary>
	public byte[] PacketDecrpt(byte[] _buff, int _recvSize, out ushort usPacketType, out ushort packetSize)
	{
		usPacketType = 0;

		// packet을 풀어서 dispatch에 넣어준다.
		MemoryStream ms = new MemoryStream(_buff);
		BinaryReader br = new BinaryReader(ms);
		packetSize = br.ReadUInt16();

		if (packetSize > _recvSize)
			return null;

		// The count advances after the size check and before the sequence check, so an incomplete
		// frame leaves it unchanged, while a frame rejected further down still consumes a number.
		IncRecvCount();

		byte btEnc = br.ReadByte();
		byte btSequence = br.ReadByte();
		ushort usCheckSum = br.ReadUInt16();
		usPacketType = br.ReadUInt16();

		// Packet Sequence Check
		if (btSequence != m_RecvCount)
		{
			Debug.LogError("Network!! Packet sequence error!! btSequence:" + btSequence + ", m_RecvCount:" + m_RecvCount);
			return null;
		}

		if (packetSize <= NetworkConstants.HEADER_SIZE)
			return null;

		byte[] buffer = br.ReadBytes(packetSize - NetworkConstants.HEADER_SIZE);

		// check sum calc
		ushort crc = 0;
		// The checksum is the byte sum of the still-encrypted body, wrapped to 16 bits: for body
		// bytes 0xFF and 0x02 it is 257. This matches the sum PacketEncrpt takes after encrypting.
		for (int i = 0; i < buffer.Length; i++)
			crc += buffer[i];

		if (crc != usCheckSum)
		{
			Debug.LogError("Network!! Packet Check sum error!! usCheckSum:" + crc + ", packetCheckSum:" + usCheckSum);
			return null;
		}

		byte[] decryptData = null;

		switch (btEnc)
		{
		case 13:	// AES
			decryptData = m_Cipher.Decrypt(buffer);
			break;
		case 25:	// XOR
			// XOR uses the low byte of the receive count, which has just matched the sequence
			// byte, so it mirrors the send side keyed by the outgoing sequence.
			decryptData = m_Cipher.DecryptXOR(buffer, (byte)m_RecvCount);
			break;
		default:
			decryptData = buffer;
			break;
		}

		return decryptData;
	}

	/// <summary>
	/// Writes the encrypted send._buff into send.SendStream at nStartPos plus the header size. This
	/// leaves room for the header, which is filled from the returned checksum, size and sequence.
	/// </summary>
	public void PacketEncrpt(NetworkSend send, int nStartPos, out ushort uiCheckSum, out ushort uiSize, out byte btSequence)
	{
		send.SendStream.Seek(nStartPos + NetworkConstants.HEADER_SIZE, SeekOrigin.Begin);

		byte[] writedata = send._buff;
		byte[] encryptData = null;
		// The send count advances first, so the XOR key and the returned sequence byte are the new
		// count, just as the receiver increments before comparing.
		IncSendCount();

		switch (send.eENC)
		{
		case PACKET_ENCRYPT_TYPE.pET_AES:
			encryptData = m_Cipher.Encrypt(writedata);
			send.SendStream.Write(encryptData, 0, encryptData.Length);
			break;
		case PACKET_ENCRYPT_TYPE.pET_XOR:
			// The key is the sequence that goes out, as the receive side keys by its count.
			encryptData = m_Cipher.DecryptXOR(writedata, (byte)SendCount);
			send.SendStream.Write(encryptData, 0, encryptData.Length);
			break;
		default:
			encryptData = writedata;
			send.SendStream.Write(encryptData, 0, encryptData.Length);
			break;
		}

		// 체크썸을 계산하고,
		uiCheckSum = 0;
		for (int i = 0; i < encryptData.Length; i++)
			uiCheckSum += encryptData[i];

		// packet size 계산
		uiSize = (ushort)(encryptData.Length + NetworkConstants.HEADER_SIZE);
		btSequence = (byte)SendCount;
	}

	#endregion
}
