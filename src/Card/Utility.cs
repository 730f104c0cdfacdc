/*
 * Supplies card-display helpers through static methods, most of which forward to a replaceable
 * CardAdjust object held on the Utility singleton instance. Callers go through Utility, which
 * reads Utility.Inst.cardAdjust and returns that object's answer, so swapping the object with
 * SetAdjustClass changes every forwarded result from then on. The sprite setters fill in a missing
 * atlas from the same object and then hand the sprite name to UIUtil.SetSprite. The effect lookups
 * return prebuilt UI objects from Runtime.Resc, and the emblem and kind helpers pick a table field
 * by card kind, falling back to "-".
 */
using UnitEnum;
using Runtime = Card;

namespace Card
{
    public class Utility : Singleton<Utility>
    {
        /// <summary>
        /// Starts as a default CardAdjust, so forwarding calls work before SetAdjustClass is ever
        /// called; it is shared by every static method below through the singleton.
        /// </summary>
        public CardAdjust cardAdjust = new CardAdjust();

        /// <summary>
        /// Replaces the shared object for all later calls; results already returned to callers keep
        /// whatever the previous object produced.
        /// </summary>
        public static void SetAdjustClass(CardAdjust adjust)
        {
            Utility.Inst.cardAdjust = adjust;
        }
		
        // カード画像
        public static UIAtlas GetPlayerCardIconAtlas()
        {
            return Utility.Inst.cardAdjust.GetPlayerCardIconAtlas();
        }

        // カード背景
        public static UIAtlas GetPlayerCardBGAtlas()
        {
            return Utility.Inst.cardAdjust.GetPlayerCardBGAtlas();
        }

        // カードパック裏背景
        public static UIAtlas GetPlayerCardBackBGAtlas()
        {
            return Utility.Inst.cardAdjust.GetPlayerCardBackBGAtlas();
        }
		
        /// <summary>
        /// Hands the whole root object to the adjust object, which decides which children receive
        /// the icon atlas.
        /// </summary>
        public static void AllSetPlayerCardIconAtlas(UnityEngine.GameObject root)
        {
            Utility.Inst.cardAdjust.AllSetPlayerCardIconAtlas(root);
        }

        #region CardIcon

        // カードのIcon設定
        public static UISprite SetCardIcon(UISprite ui, string name, bool refreshPixel = true)
        {
            // A null sprite is skipped and returned as null, so callers that chain on the result
            // still need their own null check.
            if (null != ui)
            {
                // An atlas is assigned only when the sprite has none or its atlas has no texture;
                // a sprite that already has a working atlas keeps it, even if it is not the card
                // icon atlas, and the name is then looked up there.
                if (null == ui.atlas || null == ui.atlas.texture)
                {
                    ui.atlas = GetPlayerCardIconAtlas();
                }
                
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            // Returns the same sprite it was given, so the call can be used inline.
            return ui;
        }
        #endregion

        #region CardBG
        // カードの背景設定
        public static UISprite SetCardBG(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                // Same rule as SetCardIcon: the background atlas is used only as a fallback for a
                // missing atlas or texture.
                if (null == ui.atlas || null == ui.atlas.texture)
                {
                    ui.atlas = GetPlayerCardBGAtlas();
                }

                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        #endregion
		
        #region CardBackBG
        // カードパックの裏面背景設定
        public static UISprite SetCardBackBG(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                // Same fallback rule, using the pack back atlas.
                if (null == ui.atlas || null == ui.atlas.texture)
                {
                    ui.atlas = GetPlayerCardBackBGAtlas();
                }

                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        #endregion

        #region PlayerPhoto
        /// <summary>
        /// Two overloads let the photo be chosen from a loaded player object or from a player UID
        /// alone.
        /// </summary>
        public static UITexture SetPlayerPhoto(UITexture ui, Size size, PlayerBase pb)
        {
            return Utility.Inst.cardAdjust.SetPlayerPhoto(ui, size, pb);
        }

        public static UITexture SetPlayerPhoto(UITexture ui, Size size, int playerUID)
        {
            return Utility.Inst.cardAdjust.SetPlayerPhoto(ui, size, playerUID);
        }
		#endregion

        #region 年度と選手名
        public static string GetPlayerYearAndName(PlayerBase player)
        {
            // Goes through player.playerData, so the PlayerBase overload and the PlayerData
            // overload yield the same text for the same data.
            return GetPlayerYearAndName(player.playerData);
        }
        public static string GetPlayerYearAndName(PlayerData player)
        {
            return Utility.Inst.cardAdjust.GetPlayerYearAndName(player);
        }
        public static string GetYearText(PlayerData player)
        {
            return Utility.Inst.cardAdjust.GetYearText(player);
        }
        /// <summary>
        /// Small is the default size when the caller gives none.
        /// </summary>
        public static string GetYearIcon(PlayerData player, Size sizeType = Size.Small)
        {
            return Utility.Inst.cardAdjust.GetYearIcon(player,sizeType);
        }
        #endregion

        #region Level & Overall
        public static string GetLevelText(PlayerBase player)
        {
            return Utility.Inst.cardAdjust.GetLevelText(player);
        }
        public static string GetOverallText(PlayerBase player)
        {
            return Utility.Inst.cardAdjust.GetOverallText(player);
        }
        #endregion

        #region CardTexture
        public static UnityEngine.Texture2D GetCardTexture(Size size, PlayerBase pb)
        {
            return Utility.Inst.cardAdjust.GetCardTexture(size, pb);
        }
        #endregion

        #region FrontBG/BackBG
        /// <summary>
        /// bSmall defaults to true, so the small-card background is chosen unless the caller asks
        /// otherwise.
        /// </summary>
        public static string GetFrontBG(PlayerBase player, bool bSmall = true)
        {
            return Utility.Inst.cardAdjust.GetFrontBG(player, bSmall);
        }
        public static string GetBackBG(PlayerBase player)
        {
            return Utility.Inst.cardAdjust.GetBackBG(player);
        }
        #endregion

        #region EffectCardBG
        public static UIBase GetEffectCardBG(bool bSmall)
        {
            // Picks the small or large effect background that Runtime.Resc holds; the result is
            // null when that slot is unset.
            if (bSmall)
            {
                return (null != Runtime.Resc.uiEffectCardBG_S) ? Runtime.Resc.uiEffectCardBG_S : null;
            }
            else
            {
                return (null != Runtime.Resc.uiEffectCardBG_L) ? Runtime.Resc.uiEffectCardBG_L : null;
            }
        }

        /// <summary>
        /// isSmall also defaults to true, matching GetFrontBG.
        /// </summary>
        public static string GetBorderBG(PlayerBase player, bool isSmall = true)
        {
            return Utility.Inst.cardAdjust.GetBorderBG(player, isSmall);
        }
        #endregion

        #region ResourcePath

        /// <summary>
        /// These resource-path lookups are chosen by card kind and left entirely to the adjust
        /// object.
        /// </summary>
        public static string GetResorcePath_EffectEnchantBg(UnitEnum.CardKind kindType)
        {
            return Utility.Inst.cardAdjust.GetResorcePath_EffectEnchantBg(kindType);
        }
        public static string GetResorcePath_EffectEnchantBorder(UnitEnum.CardKind kindType)
        {
            return Utility.Inst.cardAdjust.GetResorcePath_EffectEnchantBorder(kindType);
        }
        public static string GetResorcePath_EffectCardBG(PlayerDefineKindData kindData, UnitEnum.CardKind kindType)
        {
            return Utility.Inst.cardAdjust.GetResorcePath_EffectCardBG(kindData, kindType);
        }
        #endregion
        #region EnhantBG
        public static string GetEnchantBG(PlayerBase player, Size sizeType = Size.Small)
        {
            return Utility.Inst.cardAdjust.GetEnchantBG(player, sizeType);
        }
        /// <summary>
        /// This overload works from a bare enchant value, with bRental passed through for rental
        /// cards.
        /// </summary>
        public static string GetEnchantBG(int enchant, Size sizeType = Size.Small, bool bRental=false)
        {
            return Utility.Inst.cardAdjust.GetEnchantBG(enchant, sizeType, bRental);
        }

        public static UIBase GetEffectEnchantBG(Size sizeType)
        {
            // Small maps to the small enchant background, while Medium and Large share the large
            // enchant mark object; any other Size value gets null.
            switch(sizeType)
            {
                case Size.Small:
                    return (null != Runtime.Resc.uiEffectEnchantBG_S) ? Runtime.Resc.uiEffectEnchantBG_S : null;
                case Size.Medium:
                case Size.Large:
                    return (null != Runtime.Resc.uiEffectEnchantMark_L) ? Runtime.Resc.uiEffectEnchantMark_L : null;
            }
            return null;
        }
		#endregion

        #region EnchantBorder
        public static string GetEnchantBorderName(PlayerBase player, Size sizeType = Size.Small)
        {
            return Utility.Inst.cardAdjust.GetEnchantBorderName(player, sizeType);
        }
        public static string GetEnchantBorderName(int enchant, Size sizeType = Size.Small, bool bRental=false)
        {
            return Utility.Inst.cardAdjust.GetEnchantBorderName(enchant, sizeType, bRental);
        }
        public static UIBase GetEffectEnchantBorder(Size sizeType)
        {
            // Same size mapping as GetEffectEnchantBG, but for the border objects: Small gets the
            // small border, and Medium and Large share the large one.
            switch (sizeType)
            {
                case Size.Small:
                    return (null != Runtime.Resc.uiEffectEnchantBorder_S) ? Runtime.Resc.uiEffectEnchantBorder_S : null;
                case Size.Medium:
                case Size.Large:
                    return (null != Runtime.Resc.uiEffectEnchantBorder_L) ? Runtime.Resc.uiEffectEnchantBorder_L : null;
            }
            return null;
        }
        #endregion

        #region EnchantText
        public static string GetEnchantText(PlayerBase player)
        {
            return Utility.Inst.cardAdjust.GetEnchantText(player);
        }
        public static string GetEnchantText(int enchant)
        {
            return Utility.Inst.cardAdjust.GetEnchantText(enchant);
        }
        #endregion


        #region Training
        public static string GetTrainingIconName(PlayerBase player, bool bSmall = true)
        {
            return Utility.Inst.cardAdjust.GetTrainingIconName(player, bSmall);
        }
        /// <summary>
        /// This overload takes the training flag directly instead of reading it from a player.
        /// </summary>
        public static string GetTrainingIconName(bool bTraining, bool bSmall = true)
        {
            return Utility.Inst.cardAdjust.GetTrainingIconName(bTraining, bSmall);
        }
        #endregion

        #region Lock
        public static string GetLockIconName(PlayerBase player, bool bSmall = true)
        {
            return Utility.Inst.cardAdjust.GetLockIconName(player, bSmall);
        }
        /// <summary>
        /// This overload takes the lock flag directly instead of reading it from a player.
        /// </summary>
        public static string GetLockIconName(bool bLock, bool bSmall = true)
        {
            return Utility.Inst.cardAdjust.GetLockIconName(bLock, bSmall);
        }
        #endregion
		
        #region HandText
        public static string GetHandText(PlayerBase player)
        {
            return Utility.Inst.cardAdjust.GetHandText(player);
        }
        #endregion

        #region BattingOrder
        /// <summary>
        /// Takes whether the player is a pitcher together with the slot index, and leaves to the
        /// adjust object how the two combine into the text.
        /// </summary>
        public static string GetBattingOrder(bool isPitcher, int slotIndex)
        {
            return Utility.Inst.cardAdjust.GetBattingOrder(isPitcher, slotIndex);
        }

        #endregion

        #region リアタイ
        public static string GetConditionIcon(ConditionState type)
        {
            return Utility.Inst.cardAdjust.GetConditionIcon(type);
        }

        public static string GetMonthlyNo(int monthly)
        {
            return Utility.Inst.cardAdjust.GetMonthlyNo(monthly);
        }

        public static bool IsLiveOverall(int subKind)
        {
            // The emblem table is keyed by sub kind; a sub kind with no entry counts as not live
            // overall and returns false.
            PlayerDefineEmblemData data = PlayerDefineEmblemTBL.GetData(subKind);
            if (null != data)
            {
                return data.isLiveOverall;
            }
            return false;
        }

        public static string GetThemeEmblem(UnitEnum.CardKind kindType, PlayerDefineEmblemData data)
        {
            if (null != data)
            {
                // FrontCard and BackCard share the full-size emblem and SmallCard uses the small
                // one; a null row or any other kind gives "-".
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard:
                    case UnitEnum.CardKind.BackCard:
                        return data.emblemIcon;

                    case UnitEnum.CardKind.SmallCard:
                        return data.emblemIcon_Small;
                }
            }

            return "-";
        }

        public static string GetCardKindDeco(UnitEnum.CardKind kindType, PlayerDefineKindData kindData)
        {
            if (null != kindData)
            {
                // Unlike the emblem and bar lookups, each of the three kinds has its own
                // decoration field; a null row or an unlisted kind gives "-".
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard:
                        return kindData.frontKindDeco;

                    case UnitEnum.CardKind.BackCard:
                        return kindData.backKindDeco;

                    case UnitEnum.CardKind.SmallCard:
                        return kindData.smallKindDeco;
                }
            }

            return "-";
        }

        public static string GetCardKindBar(UnitEnum.CardKind kindType, PlayerDefineKindData kindData)
        {
            if (null != kindData)
            {
                // Front and back cards share the large bottom bar and small cards use the small
                // bar, with "-" as the fallback.
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard:
                    case UnitEnum.CardKind.BackCard:
                        return kindData.szLargeBottomBar;

                    case UnitEnum.CardKind.SmallCard:
                        return kindData.szSmallBottomBar;
                }
            }

            return "-";
        }

        public static string GetLiveOverallIcon(int liveOverall, PlayerDefineEmblemData data)
        {
            // Only the sign of liveOverall matters: for example, 3 selects overallUp, -2 selects
            // overallDown and 0 selects overallEquals.
            if ( 0 < liveOverall)
            {
                return data.overallUp;
            }
            else if (liveOverall < 0)
            {
                return data.overallDown;
            }
            else
            {
                return data.overallEquals;
            }
        }
        #endregion
    }
}
