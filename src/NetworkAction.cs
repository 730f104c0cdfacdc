//------------------------------------------------------------------------------
// NetworkManager 가 쌓아두었다가 frameUpdate 에서 하나씩 넘기는 network 이벤트.
// eNET_RECV_TCP 이면 packetType 과 복호화된 본문(_buff)을 담는다.
//------------------------------------------------------------------------------
public class NetworkAction
{
	public NETWORK_ACTION eAction;
	public SERVER_TYPE ServerType;
	public bool bResult;
	public ushort packetType;
	public byte[] _buff;
}
