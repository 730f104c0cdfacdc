/*
 * Shows a score as a row of digit items, ones digit first, and animates the digits when the score
 * changes. Init sets every digit without animation and positions the row. Apply shows each item's
 * previous digit in its Pre label and, if the score differs from the last one, starts every
 * visible item's animation with blank Cur and Eff labels. The new digit appears only when
 * OnAnimationEvent runs for that item, which also re-aligns the row from the highest visible
 * digit.
 */
using System;
using UnityEngine;

namespace GameUI
{
    public class AnimateScoreUI : UIBase
    {
        /// <summary>
        /// Index 0 holds the ones digit, index 1 the tens, and so on; the array length caps how
        /// many digits can show.
        /// </summary>
        [SerializeField] private AnimateScoreItem[] item_Score;

        public int currScore { get; private set; }
        public int prevScore { get; private set; }

        public bool isChanged {
            get {
                return currScore != prevScore;
            }
        }

        public void LateUpdate()
        {
            UIUtil.MarkAsChanged(this);
        }

        public void Init(int score)
        {
            if (item_Score == null)
                return;
            
            prevScore = currScore = score;
            int[] list = SeperateScore(score);
            
            for (int i = 0; i < item_Score.Length; ++i) {
                item_Score[i].Start(list[i]);
                item_Score[i].SetActive((i == 0) || (list[i] >= 0));
            }
            Reposition();
        }

        public void Apply(int score)
        {
            if (item_Score == null)
                return;

            // isChanged compares against the score from the previous Apply or Init, so applying
            // the same score twice plays no animation.
            prevScore = currScore;
            currScore = score;
            int[] list = SeperateScore(score);
            
            for (int i = 0; i < item_Score.Length; ++i) {
                // Visibility is set before PlayAnimation, which skips inactive items, so digits
                // that drop out do not animate.
                item_Score[i].SetActive((i == 0) || (list[i] >= 0));
                item_Score[i].Apply(list[i]);

                if (isChanged) {
                    item_Score[i].PlayAnimation();
                }
            }
        }
        
        public void Reposition()
        {
            if (item_Score == null)
                return;

            // Scans from the top digit down to find the highest visible one. Its index selects the
            // x position each item takes from its own float_Position table, so every table needs
            // an entry for that index. If no item is visible, nothing moves.
            for (int i = item_Score.Length - 1; i >= 0; --i) {
                if (item_Score[i].isActive) {
                    for (int j = 0; j < item_Score.Length; ++j)
                        item_Score[j].Reposition(i);
                    break;
                }
            }
        }
        
        public void OnAnimationEvent(int idx)
        {
            if (item_Score == null)
                return;
            item_Score[idx].OnAnimationEvent();
            for (int i = item_Score.Length - 1; i >= 0; --i) {
                if (item_Score[i].isActive) {
                    item_Score[idx].Reposition(i);
                    break;
                }
            }
            Reposition();
        }
        
        /// <summary>
        /// Splits score into base-10 digits, ones first, one per item: 305 with four items gives
        /// [5, 0, 3, -1], and 0 gives [0, -1, -1, -1]. Digits beyond the item count are dropped,
        /// and a negative score is treated like 0.
        /// </summary>
        private int[] SeperateScore(int score)
        {
            if (item_Score == null)
                return null;

            int remaining = score;
            int[] digits = new int[item_Score.Length];

            for (int i = 0; i < digits.Length; ++i) {
                if (remaining > 0) {
                    digits[i] = remaining % 10;
                    remaining = remaining / 10;
                } else {
                    digits[i] = (i == 0) ? 0 : -1;
                }
            }
            return digits;
        }
    }

    /// <summary>
    /// One digit slot: label_Pre holds the digit shown before an animation, and label_Cur and
    /// label_Eff show the new digit once the animation event fires. Negative values display as a
    /// single space.
    /// </summary>
    [System.Serializable]
    public class AnimateScoreItem
    {
        [SerializeField] private GameObject gameObject;
        [SerializeField] private UILabel label_Pre;
        [SerializeField] private UILabel label_Cur;
        [SerializeField] private UILabel label_Eff;
        [SerializeField] private float[] float_Position;
        public int preScore { get; private set; }
        public int curScore { get; private set; }
        public bool isActive {
            get { return gameObject != null ? gameObject.activeSelf : false; }
        }
        public Animation animation {
            get { return gameObject != null ? gameObject.GetComponent<Animation>() : null; }
        }

        public void Start(int score)
        {
            preScore = curScore = score;

            UIUtil.SetLabel(label_Pre, (preScore < 0) ? " " : preScore.ToString(), null);
            UIUtil.SetColor(label_Pre, 1f);

            UIUtil.SetActive(label_Cur, false);
            UIUtil.SetActive(label_Eff, false);
        }

        public void Apply(int score)
        {
            preScore = curScore;
            curScore = score;

            UIUtil.SetLabel(label_Pre, (preScore < 0) ? " " : preScore.ToString(), null);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(gameObject, bActive);
        }
        
        public void PlayAnimation()
        {
            if (isActive == false)
                return;

            // Cur and Eff start blank and show the new digit only after OnAnimationEvent; without
            // that call they stay blank.
            UIUtil.SetLabel(label_Cur, " ", null);
            UIUtil.SetLabel(label_Eff, " ", null);
            UIUtil.SetActive(label_Cur, true);
            UIUtil.SetActive(label_Eff, true);

            if (animation != null) {
                animation.Play();
            }
        }
        
        public void Reposition(int idx)
        {
            if (gameObject != null) {
                Vector3 pos = gameObject.transform.localPosition;
                pos.x = float_Position[idx];
                gameObject.transform.localPosition = pos;
            }
        }
        
        public void OnAnimationEvent()
        {
            UIUtil.SetLabel(label_Cur, (curScore < 0) ? " " : curScore.ToString(), null);
            UIUtil.SetLabel(label_Eff, (curScore < 0) ? " " : curScore.ToString(), null);
        }
    }
}
