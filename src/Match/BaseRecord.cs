/*
 * Holds a team's hit, error and walk counts, which can be set through the constructor, the
 * properties or the Set methods.
 */
namespace Match
{
    /// <summary>
    /// 스코어보드의 R 옆 H / E / B : 팀의 안타, 실책, 볼넷 수
    /// </summary>
    public class BaseRecord
    {
        public int hits { get; set; }
        public int errors { get; set; }
        public int balls { get; set; }

        public BaseRecord(int _hits, int _errors, int _balls)
        {
            hits = _hits;
            errors = _errors;
            balls = _balls;
        }

        public BaseRecord(BaseRecord src)
        {
            // A null source leaves all three counts at 0 instead of throwing.
            if (src == null)
                return;

            hits = src.hits;
            errors = src.errors;
            balls = src.balls;
        }

        public void SetHits(int value) { hits = value; }
        public void SetErrors(int value) { errors = value; }
        public void SetBalls(int value) { balls = value; }
    }
}
