/*
 * Shows a countdown. While time remains it displays the number and the VS sprite; once time
 * reaches zero it swaps them for a waiting label. Each refresh also tints a sprite from a colour
 * table indexed by the whole seconds left.
 */
using System;

using UnityEngine;


[Serializable]
public class ControlTimerUI : UIBase
{
    #region Serialized Fields
    [SerializeField]
    private UILabel label_Time = null;
    [SerializeField]
    private UILabel label_Waiting = null;
    [SerializeField]
    private UISprite sprite_VS = null;
    
    [SerializeField]
    private TimerColor timeColor;
    #endregion

    #region Fields
    #endregion

    #region Unity
    #endregion

    #region Public
    public override void Init()
    {
        base.Init();
    }
    #endregion

    #region Private
    /// <summary>
    /// 타이머 시간 표시
    /// </summary>
    /// <param name="time">현재 시간 ( 10.0f - 0.0 f)</param>
    public void Apply(float time)
    {
        // Restores the counting layout before RefreshTime, so a timer reused after reaching zero
        // shows its number again.
        if (null != label_Waiting)
        {
            UIUtil.SetActive(label_Waiting, false);
        }
        if (null != sprite_VS)
        {
            UIUtil.SetActive(sprite_VS, true);
        }
        if (null != label_Time)
        {
            UIUtil.SetActive(label_Time, true);
        }

        RefreshTime(time);
    }

    /// <summary>
    /// Displays floor(time)+1, so 9.3 shows 10 and 0.4 shows 1; at zero or below the number is
    /// hidden instead. When label_Time is missing nothing is updated, including the colour.
    /// </summary>
    public void RefreshTime(float time)
    {
        var curr = Mathf.Max(0, Mathf.FloorToInt(time));
            
        if (null == label_Time)
        {
            return;
        }

        if (time <= 0f)
        {
            if (null != label_Waiting)
            {
                UIUtil.SetActive(label_Waiting, true);
            }
            if (null != sprite_VS)
            {
                UIUtil.SetActive(sprite_VS, false);
            }
            if (null != label_Time)
            {
                UIUtil.SetActive(label_Time, false);
            }
        }
        else
        {
            UIUtil.SetLabel(label_Time, (curr + 1).ToString());
        }

        timeColor.Apply(curr);
    }
    #endregion

    #region Virtual
    #endregion

    #region Event
    #endregion

    #region Coroutine
    #endregion

    #region class
    [Serializable]
    public class TimerColor
    {
        public UISprite sprite_Color;
        public Color[] colors = new Color[]{Color.white, Color.white, Color.white, Color.white, Color.white};

        /// <summary>
        /// Clamps the second count into the table. With five colours, 9 seconds uses index 4 and 0
        /// uses index 0.
        /// </summary>
        public void Apply(int _t)
        {
            int index = Mathf.Max(0, Mathf.Min(colors.Length - 1, _t));

            if (null != sprite_Color)
            {
                UIUtil.SetColor(sprite_Color, colors[index]);
            }
        }
    }
    #endregion class
}
