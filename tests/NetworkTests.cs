using System;
using System.IO;
using System.Net.Sockets;
using Gong.Platform;
using UnityEngine;
using Xunit;
using NetworkManager = Net.NetworkManager;

// The client's socket code (NetworkSocket: header, sequence, checksum; NetworkManager's
// reconnect) against the game server stand-in over loopback.
public class NetworkTests : IDisposable
{
	readonly GameServer.GameServer server;
	readonly NetworkSocket socket = new NetworkSocket();

	public NetworkTests()
	{
		server = new GameServer.GameServer(0, 0);
		server.Log = TextWriter.Null;
		server.Start();
		socket.Init(SERVER_TYPE.GSERVER, AddressFamily.InterNetwork);
		socket.NetSocket().Connect("127.0.0.1", server.Port);
		socket.OnConnect();
	}

	public void Dispose()
	{
		socket.Disconnect();
		server.Stop();
	}

	// Frames one packet the way NetworkManager does: PacketEncrpt writes the body after a header gap
	// and gives back size, checksum and sequence for the header.
	static byte[] Frame(NetworkSocket from, PROTOCOL_TYPE type, PACKET_ENCRYPT_TYPE enc, byte[] body)
	{
		NetworkSend send = new NetworkSend { packetType = (ushort)type, eENC = enc, _buff = body };
		ushort checkSum, size;
		byte sequence;
		from.PacketEncrpt(send, 0, out checkSum, out size, out sequence);
		BinaryWriter header = new BinaryWriter(send.SendStream);
		send.SendStream.Seek(0, SeekOrigin.Begin);
		header.Write(size);
		header.Write((byte)enc);
		header.Write(sequence);
		header.Write(checkSum);
		header.Write((ushort)type);
		return send.SendStream.ToArray();
	}

	byte[] ReadRaw()
	{
		NetworkStream stream = socket.NetStream();
		stream.ReadTimeout = 5000;
		byte[] head = new byte[2];
		ReadFull(stream, head, 0, 2);
		int size = BitConverter.ToUInt16(head, 0);
		byte[] packet = new byte[size];
		head.CopyTo(packet, 0);
		ReadFull(stream, packet, 2, size - 2);
		return packet;
	}

	static void ReadFull(Stream s, byte[] b, int offset, int count)
	{
		while (count > 0)
		{
			int n = s.Read(b, offset, count);
			if (n <= 0) throw new EndOfStreamException();
			offset += n;
			count -= n;
		}
	}

	[Fact]
	public void PacketWithBadChecksumIsDropped()
	{
		byte[] request = Frame(socket, PROTOCOL_TYPE.R_HOTTIME_INFO, PACKET_ENCRYPT_TYPE.pET_NONE, new byte[0]);
		socket.NetStream().Write(request, 0, request.Length);
		byte[] packet = ReadRaw();
		packet[packet.Length - 1] ^= 0xFF;

		ushort type, size;
		Assert.Null(socket.PacketDecrpt(packet, packet.Length, out type, out size));
	}

	// Runs the manager's frames until it hands over an action of the given kind.
	static NetworkAction Pump(NetworkManager net, NETWORK_ACTION kind)
	{
		for (int i = 0; i < 500; i++)
		{
			NetworkAction action = net.frameUpdate(i * 0.01f);
			if (action != null && action.eAction == kind)
				return action;
			if (action == null)
				System.Threading.Thread.Sleep(5);
		}
		throw new TimeoutException(kind.ToString());
	}

	// Both sequence counters start again on a new link, so the first request after a reconnect is
	// taken (the server drops a link whose sequence is off).
	[Fact]
	public void RequestAfterReconnectIsAnswered()
	{
		NetworkManager net = new NetworkManager();
		net.UpdateAddress(SERVER_TYPE.GSERVER, "127.0.0.1", (ushort)server.Port);
		net.ConnectToServerEx(null, SERVER_TYPE.GSERVER);
		Pump(net, NETWORK_ACTION.eNET_ONCONNECT);
		for (int i = 0; i < 3; i++)
		{
			net.PacketEx(PROTOCOL_TYPE.R_HOTTIME_INFO).SendPacketEx();
			Pump(net, NETWORK_ACTION.eNET_RECV_TCP);
		}

		net.Disconnect(SERVER_TYPE.GSERVER);
		net.ConnectToServerEx(null, SERVER_TYPE.GSERVER);
		Pump(net, NETWORK_ACTION.eNET_ONCONNECT);
		net.PacketEx(PROTOCOL_TYPE.R_HOTTIME_INFO).SendPacketEx();

		Assert.Equal(PROTOCOL_TYPE.A_HOTTIME_INFO, (PROTOCOL_TYPE)Pump(net, NETWORK_ACTION.eNET_RECV_TCP).packetType);
		net.Release();
	}
}

// The login from the start through the game's own code: LoginScene's steps (config, guest sign-in,
// tables, server connect, account login and data load) against the game server stand-in, then the
// enter button to the main menu.
public class LoginTests : OnlineTest
{
	[Fact]
	public void GuestLoginReachesTheMainMenuWithTheServersAccount()
	{
		LoginSceneUI loginUI = SignIn();
		loginUI.OnClick_EnterGame();
		Assert.True(PlayerLoop.RunUntil(() => AppScene.sceneType == SceneType.MainMenuScene, 30f));

		GameServer.Account account = server.GetAccount(GPSDK.getUser().platformUID);
		UserBase user = Singleton<UserBase>.Inst;
		Assert.Equal(account.teamName, user.TeamName);
		Assert.Equal(account.point, user.GetMoney(E_GAME_MONEY.eGM_POINT));
		Assert.Equal(account.cash, user.GetMoney(E_GAME_MONEY.eGM_CASH));
		foreach (GameServer.Card card in account.cards)
			Assert.Equal(card.playerID, Singleton<CardManager>.Inst.FindCard(card.uniqueID).playerID);
	}
}
