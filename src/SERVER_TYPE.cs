// 클라이언트가 접속하는 서버 종류.
public enum SERVER_TYPE
{
    BSERVER = 0,    // 인증(bounce) 서버
    GSERVER,        // 게임 서버
    ASERVER,        // 시스템(실시간 대전) 서버
    CSERVER,        // 클럽(채팅) 서버
    SERVER_MAX
}
