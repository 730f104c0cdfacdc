using System.IO;

//------------------------------------------------------------------------------
// 보낼 packet 하나. _buff 는 암호화 전 본문, SendStream 은 헤더를 붙여 실제로 보낼 내용.
//------------------------------------------------------------------------------
public class NetworkSend
{
	public ushort packetType;
	public PACKET_ENCRYPT_TYPE eENC;
	public bool bSystem;
	public byte[] _buff;
	public MemoryStream SendStream = new MemoryStream();
}
