/*
 * Points banner sprites at a banner atlas and selects a sprite by name. Each Set method fills in
 * the atlas only when the sprite has none, or when its atlas has no texture. It loads the atlas
 * prefab from the "UIBanner" group through AssetLoader, then hands the sprite to UIUtil.SetSprite.
 */
using UnityEngine;
using Manage;

namespace AppAtlas
{
    internal static class Utility
    {
        #region Main Banner
        private static UIAtlas GetMainBannerAtlas()
        {
            var atlasGO = AssetLoader.LoadAsset<GameObject>( "UIBanner" , "A_MAINBANNER" );
            // A missing prefab gives a null atlas instead of an exception, and the sprite name is
            // still applied afterwards.
            return ( null == atlasGO ) ? null : atlasGO.GetComponent<UIAtlas>();
        }

        public static UISprite SetMainBanner( UISprite ui , string name , bool refreshPixel = true )
        {
            if ( null != ui )
            {
                // An atlas that is already assigned and has a texture is kept, so a sprite set up
                // with another atlas is not switched to the main banner atlas.
                if ( null == ui.atlas || null == ui.atlas.texture )
                {
                    ui.atlas = GetMainBannerAtlas();
                }
                UIUtil.SetSprite( ui , name , refreshPixel );
            }
            return ui;
        }
        #endregion

        #region Event Banner
        private static UIAtlas GetEventBannerAtlas()
        {
            var atlasGO = AssetLoader.LoadAsset<GameObject>( "UIBanner" , "A_EVENTBANNER" ); 
            return ( null == atlasGO ) ? null : atlasGO.GetComponent<UIAtlas>();
        }
        /// <summary>
        /// Follows the same flow as SetMainBanner but uses the event banner atlas; a null sprite is
        /// returned unchanged.
        /// </summary>
        public static UISprite SetEventBanner( UISprite ui , string name , bool refreshPixel = true )
        {
            if ( null != ui )
            {
                if ( null == ui.atlas || null == ui.atlas.texture )
                {
                    ui.atlas = GetEventBannerAtlas();
                }
                UIUtil.SetSprite( ui , name , refreshPixel  );
            }
            return ui;
        }
        #endregion
    }
}
