namespace Match
{
    /// <summary>
    /// 선수 교체를 받은 뒤 경기를 어떻게 이어 가나 (교체 패킷의 next 값)
    /// </summary>
    public enum ChangeNextType
    {
        NORMAL = 0,         // 교체 화면이 끝나면 이어서
        IMMEDIATE,          // 바로 반영하고 이어서
        MENU_CLOSE,         // 교체 메뉴만 닫는다
    }
}
