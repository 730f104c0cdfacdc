/*
 * Stores one team's runs per inning in an array sized at construction, where inning n lives in
 * slot n − 1. Clone copies that array, so the copy and the original change independently.
 */
namespace Match
{
    /// <summary>
    /// 한 팀의 이닝별 점수. 이닝은 1 부터; 칸 밖의 이닝은 0 으로 읽히고 쓰기는 무시된다.
    /// </summary>
    public class ScoreBoard
    {
        int[] scores;

        public ScoreBoard(int maxInning)
        {
            scores = new int[maxInning];
        }

        public int maxInning { get { return scores.Length; } }

        public int GetScore(int inning)
        {
            // With maxInning 9, inning 1 reads slot 0, while innings 0 and 10 read 0.
            if (0 < inning && inning <= scores.Length)
                return scores[inning - 1];
            return 0;
        }

        public void SetScore(int inning, int score)
        {
            if (0 < inning && inning <= scores.Length)
                scores[inning - 1] = score;
        }

        public void AddScore(int inning, int value)
        {
            if (0 < inning && inning <= scores.Length)
                scores[inning - 1] += value;
        }

        public ScoreBoard Clone()
        {
            ScoreBoard sb = new ScoreBoard(scores.Length);
            scores.CopyTo(sb.scores, 0);
            return sb;
        }
    }
}
