namespace Homerun
{
    /// <summary>
    /// 홈런 모드 한 판의 준비 : 고른 버프와 서버가 켜 준 버프
    /// </summary>
    public class GameSetInfo
    {
        public BuffItemInfo selectBuffItemInfo = new BuffItemInfo();
        public BuffItemInfo activeBuffItemInfo = new BuffItemInfo();

        // 고른 버프의 값 (머니 종류별 합). 시작 요청에 실어 보내고 서버가 차감한다.
        long[] buffItemCost = new long[8];

        public void SetBuffItemCost(E_GAME_MONEY money, long cost)
        {
            if (0 <= (int)money && (int)money < buffItemCost.Length)
                buffItemCost[(int)money] = cost;
        }

        public long GetBuffItemCost(E_GAME_MONEY money)
        {
            return (0 <= (int)money && (int)money < buffItemCost.Length) ? buffItemCost[(int)money] : 0;
        }

        public void ActiveBuffItem(BuffItemEffectType type, bool active)
        {
            activeBuffItemInfo.SetBuffItemState(type, active);
        }
    }
}
