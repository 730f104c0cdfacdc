// 메시지 박스 버튼 구성.
public enum MsgType
{
    Ok = 0,
    OkCancel,
}
