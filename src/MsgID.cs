// 메시지 박스에서 누른 버튼.
public enum MsgID
{
    Ok = 0,
    Cancel,
}
