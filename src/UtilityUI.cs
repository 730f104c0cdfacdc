/*
 * Gathers small UI helpers: alternating list-slot backgrounds, enchant level bands, grid clearing,
 * texture loading by asset type, the record source for each game mode, and picking a string for
 * the current language.
 */
using System.Text;
using UnityEngine;
using Manage;
using Net;
using AppAtlas;
using Guide.App;


public class UtilityUI
{
    public static UserBase userBase
    {
        get { return Singleton<UserBase>.Inst; }
    }

    public const int nMaxRecharter = 30;
    public const int nMaxOverall = 150;


    public static string GetSlotBG( int listIndex )
    {
        // Even indexes get SLT_001 and the others get SLT_002; the D3 format pads 1 to "001".
        if( listIndex % 2 == 0 ) return string.Format( "SLT_{0:D3}", 1 );
        return string.Format( "SLT_{0:D3}", 2 );
    }

    // 강화 색
    public static eEnchantType GetEnchantStateType( int enchant )
    {
        // The bands are: up to 1 is Type1, 2–3 is Type2, 4–6 is Type3, 7–9 is Type4, 10 is Type5,
        // and anything above 10 is None. The lower-bound checks are already implied by the earlier
        // returns.
        if( enchant <= 1 )
            return eEnchantType.Type1;

        if( 1 < enchant && enchant <= 3 )
            return eEnchantType.Type2;

        if( 3 < enchant && enchant <= 6 )
            return eEnchantType.Type3;

        if( 6 < enchant && enchant <= 9 )
            return eEnchantType.Type4;

        if( 9 < enchant && enchant <= 10 )
            return eEnchantType.Type5;

        return eEnchantType.None;
    }


    // 그리드 클리어
    public static void ClearGridList( UIGrid grid )
    {
        if( grid.transform.childCount == 0 ) return;

        // Walks from the last child down, because DestroyImmediate removes each child at once and
        // would shift the indexes of a forward loop.
        for( int i = grid.transform.childCount - 1; i >= 0; i-- )
        {
            Transform t = grid.GetChild( i );
            if( t != null )
                GameObject.DestroyImmediate( t.gameObject );

            grid.repositionNow = true;
        }
        grid.Reposition();
    }

    // 타입에 따른 텍스처 로드
    public static Texture2D GetTextureByType( ASSET_TYPE eType , string strIconName )
    {
        string strDir = null;

        switch( eType )
        {
            case ASSET_TYPE.Texture_Icon: strDir = string.Format( "Texture/Icon/{0}" , strIconName ); break;
            case ASSET_TYPE.Texture_Banner: strDir = string.Format( "Texture/Banner/{0}" , strIconName ); break;
            case ASSET_TYPE.Texture_Logo: strDir = string.Format( "Texture/Emblem/{0}" , strIconName ); break;
            case ASSET_TYPE.Texture_Guide: strDir = string.Format( "Texture/Guide/{0}" , strIconName ); break;
            case ASSET_TYPE.Texture_StaffRoll: strDir = string.Format( "Texture/StaffRoll/{0}" , strIconName ); break;
            case ASSET_TYPE.Texture_Emoticon: strDir = string.Format( "Texture/Emoticon/{0}" , strIconName ); break;
        }

        return AssetLoader.LoadAsset<Texture2D>( strDir );
    }

    // 경기 종류에 따른 기록정보 반환
    public static IRecord GetRecordByMode( Match.GameMode gameMode , int teamID , PlayerBase playerBase )
    {
        // Season reads the stored season record by team and card, and the listed modes build a
        // RealRecord from the card; any other mode returns null. playerBase must not be null for
        // either case.
        switch( gameMode )
        {
            // real - record
            case Match.GameMode.Season: return Season.Utility.GetPlayerRecord( teamID , playerBase.uniqueID );
            case Match.GameMode.Versus:
            case Match.GameMode.TurnVersus:
            case Match.GameMode.Tutorial:
            case Match.GameMode.HomerunMode:
            case Match.GameMode.Editor:
                return new RealRecord( playerBase );
        }

        return null;
    }

    // 카드 년수에 따른 출력
    public static string GetRecordTypeName( int playerYear )
    {
        // Zero or negative years use one fixed string; positive years are formatted with the
        // result of GetPlayerSubYear.
        if( playerYear <= 0 )
            return Manage.Utility.GetString( 910165 );
        
        return Manage.Utility.GetStringFormat( 910164 , Manage.Utility.GetPlayerSubYear( playerYear ) );
    }

    // 현재 언어에 따른 문자열 반환
    public static string GetCurrentLanguageString( string[] str )
    {
        // The array needs an entry for every language value, indexed by the enum's integer.
        return str[( int )GameSetting.Language];
    }

}
