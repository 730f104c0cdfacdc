/*
 * Supplies the card-display overrides: the year label, the level label, the player photo texture,
 * and the sprite names for the enchant border and background. Photo loading picks a default image
 * by throwing or batting hand and prefers the photo named in the player's table row. It falls back
 * to the default image when that load gives nothing. Rental cards get fixed sprite names, and
 * other cards read theirs from the enchant table.
 */
using UnityEngine;
using System;
using System.IO;

using Manage;
using Net;


#region CYVERA CARD ADJUST
public class CYVERACardUtility : Card.CardAdjust
{
	public override string GetYearText( PlayerData player )
	{
		if( null != player && 0 < player.year )
		{
			// Keeps the last two digits with a leading backtick, zero-padded: 2017 gives "`17" and
			// 2005 gives "`05".
			string sYear = player.year % 100 < 10 ? "`0" + player.year % 100 : "`" + player.year % 100;
			return sYear;
		}
		return string.Empty;
	}

	public override string GetLevelText( PlayerBase player )
	{
		if( null != player )
		{
			return string.Format( "LV.{0}", player.playerLevel );
		}
		return "-";
	}

    public override Texture2D GetCardTexture( UnitEnum.Size size, PlayerBase pb )
    {
		Texture2D tex = null;

		string dirTex = string.Empty;
		string playerFilename = string.Empty;

		dirTex = ResourcePathConfig.g_PathPlayerPhotoTexture; 

        // The default file depends only on which side a pitcher throws from, or which group of
        // hand codes a batter falls in. pb must not be null.
        if ( pb.IsPitcher() )
        {
            switch ( pb.pitcherHand )
            {
                case PlayerPitcherHand.R_Over:
                case PlayerPitcherHand.R_Side:
                case PlayerPitcherHand.R_Under:
                    playerFilename = string.Format( "Common/170124_PLAYER_004" );
                    break;
                case PlayerPitcherHand.L_Over:
                case PlayerPitcherHand.L_Side:
                case PlayerPitcherHand.L_Under:
                    playerFilename = string.Format( "Common/170124_PLAYER_002" );
                    break;
            }
        }
        else
        {
            switch ( pb.batterHand )
            {
                case PlayerHand.RTRH:
                case PlayerHand.LTRH:
                    playerFilename = string.Format( "Common/170124_PLAYER_003" );
                    break;
                case PlayerHand.RTLH:
                case PlayerHand.LTLH:
                case PlayerHand.RTBH:
                case PlayerHand.LTBH:
                    playerFilename = string.Format( "Common/170124_PLAYER_001" );
                    break;
            }
        }

		PlayerData player = PlayerTBL.GetData( pb.playerID );		
		if (null != player)
		{
			// An empty playerPhoto means the first attempt already uses the default file name.
			string sSourceFile = string.IsNullOrEmpty(player.playerPhoto) ? playerFilename : player.playerPhoto;
			string sFileName = Path.Combine(dirTex, sSourceFile);
			tex = AssetLoader.LoadAsset<Texture2D>(sFileName);
				
		}		

		// Reached when the table has no row for the player or the named photo failed to load.
		if (null == tex)
		{
			string sDefaultFileName = Path.Combine(dirTex, playerFilename);
			tex = AssetLoader.LoadAsset<Texture2D>(sDefaultFileName);
		}

		return tex;
    }

    public override string GetEnchantBorderName( Int32 enchant , UnitEnum.Size sizeType , bool bRental = false )
    {
        string enchantBorderName = "--";

        if ( bRental )
        {
            // Rental takes precedence over the enchant level. An enchant level with no table row
            // keeps "--".
            enchantBorderName = ( sizeType == UnitEnum.Size.Small ) ? "STROK_006_S" : "STROK_006_L";
        }
        else
        {
            var enchantTbl = PlayerDefineEnchantTBL.GetData( enchant );
            if ( null != enchantTbl )
                enchantBorderName = ( sizeType == UnitEnum.Size.Small ) ? enchantTbl.enchantBorder_S : enchantTbl.enchantBorder_L;
        }

        return enchantBorderName;
    }

    public override string GetEnchantBG( Int32 enchant , UnitEnum.Size sizeType , bool bRental = false )
    {
        string enchantBGName = "--";

        if ( bRental )
        {
            // Same precedence as GetEnchantBorderName, but it reads the icon columns of the
            // enchant row.
            enchantBGName = ( sizeType == UnitEnum.Size.Small ) ? "MARK_006_S" : "MARK_006";
        }
        else
        {
            var enchantTbl = PlayerDefineEnchantTBL.GetData( enchant );
            if ( null != enchantTbl )
                enchantBGName = ( sizeType == UnitEnum.Size.Small ) ? enchantTbl.enchantIcon_S : enchantTbl.enchantIcon_L;
        }

        return enchantBGName;
    }
}
#endregion
