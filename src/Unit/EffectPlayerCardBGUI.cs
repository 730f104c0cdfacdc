/*
 * Lights the one child effect object whose name equals the prefab name that a card-kind table row
 * gives for this card's display kind, and hides the rest. Front and back cards read the front
 * prefab name, small cards the small one, and any other kind gets "-". Apply by number looks the
 * row up in PlayerDefineKindTBL and falls back to Reset when no row exists, while Init also resets
 * so every effect starts hidden.
 */
using System;
using UnityEngine;
using UnitEnum;

namespace Unit
{
    public class EffectPlayerCardBGUI : UIBase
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

        public void Apply(int cardKind)
        {
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(cardKind);
            if (kindData != null)
                this.Apply(kindData);
            else
                this.Reset();
        }

        public void Apply(PlayerDefineKindData kindData)
        {
            if (this.goEffects == null || this.goEffects.Length <= 0)
                return;
            this.SetActive(true);
            // Every child is switched on or off by an exact, case-sensitive name compare, so
            // anything lit by an earlier call is turned off here without a prior Reset.
            foreach (GameObject go in this.goEffects)
                UIUtil.SetActive(go, string.Equals(go.name, this.GetEffectName(this.kindType, kindData)));
        }

        private string GetEffectName(CardKind type, PlayerDefineKindData kindData)
        {
            switch (type)
            {
                case CardKind.FrontCard:
                case CardKind.BackCard:
                    return kindData.frontEffectPrefab;
                case CardKind.SmallCard:
                    return kindData.smallEffectPrefab;
                default:
                    return "-";
            }
        }
    }
}
