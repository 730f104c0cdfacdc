namespace Match
{
    /// <summary>
    /// 한 경기의 설정 : 경기 번호, 난이도, 정규 이닝 수, 구장, 지명타자/올스타 여부, 규칙
    /// </summary>
    public class SetInfo
    {
        public int gameNo = 0;
        public GameLevel gameLevel = GameLevel.Normal;
        public int gameInning = 9;
        public int stadiumID = 0;
        public bool isWithDH = false;
        public bool isAllStar = false;
        public GameRule gameRule = GameRule.Normal;

        public void Reset()
        {
            gameNo = 0;
            gameLevel = GameLevel.Normal;
            gameInning = 9;
            stadiumID = 0;
            isWithDH = false;
            isAllStar = false;
            gameRule = GameRule.Normal;
        }
    }
}
