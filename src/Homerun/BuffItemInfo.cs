/*
 * Keeps one on/off flag per buff effect type, indexed by the enum value. Out-of-range types read
 * as off and are ignored on write.
 */
namespace Homerun
{
    /// <summary>
    /// 고른 버프 아이템 (BuffItemEffectType 마다 켜짐/꺼짐)
    /// </summary>
    public class BuffItemInfo
    {
        /// <summary>
        /// Sized by e_MAX so every valid enum value has a slot; all flags start false.
        /// </summary>
        bool[] states = new bool[(int)BuffItemEffectType.e_MAX];

        public bool GetBuffItemState(BuffItemEffectType type)
        {
            return (0 <= type && type < BuffItemEffectType.e_MAX) && states[(int)type];
        }

        public void SetBuffItemState(BuffItemEffectType type, bool active)
        {
            if (0 <= type && type < BuffItemEffectType.e_MAX)
                states[(int)type] = active;
        }

        /// <summary>
        /// Recounted on every read by scanning all the flags.
        /// </summary>
        public int selectCount
        {
            get
            {
                int count = 0;
                foreach (bool state in states)
                    if (state) ++count;
                return count;
            }
        }
    }
}
