namespace Match.Define.UI
{
    /// <summary>
    /// 패널티 상태 (GameInterface.isPanelty 는 Progress)
    /// </summary>
    public enum PaneltyType
    {
        None = 0,
        Warning = 1,
        Progress = 2,
    }
}
