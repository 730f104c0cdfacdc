/// <summary>
/// 오류 메시지의 분류 (Net.Result 의 server 자리). CLASS_EXIT: 클라이언트가 읽다가 멈춘 응답.
/// </summary>
public enum ErrMsgClassType : ushort
{
    CLASS_EXIT = 0,
}
