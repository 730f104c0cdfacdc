using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Xunit;

public class PluginsTests
{
	// One AES packet through the game's socket: the sender's PacketEncrpt ciphers the body, the
	// receiver's PacketDecrpt checks sequence and checksum and gives the same body back.
	[Fact]
	public void AesPacketFromOneSocketOpensOnAnother()
	{
		var sender = new NetworkSocket();
		sender.Init(SERVER_TYPE.GSERVER, AddressFamily.InterNetwork);
		var receiver = new NetworkSocket();
		receiver.Init(SERVER_TYPE.GSERVER, AddressFamily.InterNetwork);

		byte[] body = Encoding.Unicode.GetBytes("팀명 check");
		var send = new NetworkSend { packetType = 1234, eENC = PACKET_ENCRYPT_TYPE.pET_AES, _buff = body };
		sender.PacketEncrpt(send, 0, out ushort checkSum, out ushort size, out byte sequence);
		var header = new BinaryWriter(send.SendStream);
		send.SendStream.Seek(0, SeekOrigin.Begin);
		header.Write(size);
		header.Write((byte)send.eENC);
		header.Write(sequence);
		header.Write(checkSum);
		header.Write(send.packetType);
		byte[] wire = send.SendStream.ToArray();

		Assert.False(wire.Skip(NetworkConstants.HEADER_SIZE).SequenceEqual(body));
		byte[] opened = receiver.PacketDecrpt(wire, wire.Length, out ushort packetType, out ushort packetSize);
		Assert.Equal(body, opened);
		Assert.Equal(1234, packetType);
		Assert.Equal(size, packetSize);
	}
}
