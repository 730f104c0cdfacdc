/*
 * Draws one bench-player entry. Apply binds a PlayerChangeData and draws its card, stamina,
 * position label and disabled background. Tapping the card sends the bound player through
 * onSelect, and the change button calls onChange. Apply turns selection, the change button and the
 * warning off, so the parent list sets them again after every Apply.
 */
using UnityEngine;
using System;
using Match;
using Unit;

namespace MatchPlayerChange
{
    public class MatchChangePlayerSubPlayer : UIBase
    {
        [SerializeField] UIWidget widget_Root;
        [SerializeField] GameObject object_CardPrefab;
        [SerializeField] UIButton button_Change;
        [SerializeField] UIProgressBar progress_Stamina;
        [SerializeField] UILabel label_Position;
        [SerializeField] UISprite sprite_Warning;
        [SerializeField] Unit.StringUIs unit_Strings;
        [SerializeField] UISprite sprite_DiableBG;

        SmallCardItem smallCard = null;

        public Action<PlayerChangeData> onSelect { get; set; }
        public Action onChange { get; set; }
        public PlayerChangeData player { get; private set; }
        /// <summary>
        /// When this is true, the change button stays hidden whatever SetChangalbe is given.
        /// </summary>
        public bool isImpossibleChange = false;
        public override void Clear()
        {
            player = null;

            base.Clear();
        }

        public void Apply(PlayerChangeData _player)
        {
            if (_player == null)
            {
                // A null argument hides the entry and returns without touching the stored player.
                SetActive(false);
                return;
            }

            player = _player;

            SetActive(true);
            SetPosWarning(false);
            SetPlayerCard(_player.player);
            SetChangalbe(false);
            SetStamina(_player.player);
            SetPosition(_player);
            SetSelect(false);
            SetDisableBG(_player.player);
            Unit.StringUIs.SetLabel(unit_Strings, 0, 910039);
        }

        public void SetSelect(bool bSelect)
        {
            if (smallCard != null)
            {
                smallCard.SetSelected(bSelect, Card.SelectType.Src);
            }
        }

        public void SetPosWarning(bool bWarning)
        {
            if (sprite_Warning != null)
            {
                UIUtil.SetActive(sprite_Warning, bWarning);
            }
        }

        public void SetPosWarning(PlayerPosition pos)
        {
            SetPosWarning(false);
            
            if (player != null && pos != PlayerPosition.None)
            {
                // The warning shows when the player's stat for that position is zero or less; a
                // stat of 0 shows it.
                int viewEva = player.player.playerBase.GetPositionStat(pos);
                SetPosWarning(viewEva > 0 ? false : true);
            }
        }

        public void SetChangalbe(bool bActive)
        {
            if (button_Change != null)
            {
                UIUtil.SetActive(button_Change, isImpossibleChange ? false : bActive);
            }
        }

        void SetPlayerCard(Player _player)
        {
            if (widget_Root == null)
            {
                return;
            }

            if (smallCard == null)
            {
                // The card is created on first use only and is reused afterwards.
                smallCard = UIUtil.GetPrefab<SmallCardItem>(widget_Root.gameObject, object_CardPrefab, false);
            }
            if (smallCard != null)
            {
                smallCard.Apply(_player);
                // The card's click gives an int ID, which OnSelect ignores; it sends the bound
                // PlayerChangeData instead.
                smallCard.onClick = OnSelect;
                smallCard.SetConditionActive(true);
            }
        }

        void SetPosition(PlayerChangeData _player)
        {
            if (label_Position != null)
            {
                // A pitcher slot is named from pitcher_idx, with an all-star variant, and any
                // other slot by the English name of batter_pos.
                if (_player.lineupData.IsPitcherPosition())
                {
                    if (Instance.gameMgr.isAllStar)
                    {
                        UIUtil.SetLabel(label_Position, Manage.Utility.GetAllStarPositionPitcherName(_player.lineupData.pitcher_idx), null);
                    }
                    else
                    {
                        UIUtil.SetLabel(label_Position, Manage.Utility.GetLineupPositionPitcherName(_player.lineupData.pitcher_idx), null);
                    }
                }
                else
                {
                    UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionNameENG(_player.lineupData.batter_pos), null);
                }
            }
        }

        void SetStamina(Player player)
        {
            if (progress_Stamina != null)
            {
                UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate, player.lineupData.IsPitcherPosition());
            }
        }

        void OnSelect(int playerID)
        {
            if (onSelect != null)
            {
                onSelect(player);
            }
        }

        void SetDisableBG(Player player)
        {
            // The dimmed background shows when the player's pitching record has zero or fewer
            // outs.
            bool isTrue = player.pitcherRec.record[(int)PitcherRecordType.OUT] <= 0 ? true : false;
            UIUtil.SetActive(sprite_DiableBG, isTrue);
        }

        public void OnChange()
        {
            if (onChange != null)
            {
                onChange();
            }
        }
    }
}
