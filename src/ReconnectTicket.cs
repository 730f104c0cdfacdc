//------------------------------------------------------------------------------
// 재접속에 쓰는 ticket : 로그인 응답으로 받은 계정 번호(GameToken)와 ticket 키(TokenKey).
//------------------------------------------------------------------------------
public class ReconnectTicket
{
	public int GameToken;
	public int TokenKey;
}
