/*
 * Records, for one pitch, which runners try to steal and how long each waits before starting.
 * isSteal is true if any flag is set, and Reset clears flags and delays together so a reused
 * instance starts clean.
 */
namespace Match
{
    /// <summary>
    /// 이번 투구에 뛰는 도루 (주자별)와 각 주자의 출발 지연 시간
    /// </summary>
    public class StealInfo
    {
        public bool steal1Bto2B = false;
        public bool steal2Bto3B = false;
        public bool steal3BtoHome = false;

        public float stealDelayTime1Bto2B = 0.0f;
        public float stealDelayTime2Bto3B = 0.0f;
        public float stealDelayTime3BtoHome = 0.0f;

        public bool isSteal { get { return steal1Bto2B || steal2Bto3B || steal3BtoHome; } }

        public void Reset()
        {
            steal1Bto2B = steal2Bto3B = steal3BtoHome = false;
            stealDelayTime1Bto2B = stealDelayTime2Bto3B = stealDelayTime3BtoHome = 0.0f;
        }
    }
}
