using UnityEngine;

public class TrainingLobbyData
{
    /// <summary>
    /// 훈련 예약할 수 있는 선수의 갯수(최대 훈련 슬롯의 갯수). (1 ~ 3)
    /// </summary>
    public byte trainingCount { get; private set; }

    /// <summary>
    /// 훈련 선수 강화율. (%)
    /// </summary>
    public int eventEnchantRate { get; private set; }

    public TrainingLobbyData()
    {
        this.Clear();
    }

    public void Clear()
    {
        // eventEnchantRate is kept on Clear; only the slot count is reset.
        this.trainingCount = 0;
    }

    public void SetData(byte trainingCount, int eventEnchantRate)
    {
        this.trainingCount = trainingCount;
        this.eventEnchantRate = eventEnchantRate;
    }
}
