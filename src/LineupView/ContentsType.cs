namespace LineupView
{
    /// <summary>
    /// 라인업 뷰를 보여주는 컨텐츠 (이름이 라인업 박스 설정의 저장 키가 된다)
    /// </summary>
    public enum ContentsType
    {
        UserView = 0,
        Preview,
        VersusAction,
        VersusSimul,
    }
}
