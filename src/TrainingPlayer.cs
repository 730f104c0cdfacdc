/*
 * Plans stat training for one player card and keeps a running cost in training points.
 * PlayerTraining.Apply binds the card, takes its current points as the budget and builds seven
 * TrainingPoint entries, using pitching or batting stats depending on IsPitcher. Each entry holds
 * the current stat and a planned increase in a StatValue. SetNeedPoint must then fill every
 * entry's cost of the next step, since needPoint starts at 0. CalculateInformation raises or
 * lowers one entry's planned increase, charging or refunding that step's cost through
 * totalUsePoint, and CalNeedPoint prices each step from the level-up need-point table.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainingPoint
{
    public class StatValue
    {
        public StatValue(PlayerAddStat type, int statValue, int addValue = 0)
        {
            statType = type;
            this.statValue = statValue;
            statAddValue = addValue;
        }

        public PlayerAddStat statType { get; private set; }
        public int statValue { get; private set; }
        public int statAddValue { get; private set; }
        public int statTotalValue { get { return statValue + statAddValue; } }

        /// <summary>
        /// Negative values lower the planned increase; dropping below zero logs an error and resets
        /// it to 0.
        /// </summary>
        public void AddStatValue(int value)
        {
            statAddValue += value;

            if (statAddValue < 0)
            {
                Debug.LogError("IncreaseValue is minus");
                SetStatValue(0);
            }
        }

        public void SetStatValue(int value)
        {
            statAddValue = value;
        }
    }

    public StatValue stat { get; private set; }
    public PlayerAddStat type { get { return stat.statType; } }//스탯타입
    public int needPoint { get; private set; }//스탯상승값(ex.10에서15상승은 5, 슛포인트)

    public TrainingPoint(PlayerAddStat type, int currStat)
    {
        stat = new StatValue(type, currStat); 
        needPoint = 0;
    }

    public void AddNeddPoint(int value)
    {
        needPoint += value;
    }

    public void SetNeedPoint(int value)
    {
        needPoint = value;
    }
}

public class PlayerTraining
{
    public int totalUsePoint; //사용된 제련 포인트
    public int totalCurPoint; //기본 가지고있는 포인트 (겜머니 포인트 표시)
    /// <summary>
    /// Points left after the plan, e.g. 100 held minus 34 used leaves 66.
    /// </summary>
    public int subtractionUsePoint { get { return totalCurPoint - totalUsePoint; } }//제련결과 재련포인트
    public PlayerBase playerBase;
    public List<TrainingPoint> list = new List<TrainingPoint>(7);

    // 동일한 선수에 대해여 제련 포인트 차감 계산용 함수
    public void Apply(PlayerBase pBase)
    {
        playerBase = pBase;
        totalCurPoint = playerBase.trainingPoint;
        totalUsePoint = 0;
        SetPlayerData();
    }
    private void SetPlayerData()
    {
        list.Clear();
        if (playerBase.IsPitcher())
        {
            list.Add(new TrainingPoint(PlayerAddStat.P_Control, playerBase.GetStat(PlayerAddStat.P_Control)));
            list.Add(new TrainingPoint(PlayerAddStat.P_Movement, playerBase.GetStat(PlayerAddStat.P_Movement)));
            list.Add(new TrainingPoint(PlayerAddStat.P_Power, playerBase.GetStat(PlayerAddStat.P_Power)));
            list.Add(new TrainingPoint(PlayerAddStat.P_Speed, playerBase.GetStat(PlayerAddStat.P_Speed)));
            list.Add(new TrainingPoint(PlayerAddStat.P_Stamina, playerBase.GetStat(PlayerAddStat.P_Stamina)));
            list.Add(new TrainingPoint(PlayerAddStat.P_Spirits, playerBase.GetStat(PlayerAddStat.P_Spirits)));
            list.Add(new TrainingPoint(PlayerAddStat.P_Recovery, playerBase.GetStat(PlayerAddStat.P_Recovery))); 
        }
        else
        {
            list.Add(new TrainingPoint(PlayerAddStat.B_LContact, playerBase.GetStat(PlayerAddStat.B_LContact))); 
            list.Add(new TrainingPoint(PlayerAddStat.B_RContact, playerBase.GetStat(PlayerAddStat.B_RContact))); 
            list.Add(new TrainingPoint(PlayerAddStat.B_Power, playerBase.GetStat(PlayerAddStat.B_Power))); 
            list.Add(new TrainingPoint(PlayerAddStat.B_Eye, playerBase.GetStat(PlayerAddStat.B_Eye))); 
            list.Add(new TrainingPoint(PlayerAddStat.B_Speed, playerBase.GetStat(PlayerAddStat.B_Speed)));
            list.Add(new TrainingPoint(PlayerAddStat.B_Defense, playerBase.GetStat(PlayerAddStat.B_Defense))); 
            list.Add(new TrainingPoint(PlayerAddStat.B_Throw, playerBase.GetStat(PlayerAddStat.B_Throw))); 
        }
    }

    public void SetNeedPoint()
    {
        for (int i = 0; i < list.Count; i++)
        {
            CalNeedPoint(i);
        }
    }
    
    public TrainingPoint GetStatPoint(int index)
    {
        // Indexes larger than the list count are logged and yield null.
        if (list.Count < index)
        {
            Debug.LogErrorFormat("TrainingPoint {0}index is not exist!", index);
            return null;
        }
        return list[index];
    }

    public bool CalculateInformation(int index, int value)
    {
        // When lowering, the increase held before the change decides whether there is anything to
        // undo.
        int prevAddValue = GetStatPoint(index).stat.statAddValue;
        GetStatPoint(index).stat.AddStatValue(value);
        if (0 < value)
        {
            // The cost charged is the one computed before this step; the cost of the following
            // step is computed afterwards.
            totalUsePoint += GetStatPoint(index).needPoint;
            CalNeedPoint(index);
            return true;
        }
        else
        {
            // Nothing was planned, so nothing is refunded; AddStatValue has already clamped the
            // increase back to 0.
            if (prevAddValue < 1) return false;
            // Recomputing at the lowered increase gives back the cost charged for this step, so
            // raising then lowering one step returns totalUsePoint to where it was.
            CalNeedPoint(index);           
            totalUsePoint -= GetStatPoint(index).needPoint;
            // false tells the caller that no further step can be undone for this stat.
            if (GetStatPoint(index).stat.statAddValue < 1) return false;
            return true;
        }
    }
    
    private void CalNeedPoint(int index)
    {
        // The table row is chosen by the stat's total after the planned increase.
        int addValue = GetStatPoint(index).stat.statValue + GetStatPoint(index).stat.statAddValue;
        ManageLevelupNeedPointData manageLevelUpData = ManageLevelupNeedPointTBL.GetData(addValue);

        Bit32Flag flag = new Bit32Flag();
        // Only the PerPlayer value type is set in the flag passed to GetStat below.
        flag.Active((int)PlayerValueType.PerPlayer);

        // Without a row for this total, needPoint keeps its previous value.
        if (manageLevelUpData != null)
        {
            //기본값받아오기
            int value = playerBase.GetStat(GetStatPoint(index).stat.statType, flag);
            // Example: calcBase 2, calcPlus 1, a per-player stat of 30 and an increase of 2 give a
            // cost of 2 + 1 × 32 = 34.
            GetStatPoint(index).SetNeedPoint(manageLevelUpData.calcBase + manageLevelUpData.calcPlus * (value + GetStatPoint(index).stat.statAddValue));
        }

    }

}
