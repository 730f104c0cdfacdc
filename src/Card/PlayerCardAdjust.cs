/*
 * Works out what a player card shows: atlases, photos, sprite names, labels, colours and effect
 * prefab paths, taken from a player's data and the kind, enchant and colour tables. CardAdjust's
 * virtual methods each map one player value to an asset or text, and the overloads that take a
 * PlayerBase read the needed field and pass it to a raw-value overload. Missing table rows give
 * placeholder names such as "-" or "--" rather than null. Resc loads shared card effect components
 * from prefabs on first access and keeps them in static fields for later callers.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnitEnum;

namespace Card
{
    public class CardAdjust
    {
        //====================================================================================
        //====================================================================================
        // Atlas
        public virtual UIAtlas GetPlayerCardIconAtlas()
        {
            // Returns null when the prefab fails to load, so callers must handle a missing atlas.
            GameObject obj = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardIcon");
            return (null == obj) ? null : obj.GetComponent<UIAtlas>();
        }
        public virtual UIAtlas GetPlayerCardBGAtlas()
        {
            GameObject obj = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardBG");
            return (null == obj) ? null : obj.GetComponent<UIAtlas>();
        }

        public virtual UIAtlas GetPlayerCardBackBGAtlas()
        {
            GameObject obj = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardBackBG");
            return (null == obj) ? null : obj.GetComponent<UIAtlas>();
        }
        /// <summary>
        /// Fills in the icon atlas only on sprites under root whose atlas or atlas texture is
        /// missing. Sprites that already render are left as they are. The atlas is fetched again
        /// for each sprite that needs it.
        /// </summary>
        public virtual void AllSetPlayerCardIconAtlas( GameObject root)
        {
            List<UISprite> listSprite = new List<UISprite>();
            // Gathers every UISprite below root into the list before any change is made.
            GameObjectUtil.FindChildInComponents<UISprite>(root.transform, listSprite);
            foreach (UISprite sp in listSprite)
            {
                if (null != sp)
                {
                    if ( (null==sp.atlas) || (null==sp.atlas.texture) )
                    {
                        sp.atlas = GetPlayerCardIconAtlas();
                    }
                }
            }            
        }

        // texture
        public virtual UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size cardSize, PlayerBase pBase)
        {            
            if (null != ui)
            {
                ui.mainTexture = GetCardTexture(cardSize, pBase);
            }
                      
            return ui;
        }
        /// <summary>
        /// Builds a fresh PlayerBase from the UID and passes it to the other overload. If no card
        /// can be built, the texture keeps its current image.
        /// </summary>
        public virtual UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size cardSize, int playerUID)
        {
            if (null != ui)
            {
                PlayerBase pbase = PlayerFactory.BuildNewCard(playerUID);
                if (null != pbase)
                {
                    SetPlayerPhoto(ui, cardSize, pbase);
                }
            }

            return ui;
        }

        // string
        public virtual string GetPlayerYearAndName(PlayerData player)
        {
            // 현재, 선수 시즌 + 선수 이름
            if (null == player)
            {
                return "-";
            }

            if (string.IsNullOrEmpty(player.name))
            {
                Debug.LogError(string.Format("GetPlayerNameText Error : {0}, {1}", player.year, player.name));
                return "-";
            }

            return String.Format("{0} {1}", Manage.Utility.GetPlayerSubYear(player.year), player.name);
        }

        /// <summary>
        /// Starts from white and only changes when the card kind has a table row. bFront picks the
        /// front label's colour ID, otherwise the back label's, which ContentsColorTBL then turns
        /// into a colour.
        /// </summary>
        public virtual UIColor GetPlayerNameOutLineColor(PlayerBase player, bool bFront)
        {
            UIColor col = Color.white;
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if (null != kindData)
            {
                int colorId = bFront ? kindData.frontLabel.effColorID : kindData.backLabel.effColorID;
                col = ContentsColorTBL.GetUIColor(colorId);
            }
            return col;
        }
        /// <summary>
        /// A missing player or a year of zero or less gives an empty string, so the label shows
        /// nothing rather than a bad season.
        /// </summary>
        public virtual string GetYearText(PlayerData player)
        {
            // 현재, 선수 시즌
            if (null != player && 0 < player.year)
            {
                return String.Format("{0}", Manage.Utility.GetPlayerSubYear(player.year));
            }
            return string.Empty;
        }

        /// <summary>
        /// Looks up the kind table by player.kind, where the sprite methods below use cardKind. Any
        /// size other than Small takes the large icon, and "-" is kept when no row exists.
        /// </summary>
        public virtual string GetYearIcon(PlayerData player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            string str = "-";
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.kind);
            if (null != kindData)
            {
                if (Size.Small == sizeType)
                {
                    str = kindData.szYearIconSmall;
                }
                else
                {
                    str = kindData.szYearIconLarge;
                }
            }
            return str;
        }
        public virtual string GetLevelText(PlayerBase player)
        {
            // 현재, 선수 레벨
            if (null != player)
            {
                return String.Format("LV{0}", player.playerLevel);
            }
            return "-";
        }
        public virtual string GetOverallText(PlayerBase player)
        {
            // 선수 종합력 수치
            if (null != player)
            {
                return player.overall.ToString();
            }
            return "-";
        }
        /// <summary>
        /// Picks a silhouette from throwing hand for pitchers or batting hand for batters. It then
        /// tries the player's own photo and falls back to the silhouette when the photo name is
        /// empty or the load fails. Example: a left side-arm pitcher with no photo loads basePath
        /// combined with Common/SILHOUETTE_005.
        /// </summary>
        public virtual Texture2D GetCardTexture(UnitEnum.Size size, PlayerBase pb)
        {
            Texture2D texRes = null;
            string basePath = string.Empty;
            string sil = string.Empty;

            // Default Sil
            basePath = ResourcePathConfig.g_PathPlayerPhotoTexture;

            if (pb.IsPitcher())
            {
                switch (pb.pitcherHand)
                {
                    case PlayerPitcherHand.R_Over:
                    case PlayerPitcherHand.R_Side:
                    case PlayerPitcherHand.R_Under:
                        sil = String.Format("Common/SILHOUETTE_002");
                        break;
                    case PlayerPitcherHand.L_Over:
                    case PlayerPitcherHand.L_Side:
                    case PlayerPitcherHand.L_Under:
                        sil = String.Format("Common/SILHOUETTE_005");
                        break;
                }
            }
            else
            {
                // Switch hitters (RTBH, LTBH) share the silhouette used for left-handed batters.
                switch (pb.batterHand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.LTRH:
                        sil = String.Format("Common/SILHOUETTE_001");
                        break;
                    case PlayerHand.RTLH:
                    case PlayerHand.LTLH:
                    case PlayerHand.RTBH:
                    case PlayerHand.LTBH:
                        sil = String.Format("Common/SILHOUETTE_004");
                        break;
                }
            }

            PlayerData data = PlayerTBL.GetData(pb.playerID);
            if (null != data)
            {
                string defaultTexName;
                // An empty photo name goes straight to the silhouette instead of a failed photo
                // load.
                if (string.IsNullOrEmpty(data.playerPhoto))
                {
                    defaultTexName = sil;
                }
                else
                {
                    defaultTexName = data.playerPhoto;
                }
                string path = Path.Combine(basePath, defaultTexName);
                texRes = AssetLoader.LoadAsset<Texture2D>(path);
            }
            // Also covers a player missing from PlayerTBL, where no load was tried above.
            if (null == texRes)
            {
                string path = Path.Combine(basePath, sil);
                texRes = AssetLoader.LoadAsset<Texture2D>(path);
            }

            return texRes;
        }

        // sprite
        public virtual string GetFrontBG(PlayerBase player, bool bSmall = true)
        {
            string str = "-";
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if (null != kindData)
            {
                if (bSmall)
                {
                    str = kindData.smallBG;
                }
                else
                {
                    str = kindData.frontBG;
                }
            }
            return str;

        }
        public virtual string GetBackBG(PlayerBase player)
        {
            string str = "-";
            PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if (null != kindData)
            {
                str = kindData.backBG;
            }
            return str;
        }

        // color
        public virtual string GetBorderBG(PlayerBase info, bool isSmall = true)
        {
            string str = String.Format("STROK_{0:D3}", info.playerEnchant);

            if (info.isRentalCard)
            {
                str = "STROK_006";
            }

            if (isSmall)
                str += "_S";
            return str;
        }

        // effect - resort
        public virtual string GetResorcePath_EffectEnchantBg(UnitEnum.CardKind kindType)
        {
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:    return "UIPlayerCard/CardEffect/Eff_EnchantMarkItem";
                case UnitEnum.CardKind.SmallCard:   return "UIPlayerCard/CardEffect/Eff_EnchantMarkItem_s";
            }
            return string.Empty;
        }
        public virtual string GetResorcePath_EffectEnchantBorder(UnitEnum.CardKind kindType)
        {
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard: return "UIPlayerCard/CardEffect/Eff_EnchanBorderItem_SYVIZO";
                case UnitEnum.CardKind.SmallCard: return "UIPlayerCard/CardEffect/Eff_EnchanBorderItem_SYVIZO_s";
            }
            return string.Empty;
        }
        /// <summary>
        /// Both front and back cards use the kind's front effect prefab. Kinds outside the three
        /// handled give an empty string.
        /// </summary>
        public virtual string GetResorcePath_EffectCardBG(PlayerDefineKindData kindData,UnitEnum.CardKind kindType)
        {
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard: return kindData.frontEffectPrefab;
                case UnitEnum.CardKind.SmallCard: return kindData.smallEffectPrefab;
            }
            return string.Empty;
        }

        // etc
        public virtual string GetEnchantText(PlayerBase player)
        {
            return GetEnchantText(player.playerEnchant);
        }

        /// <summary>
        /// Wraps the value in NGUI colour markup with a leading plus: enchant 5 gives
        /// "[ffffff]+5[-]".
        /// </summary>
        public virtual string GetEnchantText(int enchant)
        {
            return String.Format("[ffffff]+{0}[-]", enchant);
        }
        public virtual string GetEnchantBorderName(PlayerBase player, UnitEnum.Size sizeType)
        {
            if (null == player)
            {
                return "-";
            }
            return GetEnchantBorderName(player.playerEnchant, sizeType, player.isRentalCard);
        }
        /// <summary>
        /// Rental cards get fixed names for each size. Other cards look up the enchant table by
        /// level and keep "--" when there is no row. Here non-small borders carry an "_L" suffix,
        /// unlike GetBorderBG.
        /// </summary>
        public virtual string GetEnchantBorderName(int enchant, UnitEnum.Size sizeType, bool bRental = false)
        {
            string borderName = "--";
            if (bRental)
            {
                borderName = (sizeType == UnitEnum.Size.Small) ? "STROK_006_S" : "STROK_006_L";
            }
            else
            {
                PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
                if (null != data)
                {
                    borderName = (sizeType == UnitEnum.Size.Small) ? data.enchantBorder_S : data.enchantBorder_L;
                }
            }
            return borderName;
        }
        public virtual string GetEnchantBG(PlayerBase player, UnitEnum.Size sizeType)
        {
            return GetEnchantBG(player.playerEnchant, sizeType, player.isRentalCard);
        }
        /// <summary>
        /// Same rule as GetEnchantBorderName, but gives the enchant mark sprite. The large rental
        /// name has no size suffix.
        /// </summary>
        public virtual string GetEnchantBG(int enchant, UnitEnum.Size sizeType, bool bRental = false)
        {
            string enchantBGName = "--";
            if (bRental)
            {
                enchantBGName = (sizeType == UnitEnum.Size.Small) ? "MARK_006_S" : "MARK_006";
            }
            else
            {
                PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
                if (null != data)
                {
                    enchantBGName = (sizeType == UnitEnum.Size.Small) ? data.enchantIcon_S : data.enchantIcon_L;
                }
            }
            return enchantBGName;
        }
        public virtual string GetTrainingIconName(PlayerBase player, bool bSmall = true)
        {
            if (player == null)
            {
                return "-";
            }
            return GetTrainingIconName(player.isTraining, bSmall);
        }
        /// <summary>
        /// A card in training gets the training icon and any other card the waiting icon. Each has
        /// a small variant with "_S".
        /// </summary>
        public virtual string GetTrainingIconName(bool bTraining, bool bSmall = true)
        {
            if (bTraining) // 훈련 중
            {
                return bSmall ? "CARD_ICON_006_S" : "CARD_ICON_006";
            }
            // 대기
            return bSmall ? "CARD_ICON_008_S" : "CARD_ICON_008";
        }
        public virtual string GetLockIconName(PlayerBase player, bool bSmall = true)
        {
            return GetLockIconName(player.isLock, bSmall);
        }

        /// <summary>
        /// Locked and unlocked cards get separate icons, each with a small variant with "_S".
        /// </summary>
        public virtual string GetLockIconName(bool bLock, bool bSmall = true)
        {
            if (bLock)
            {
                return bSmall ? "CARD_ICON_005_S" : "CARD_ICON_005";
            }
            return bSmall ? "CARD_ICON_007_S" : "CARD_ICON_007";
        }

        /// <summary>
        /// Gives "R" or "L" for a pitcher's throwing hand whatever the delivery style, and "R", "L"
        /// or "S" for a batter. Hands not covered fall through to "-".
        /// </summary>
        public virtual string GetHandText(PlayerBase player)
        {
            if (player.isPitcher)
            {
                switch (player.pitcherHand)
                {
                    case PlayerPitcherHand.R_Over:
                    case PlayerPitcherHand.R_Side:
                    case PlayerPitcherHand.R_Under: return "R";
                    case PlayerPitcherHand.L_Over:
                    case PlayerPitcherHand.L_Side:
                    case PlayerPitcherHand.L_Under: return "L";
                }
            }
            else
            {
                switch (player.batterHand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.LTRH: return "R";
                    case PlayerHand.RTLH:
                    case PlayerHand.LTLH: return "L";
                    case PlayerHand.RTBH:
                    case PlayerHand.LTBH: return "S";
                }
            }

            return "-";
        }
        /// <summary>
        /// Pitchers show "P"; everyone else shows the one-based slot, so slotIndex 0 shows "1".
        /// </summary>
        public virtual string GetBattingOrder(bool isPitcher, int slotIndex)
        {
            if (isPitcher)
            {
                return "P";
            }
            return (slotIndex + 1).ToString();
        }

        /// <summary>
        /// Icon numbers run opposite to condition: Best is 001 and Worst is 005. Any unlisted state
        /// gives an empty string.
        /// </summary>
        public virtual string GetConditionIcon(ConditionState type)
        {
            switch (type)
            {
                case ConditionState.Worst: return "CNDTN_005";
                case ConditionState.Bad: return "CNDTN_004";
                case ConditionState.Normal: return "CNDTN_003";
                case ConditionState.Good: return "CNDTN_002";
                case ConditionState.Best: return "CNDTN_001";
            }
            return string.Empty;
        }

        /// <summary>
        /// Pads to two digits, so 3 gives "03". Zero or negative gives an empty string, so no
        /// number is shown.
        /// </summary>
        public virtual string GetMonthlyNo( int monthly )
        {
            if (0 < monthly)
                return monthly.ToString( "00" );

            return string.Empty;
        }
    }


    //단순히 Reference를 가지고만 있는다. 서버데이터, 유저데이터의 개변은 여기서.. 하지 않는다.
    public class Resc
    {
        //------------------------------------------------------------------------------------
        // uiEffect
        private static Unit.EffectPlayerCardBGUI m_EffectCardBG_L;
        /// <summary>
        /// Finds the effect component inside the loaded prefab and stores it in the static field.
        /// If the prefab fails to load the field stays null and the next access tries again.
        /// </summary>
        public static Unit.EffectPlayerCardBGUI uiEffectCardBG_L
        {
            get 
            {
                if (null == m_EffectCardBG_L)
                {
                    GameObject eff = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerCardBG_L");
                    if (null != eff)
                    {
                        m_EffectCardBG_L = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerCardBGUI>(eff.transform);
                    }
                }
                return m_EffectCardBG_L; 
            }
        }
        private static Unit.EffectPlayerCardBGUI m_EffectCardBG_S;
        /// <summary>
        /// Small-card version of the card background effect, loaded and cached the same way.
        /// </summary>
        public static Unit.EffectPlayerCardBGUI uiEffectCardBG_S
        {
            get
            {
                if (null == m_EffectCardBG_S)
                {
                    GameObject eff = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerCardBG_S");
                    if (null != eff)
                    {
                        m_EffectCardBG_S = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerCardBGUI>(eff.transform);
                    }
                }
                return m_EffectCardBG_S;
            }
        }

        private static Unit.EffectPlayerEnchantMarkUI m_EffectEnchantMark_L;
        /// <summary>
        /// Large enchant mark effect, loaded lazily and kept for every later caller.
        /// </summary>
        public static Unit.EffectPlayerEnchantMarkUI uiEffectEnchantMark_L
        {
            get
            {
                if (null == m_EffectEnchantMark_L)
                {
                    GameObject eff = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchantMarkItemUI_L");
                    if (null != eff)
                    {
                        m_EffectEnchantMark_L = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantMarkUI>(eff.transform);
                    }
                }
                return m_EffectEnchantMark_L;
            }
        }

        private static Unit.EffectPlayerEnchantMarkUI m_EffectEnchantBG_S;
        /// <summary>
        /// Small enchant mark effect, with the same lazy loading.
        /// </summary>
        public static Unit.EffectPlayerEnchantMarkUI uiEffectEnchantBG_S
        {
            get
            {
                if (null == m_EffectEnchantBG_S)
                {
                    GameObject eff = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchantMarkItemUI_S");
                    if (null != eff)
                    {
                        m_EffectEnchantBG_S = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantMarkUI>(eff.transform);
                    }
                }
                return m_EffectEnchantBG_S;
            }
        }

        private static Unit.EffectPlayerEnchantBorderUI m_EffectEnchantBorder_L;
        /// <summary>
        /// Large enchant border effect, with the same lazy loading.
        /// </summary>
        public static Unit.EffectPlayerEnchantBorderUI uiEffectEnchantBorder_L
        {
            get
            {
                if (null == m_EffectEnchantBorder_L)
                {
                    GameObject eff = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchanBorderItemUI_L");
                    if (null != eff)
                    {
                        m_EffectEnchantBorder_L = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantBorderUI>(eff.transform);
                    }
                }
                return m_EffectEnchantBorder_L;
            }
        }
        public static Unit.EffectPlayerEnchantBorderUI m_EffectEnchantBorder_S;
        /// <summary>
        /// Small enchant border effect, kept in the field declared just above and loaded the same
        /// way.
        /// </summary>
        public static Unit.EffectPlayerEnchantBorderUI uiEffectEnchantBorder_S
        {
            get
            {
                if (null == m_EffectEnchantBorder_S)
                {
                    GameObject eff = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchanBorderItemUI_S");
                    if (null != eff)
                    {
                        m_EffectEnchantBorder_S = GameObjectUtil.FindChildInComponent<Unit.EffectPlayerEnchantBorderUI>(eff.transform);
                    }
                }
                return m_EffectEnchantBorder_S;
            }
        }
    }
}
