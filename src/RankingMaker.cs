/*
 * Gives competition-style ranks to a stream of values passed in order. Equal consecutive values
 * share a rank, and the next distinct value skips past them: 10, 10, 8 gives 1, 1, 3. Start resets
 * the state for a new list; values of zero or less get rank 0 and leave the state unchanged.
 */
using UnityEngine;

public class RankingMaker : Singleton<RankingMaker>
{
    #region member variables

    float curValue;
    int curRank;
    int passNo;

    #endregion

    public RankingMaker()
	{
	}


    public void Start()
    {
        curValue = 0f;
        curRank = 0;
        passNo = 1;
    }

    public int GetRanking(float value)
    {
        int result = 0;
        if (value <= 0)
        {
            return 0;
        }
        else
        {
            if (value == curValue)
            {
                ++passNo;
                result = curRank;
            }
            else
            {
                // passNo counts how many entries share the current rank, so the next distinct
                // value moves past all of them.
                curRank += passNo;
                passNo = 1;
                result = curRank;
            }
            curValue = value;
            return result;
        }
    }
}
