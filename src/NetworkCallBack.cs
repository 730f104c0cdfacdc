//------------------------------------------------------------------------------
// network 결과를 받는 delegate 모음.
//------------------------------------------------------------------------------
public static class NetworkCallBack
{
	/// <summary>
	/// Called with the outcome of a connection attempt.
	/// </summary>
	public delegate void OnConnectResult(NetworkResult result);
	/// <summary>
	/// The three receive delegates have the same shape. They differ only in the protocol enum type
	/// that comes with the packet reader.
	/// </summary>
	public delegate void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader);
	public delegate void OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader);
	public delegate void OnRecvMessageCx(PROTOCOL_TYPE_CX pType, PacketRead reader);
}
