/*
 * Builds an outgoing packet body. Serialize calls append little-endian fields to a MemoryStream
 * through one BinaryWriter, and _HeaderEx or the properties set the packet type and encryption
 * type. A SendPacket method then hands the stream, type, encryption and written length to the
 * NetworkManager queue for one server. The four SendPacket methods differ only in the server type
 * they name.
 */
using System;
using System.IO;
using System.Text;

//------------------------------------------------------------------------------
// packet 헤더를 포함한 packet구조.
// byte[2]	packet size
// byte		packet encrypt type
// byte		packet sequence
// byte[2]	packet checksum
// byte[2]	packet type
//------------------------------------------------------------------------------
public class PacketWriter
{
	NetworkManager	net = null;
	BinaryWriter	_bw;
	MemoryStream	_SendStream;

	ushort	packetSize;
	ushort	packetType;
	PACKET_ENCRYPT_TYPE	eNC = PACKET_ENCRYPT_TYPE.pET_NONE;

	/// <summary>
	/// _bufSize sets only the initial capacity; the MemoryStream grows as more is written.
	/// </summary>
	public PacketWriter(NetworkManager _net, int _bufSize)
	{
		net = _net;
		_SendStream = new MemoryStream(_bufSize);
		_bw = new BinaryWriter(_SendStream);
	}

	/// <summary>
	/// Writes continue from the supplied stream's current position.
	/// </summary>
	public PacketWriter(NetworkManager _net, MemoryStream _stream)
	{
		_SendStream = _stream;
		net = _net;
		_bw = new BinaryWriter(_SendStream);
	}

	public BinaryWriter _Body { get { return _bw; } }

	public PACKET_ENCRYPT_TYPE _pEnc
	{
		get {return eNC;}
		set {eNC = value;}
	}

	public ushort _pType
	{
		get {return packetType;}
		set {packetType = value;}
	}

	public void _HeaderEx(UInt16 pType, PACKET_ENCRYPT_TYPE eNC)
	{
		_pType = pType;
		_pEnc = eNC;
	}

	public bool SendPacketBx(bool bSystem = false)
	{
		if (net == null)
			return false;

		if (_SendStream == null)
			return false;

		// The size is the stream position cast to ushort, so for a writer built with _bufSize it
		// is the body length written through Serialize.
		packetSize = (ushort)_SendStream.Position;
		return net.AppendNetworkSendQ(packetType, eNC, _SendStream, packetSize, bSystem, SERVER_TYPE.BSERVER);
	}

	public bool SendPacketEx(bool bSystem = false)
	{
		if (net == null)
			return false;

		if (_SendStream == null)
			return false;

		packetSize = (ushort)_SendStream.Position;
		return net.AppendNetworkSendQ(packetType, eNC, _SendStream, packetSize, bSystem, SERVER_TYPE.GSERVER);
	}

	public bool SendPacketAx(bool bSystem = false)
	{
		if (net == null)
			return false;

		if (_SendStream == null)
			return false;

		packetSize = (ushort)_SendStream.Position;
		return net.AppendNetworkSendQ(packetType, eNC, _SendStream, packetSize, bSystem, SERVER_TYPE.ASERVER);
	}

	public bool SendPacketCx(bool bSystem = false)
	{
		if (net == null)
			return false;

		if (_SendStream == null)
			return false;

		packetSize = (ushort)_SendStream.Position;
		return net.AppendNetworkSendQ(packetType, eNC, _SendStream, packetSize, bSystem, SERVER_TYPE.CSERVER);
	}
	#region Serialize

	public void Serialize(bool val)
    {
        _bw.Write(val);
    }

	public void Serialize(byte val)
	{
		_bw.Write(val);
	}

	public void Serialize(ushort val)
	{
		_bw.Write(val);
	}

	public void Serialize(short val)
	{
		_bw.Write(val);
	}

	public void Serialize(float val)
	{
		_bw.Write(val);
	}

	public void Serialize(uint val)
	{
		_bw.Write(val);
	}

	public void Serialize(int val)
	{
		_bw.Write(val);
	}

	public void Serialize(long val)
	{
		_bw.Write(val);
	}

	public void Serialize(Guid val)
	{
		// Writes the 16 bytes of Guid.ToByteArray, the layout that PacketRead.ReadGuid passes back
		// to the Guid constructor.
		_bw.Write(val.ToByteArray(), 0, val.ToByteArray().Length);
	}

	public void Serialize(string val)
	{
		// The prefix is the UTF-16 byte count, twice the character count: "ab" writes 4 and then
		// four bytes, which ReadString reads back.
		_bw.Write((UInt16)(val.Length * 2));
		byte[] buf = new byte[val.Length * 2];
		Encoding.Unicode.GetBytes(val, 0, val.Length, buf, 0);
		_bw.Write(buf, 0, buf.Length);
	}

	public void Serialize(double val)
	{
		_bw.Write(val);
	}

	public void SerializeA(string val)
	{
		// Writes one byte per character after a character-count prefix; Encoding.ASCII turns any
		// character outside ASCII into '?'.
		_bw.Write((UInt16)(val.Length));
		byte[] buf = new byte[val.Length];
		Encoding.ASCII.GetBytes(val, 0, val.Length, buf, 0);
		_bw.Write(buf, 0, buf.Length);
	}

	#endregion

}
