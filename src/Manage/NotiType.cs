namespace Manage
{
    /// <summary>
    /// 메시지 박스의 알림 종류 (아이콘/타이틀 구분)
    /// </summary>
    public enum NotiType
    {
        Notification = 0,
        Alert,
        Question,
    }
}
