//------------------------------------------------------------------------------
// 장면의 protocol 이 처리하지 않는 packet 을 받는 공용 처리기.
// 실제 처리는 DataGlobalProtocol 이 한다.
//------------------------------------------------------------------------------
public static class GlobalProtocol
{
	public static void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
	{
		Singleton<DataGlobalProtocol>.Inst.OnRecvMessage(pType, reader);
	}

	public static void OnRecvMessageAX(PROTOCOL_TYPE_AX pType, PacketRead reader)
	{
		Singleton<DataGlobalProtocol>.Inst.OnRecvMessageAx(pType, reader);
	}

	public static void OnRecvMessageCX(PROTOCOL_TYPE_CX pType, PacketRead reader)
	{
		Singleton<DataGlobalProtocol>.Inst.OnRecvMessageCx(pType, reader);
	}
}
