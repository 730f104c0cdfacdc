using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 선수 카드 팩 개봉 결과 : 연 아이템과 얻은 카드들. 얻은 카드가 없으면 유효하지 않다.
    /// </summary>
    public class CardOpenInfo
    {
        public int openItemID;
        public List<PlayerBase> obtainCards;

        public CardOpenInfo(int capacity)
        {
            obtainCards = new List<PlayerBase>(capacity);
        }

        public bool isValid { get { return obtainCards.Count > 0; } }
    }
}
