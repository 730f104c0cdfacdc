/*
 * Shows the one enchant-border effect child whose name equals the border name an enchant table row
 * holds for this card's display kind, and hides every other child. Front and back cards read the
 * large border name, small cards the small one, and any other kind yields "-". Apply by number
 * fetches the row from PlayerDefineEnchantTBL and only resets when no row is found.
 */
using System;
using UnityEngine;
using UnitEnum;

namespace Unit
{
    public class EffectPlayerEnchantBorderUI : UIBase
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
            // Resetting first means a null row or an empty effect array still leaves every effect
            // hidden before the early return below.
            this.Reset();
            if (enchantData == null || this.goEffects == null || this.goEffects.Length <= 0)
                return;
            this.SetActive(true);
            foreach (GameObject go in this.goEffects)
                UIUtil.SetActive(go, string.Equals(go.name, this.GetEffectName(this.kindType, enchantData)));
        }

        private string GetEffectName(CardKind type, PlayerDefineEnchantData enchantData)
        {
            switch (type)
            {
                case CardKind.FrontCard:
                case CardKind.BackCard:
                    return enchantData.effectEnchantBorder_L;
                case CardKind.SmallCard:
                    return enchantData.effectEnchantBorder_S;
                default:
                    return "-";
            }
        }
    }
}
