/*
 * Singleton holding the training slot records and the lobby settings. Add builds a slot record,
 * applies the player, starts it when a step is given, and appends it. Lookups by slot index or
 * card UID return the first match. Clean resets only slots that have not trained, Cleanup removes
 * every record, and Destroy also resets the lobby settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainingManager : Singleton<TrainingManager>
{
    public TrainingManager()
    {
        // 3 is only the starting capacity of the list.
        this.lstData = new List<TrainingSlotData>(3);
        this.lobbyData = new TrainingLobbyData();
    }

    public bool isValid { get { return 0 < this.lstData.Count ? true : false; } }

    public List<TrainingSlotData> lstData { get; private set; }
    public TrainingLobbyData lobbyData { get; private set; }

    public void Initialize()
    {

    }

    public void Destroy()
    {
        this.lstData.Clear();
        this.lobbyData.Clear();
    }

    public void Cleanup()
    {
        this.lstData.Clear();
    }

    public void Add(byte slotIndex, PlayerBase player, int trainingStep, int remainTime)
    {
        TrainingSlotData data = new TrainingSlotData(slotIndex);

        // Apply has to run before Active, because AdjustStep needs the cost row that Apply loads.
        // With no player, Active fails at that step and the slot stays inactive.
        if (player != null)
            data.Apply(player);

        if (0 < trainingStep)
            data.Active(trainingStep, remainTime);

        this.lstData.Add(data);
    }

    /// <summary>
    /// Records stay in the list. Slots that are active or past step 1 keep their state, and the
    /// rest are cleared.
    /// </summary>
    public void Clean()
    {
        foreach(var data in this.lstData)
        {
            if (data != null && !data.isTrained)
                data.Clear();
        }
    }

    public TrainingSlotData GetDataBySlotIDx(byte slotIndex)
    {
        foreach (var data in this.lstData)
        {
            if (data.slotIndex == slotIndex) return data;
        }

        return null;
    }

    public TrainingSlotData GetDataByCardUID(int UID)
    {
        foreach (var data in this.lstData)
        {
            if (data.cardUID == UID) return data;
        }

        return null;
    }

    /// <summary>
    /// A slot index counts as locked when no record holds it.
    /// </summary>
    public bool CheckLockState(byte slotIdx)
    {
        foreach (var data in this.lstData)
        {
            if (data.slotIndex == slotIdx) return false;
        }

        return true;
    }

    public void SetTrainingLobbyData(byte trainingCount, int eventEnchantRate)
    {
        this.lobbyData.SetData(trainingCount, eventEnchantRate);
    }
}
