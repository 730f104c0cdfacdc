/*
 * Holds one training slot: the player, their enchant step, the current training step, the cost row
 * from TrainingCostTBL keyed by card kind and enchant step, and a countdown timer. The usual
 * sequence is Apply, then Active with a step and time. Finish raises the enchant step, while
 * Cancel or Clear empties the slot. Whether training is running or complete comes from isActive
 * together with the timer.
 */
using UnityEngine;

//-----------------------------------------------------------------------------------------------
// TrainingManager.lstData[다수]
//-----------------------------------------------------------------------------------------------
public class TrainingSlotData
{
    private ExpireTimer xExpireTimer;

    public TrainingSlotData(byte slotIndex)
    {
        this.slotIndex = slotIndex;
        this.xExpireTimer = new ExpireTimer();
        Clear();
    }

    public byte slotIndex { get; private set; }

    public int cardUID { get; private set; }

    public int enchantStep { get; private set; }
    public int trainingStep { get; private set; }
    /// <summary>
    /// Falls back to 1 when there is no cost row.
    /// </summary>
    public int trainingStepMax { get { return this.data == null ? 1 : this.data.trainingMaxCount; } }

    public PlayerBase player { get; private set; }

    public TrainingCostData data { get; private set; }
    public TrainingCostData.Cost cost { get; private set; }

    public ExpireTimer expireTimer { get { return xExpireTimer; } }
    public bool isActive { get; private set; }

    /// <summary>
    /// True when active, or when the step has moved past 1 even though inactive. For example, step
    /// 2 inactive gives true.
    /// </summary>
    public bool isTrained { get { return isActive || 1 < this.trainingStep; } }
    public bool isTraining { get { return isActive && xExpireTimer.isExpire == false; } }
    public bool isComplete { get { return isActive && xExpireTimer.isExpire == true; } }
    public bool isEmpty { get { return this.cardUID == 0 ? true : false; } }

    public void Clear()
    {
        this.cardUID = 0;
        this.enchantStep = 0;
        this.trainingStep = 0;
        this.player = null;
        this.data = null;
        this.cost = null;
        this.isActive = false;
        // Arming with 0 resets the timer.
        this.xExpireTimer.Active(0);
    }

    public bool Apply(PlayerBase player)
    {
        if (player != null)
        {
            this.player = player;

            this.cardUID = player.uniqueID;
            this.enchantStep = player.playerEnchant;

            // Applying a player always restarts at step 1 and loads the cost for step 1.
            this.trainingStep = 1;

            this.cost = null;
            this.isActive = false;

            this.data = TrainingCostTBL.GetData(player.cardKind, this.enchantStep);

            this.cost = (this.data == null ? null : this.data.GetCost(this.trainingStep));

            this.xExpireTimer.Active(0);
        }

        // Reports whether a cost row was found. A null player changes nothing and just reports the
        // current row.
        return (this.data != null ? true : false);
    }

    public bool Active(int trainingStep, int remainTime)
    {
        if (this.AdjustStep(trainingStep) == false)
            return false;

        if (this.AdjustTime(remainTime) == false)
            return false;

        return true;
    }

    /// <summary>
    /// The player is told training stopped before the slot forgets them.
    /// </summary>
    public bool Cancel()
    {
        if (this.player != null) this.player.SetTrainingState(false);
        this.Clear();
        return true;
    }

    public bool Finish(int enchant)
    {
        this.enchantStep = enchant;

        if (this.player == null)
            return false;

        // An enchant of 0 means "one more than the player has", so 4 becomes 5. The result is
        // written back to the player.
        if (this.enchantStep == 0)
            this.enchantStep = (this.player.playerEnchant + 1);

        this.player.playerEnchant = this.enchantStep;

        // Loads the cost row for the new enchant step. isActive and the timer are left as they
        // were.
        this.data = TrainingCostTBL.GetData(this.player.cardKind, this.enchantStep);

        if(this.data == null)
            return false;
        
        return true;
    }

    public bool AdjustStep(int trainingStep)
    {
        // The step is clamped to at least 1 and stored before the row check, so it changes even
        // when this returns false.
        this.trainingStep = Mathf.Max(1, trainingStep);

        if (this.data == null)
            return false;

        this.cost = this.data.GetCost(this.trainingStep);

        if (this.cost == null)
            return false;

        return true;
    }

    public bool AdjustTime(int remainTime)
    {
        // Any non-zero time, negative included, marks the slot active. The timer is re-armed only
        // when active; otherwise it keeps its earlier state.
        this.isActive = remainTime != 0 ? true : false;

        if (this.isActive)
            this.xExpireTimer.Active(remainTime);

        if (this.player != null)
            this.player.SetTrainingState(this.isActive);

        return true;
    }
}
