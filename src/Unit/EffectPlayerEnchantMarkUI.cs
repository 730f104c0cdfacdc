/*
 * Shows the one enchant-mark effect child whose name equals the icon name an enchant table row
 * gives for this card's display kind, and hides the rest. Front and back cards use the large icon
 * name, small cards the small one, and other kinds get "-". Numbers are resolved through
 * PlayerDefineEnchantTBL, and a missing row simply hides everything.
 */
using System;
using UnityEngine;
using UnitEnum;

namespace Unit
{
    public class EffectPlayerEnchantMarkUI : UIBase
    {
        [SerializeField]
        private CardKind kindType;
        [SerializeField]
        private GameObject[] goEffects;

        public override void Init()
        {
            base.Init();
            this.Reset();
        }

        public void Reset()
        {
            if (this.goEffects != null && 0 < this.goEffects.Length)
                foreach (GameObject go in this.goEffects)
                    UIUtil.SetActive(go, false);
        }

        public void Apply(int enchantNo)
        {
            PlayerDefineEnchantData enchantData = PlayerDefineEnchantTBL.GetData(enchantNo);
            if (enchantData != null)
                this.Apply(enchantData);
            else
                this.Reset();
        }

        public void Apply(PlayerDefineEnchantData enchantData)
        {
            // Hides all effects up front, so a null row or an empty effect array leaves nothing
            // lit from an earlier call.
            this.Reset();
            if (enchantData == null || this.goEffects == null || this.goEffects.Length <= 0)
                return;
            this.SetActive(true);
            // Names are compared exactly, and if several children share the matching name, all of
            // them are shown.
            foreach (GameObject go in this.goEffects)
                UIUtil.SetActive(go, string.Equals(go.name, this.GetEffectName(this.kindType, enchantData)));
        }

        private string GetEffectName(CardKind type, PlayerDefineEnchantData enchantData)
        {
            switch (type)
            {
                case CardKind.FrontCard:
                case CardKind.BackCard:
                    return enchantData.effectEnchantIcon_L;
                case CardKind.SmallCard:
                    return enchantData.effectEnchantIcon_S;
                default:
                    return "-";
            }
        }
    }
}
