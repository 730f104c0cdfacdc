// 시스템 packet type (재접속, 서버 주소 변경, 백그라운드 복귀). 게임 packet type과 겹치지 않는 값을 쓴다.
public enum PROTOCOL_SYSTEM : ushort
{
    NET_USER_RECONNECT = 1,
    NET_CHANGE_SERVER_ADDR,
    NET_CHANGE_RESUME_CONNECTION_STATE,
}
