/// <summary>
/// 방송 메시지 한 줄 : 방송 코드와 형식 문자열 ID
/// </summary>
public class CommonBroadCastData
{
	public int uID;
	public int msgFormat;
}
