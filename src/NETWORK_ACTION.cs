// NetworkManager.frameUpdate 가 g_NetManager 에 넘기는 network 이벤트 종류.
public enum NETWORK_ACTION
{
    eNET_NONE = 0,
    eNET_ONCONNECT,
    eNET_ONDISCONNECT,
    eNET_RECV_TCP,
}
