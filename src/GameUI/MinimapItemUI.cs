/*
 * One marker on the minimap. It switches between a batter look and a runner look, can show a stat
 * label, and sits at a local position set by its owner.
 */
using UnityEngine;

namespace GameUI
{
    /// <summary>
    /// 미니맵의 점 하나 : 타자 또는 주자 표시, 주자의 스피드 수치, 미니맵 위 위치.
    /// </summary>
    public class MinimapItemUI : UIBase
    {
        [SerializeField] private UISprite sprite_Batter;
        [SerializeField] private UISprite sprite_Runner;
        [SerializeField] private UILabel label_Stat;

        /// <summary>
        /// Hides UIBase.isActive. It reads the object's own active flag and calls SetActive only
        /// when the value actually changes.
        /// </summary>
        public new bool isActive
        {
            get { return gameObject.activeSelf; }
            set { if (gameObject.activeSelf != value) SetActive(value); }
        }

        public bool isBatter { get; private set; }
        public int stat { get; private set; }

        public void SetBatter()
        {
            isBatter = true;
            UIUtil.SetActive(sprite_Batter, true);
            UIUtil.SetActive(sprite_Runner, false);
            // Batter markers never show the stat label; only SetStat turns it back on.
            UIUtil.SetActive(label_Stat, false);
        }

        public void SetRunner()
        {
            isBatter = false;
            UIUtil.SetActive(sprite_Batter, false);
            // Leaves the stat label as it was; SetStat is what shows it.
            UIUtil.SetActive(sprite_Runner, true);
        }

        public void SetStat(int value)
        {
            stat = value;
            UIUtil.SetActive(label_Stat, true);
            UIUtil.SetLabel(label_Stat, value.ToString());
        }

        public void SetPosition(Vector3 position)
        {
            transform.localPosition = position;
        }
    }
}
