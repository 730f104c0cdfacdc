namespace Match
{
    /// <summary>
    /// 한 플레이의 결과 (기록지 약어)
    /// </summary>
    public enum GameSituationType
    {
        None = 0,
        HIT,        // 안타
        HIT_2B,     // 2루타
        HIT_3B,     // 3루타
        HR,         // 홈런
        BB,         // 볼넷
        HBP,        // 몸에 맞는 공
        E,          // 실책
        SF,         // 희생플라이
        SAC,        // 희생번트
        SB,         // 도루
        CS,         // 도루 실패
        PKO,        // 견제사
        SO,         // 삼진
        GO,         // 땅볼 아웃
        AO,         // 뜬공 아웃
        GDP,        // 병살
        TP,         // 삼중살
        OOB,        // 주루사
        CHANGE_IN,  // 교체 (들어옴)
        CHANGE_OUT, // 교체 (나감)
        Max,
    }
}
