using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// 누상의 주자 (선수 ID, 0 은 빈 베이스). 1루 = [1], 2루 = [2], 3루 = [3].
    /// 볼넷/사구는 밀어내기 : 타자가 1루로 가면서 뒤가 막힌 주자만 한 베이스씩 밀린다.
    /// 안타는 모든 주자가 같은 수만큼 나아가고, 홈을 지난 주자는 득점으로 돌려준다.
    /// </summary>
    public class SimulBases
    {
        int[] bases = new int[4];

        public int this[int nBase]
        {
            get { return (1 <= nBase && nBase <= 3) ? bases[nBase] : 0; }
            set { if (1 <= nBase && nBase <= 3) bases[nBase] = value; }
        }

        public int runnerCount
        {
            get
            {
                int count = 0;
                for (int i = 1; i <= 3; ++i) if (bases[i] != 0) ++count;
                return count;
            }
        }

        public bool isEmpty { get { return runnerCount == 0; } }

        // 만루
        public bool isFull { get { return runnerCount == 3; } }

        public void Clear()
        {
            for (int i = 0; i < bases.Length; ++i) bases[i] = 0;
        }

        /// <summary>
        /// 밀어내기 진루 (볼넷, 몸에 맞는 공). 득점한 주자 ID 들.
        /// </summary>
        public List<int> Force(int batterID)
        {
            List<int> scored = new List<int>();
            if (bases[1] != 0)
            {
                if (bases[2] != 0)
                {
                    if (bases[3] != 0)
                        scored.Add(bases[3]);
                    bases[3] = bases[2];
                }
                bases[2] = bases[1];
            }
            bases[1] = batterID;
            return scored;
        }

        /// <summary>
        /// 타자가 nBase 루까지 가고 (4 면 홈런) 모든 주자가 nBase 만큼 나아간다. 득점한 주자 ID 들 (타자 포함).
        /// </summary>
        public List<int> Advance(int batterID, int nBase)
        {
            List<int> scored = AdvanceRunners(nBase);
            if (batterID != 0)
            {
                if (nBase >= 4) scored.Add(batterID);
                else bases[nBase] = batterID;
            }
            return scored;
        }

        /// <summary>
        /// 주자만 nBase 만큼 나아간다 (희생타, 진루타). 득점한 주자 ID 들.
        /// </summary>
        public List<int> AdvanceRunners(int nBase)
        {
            List<int> scored = new List<int>();
            for (int i = 3; i >= 1; --i)
            {
                if (bases[i] == 0) continue;
                int to = i + nBase;
                if (to >= 4) scored.Add(bases[i]);
                else bases[to] = bases[i];
                bases[i] = 0;
            }
            return scored;
        }

        /// <summary>
        /// nBase 루의 주자 한 명만 한 베이스 (도루, 추가 진루). 뒤 베이스가 차 있으면 못 간다. 홈에 들어가면 true 와 득점.
        /// </summary>
        public bool AdvanceOne(int nBase, out bool scored)
        {
            scored = false;
            if (nBase < 1 || nBase > 3 || bases[nBase] == 0)
                return false;
            if (nBase == 3)
            {
                bases[3] = 0;
                scored = true;
                return true;
            }
            if (bases[nBase + 1] != 0)
                return false;
            bases[nBase + 1] = bases[nBase];
            bases[nBase] = 0;
            return true;
        }

        /// <summary>
        /// nBase 루 주자 아웃 (도루 실패, 주루사, 병살)
        /// </summary>
        public int Remove(int nBase)
        {
            int id = this[nBase];
            this[nBase] = 0;
            return id;
        }
    }
}
