/*
 * Shows one occupied training slot: its step as current over maximum, the remaining time or a
 * finished text, and a slider filled by step progress; null data resets it to dashes.
 */
using UnityEngine;

/// <summary>
/// A training slot that holds a player: his training step and the time left.
/// </summary>
public class TrainingActiveSlotUI : UIBase
{
    [SerializeField] UILabel label_Step;
    [SerializeField] UILabel label_RemainTime;
    [SerializeField] UISlider slider_Time;

    public void Clear()
    {
        UIUtil.SetLabel(label_Step, "-");
        UIUtil.SetLabel(label_RemainTime, "-");
        if (null != slider_Time)
            slider_Time.value = 0f;
    }

    public void Apply(TrainingSlotData data)
    {
        if (null == data)
        {
            Clear();
            return;
        }

        UIUtil.SetLabel(label_Step, string.Format("{0}/{1}", data.trainingStep, data.trainingStepMax));
        ExpireTimer timer = data.expireTimer;
        // The hour part is totalHours cast to int, so it is truncated rather than rounded.
        UIUtil.SetLabel(label_RemainTime, timer.isExpire ? Manage.Utility.GetString(925612) : string.Format("{0:00}:{1:00}:{2:00}", (int)timer.totalHours, timer.minutes, timer.remainTime.Seconds));
        if (null != slider_Time)
            slider_Time.value = (float)data.trainingStep / Mathf.Max(1, data.trainingStepMax);
    }
}
