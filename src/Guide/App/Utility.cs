/*
 * Reads guide entries from StringGuideTBL, keyed by page and guide number: whether an entry is
 * active, its text in the current language, and its image from the Texture/Guide folder. Each
 * method returns false, an empty string or null when the table has no row.
 */
using UnityEngine;
using Manage;

namespace Guide.App
{
    internal static class Utility
    {
        public static bool IsActiveGuide( int pageNo , int guideNo )
        {
            StringGuideData guideData = StringGuideTBL.GetData( pageNo , guideNo );
            if ( null != guideData &&
                 guideData.isActive )
                return true;

            return false;
        }

        public static string GetStringGuide( int pageNo , int guideNo )
        {
            StringGuideData guideData = StringGuideTBL.GetData( pageNo , guideNo );
            if ( null != guideData )
            {
                // Indexes the description array by the language setting. A blank entry falls back
                // to the key, so page 2, guide 5 becomes "2.005".
                var strGuide = guideData.szDesc[( int )GameSetting.Language];
                if ( string.IsNullOrEmpty( strGuide ) )
                {
                    strGuide = string.Format( "{0}.{1}" , pageNo , guideNo.ToString( "000" ) );
                }

                return strGuide;
            }

            return string.Empty;
        }

        public static Texture2D GetGuideTexture( int pageNo , int guideNo )
        {
            var guideData = StringGuideTBL.GetData( pageNo , guideNo );
            if ( null != guideData )
            {
                var dir = string.Format( "Texture/Guide/{0}" , guideData.guideIMG );
                return AssetLoader.LoadAsset<Texture2D>( dir );
            }

            return null;
        }
    }
}
