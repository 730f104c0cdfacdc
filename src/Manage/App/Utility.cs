/*
 * Collects shared helpers for the manage screens: localized strings by ID, and a balance check
 * that shows a message when money is short. It also provides the default item ID for each
 * currency, looked up once from ItemTBL and cached in a static field.
 */
using System.Text;

using Manage;

namespace Manage.App
{
    internal static class Utility
    {
        static int cashItemID;
        static int mileageItemID;
        static int CPIShopItemID;

        public static UserBase userBase
        {
            get { return Singleton<UserBase>.Inst; }
        }

        public static string GetString( int stringID )
        {
            // A missing translation returns the ID itself as text, so the screen shows the number
            // instead of a blank.
            string text = AppString.GetString( stringID , ( int )GameSetting.Language );
            if ( string.IsNullOrEmpty( text ) )
                return stringID.ToString();

            return text;
        }

        public static string GetStringFormat( int stringID , params object[] args )
        {
            // When the ID falls back to its number, the text has no placeholders and args are
            // ignored.
            return string.Format( GetString( stringID ) , args );
        }

        public static bool IsValidByMoney( E_GAME_MONEY moneyType , long useMoney , string msg = null )
        {
            // The default message names the currency inside inline colour markup. A money type
            // other than the three listed leaves the name empty.
            if ( string.IsNullOrEmpty( msg ) )
            {
                string moneyName = string.Empty;
                switch ( moneyType )
                {
                    case E_GAME_MONEY.eGM_POINT: moneyName = GetString( 900083 ); break;
                    case E_GAME_MONEY.eGM_CASH: moneyName = GetString( 900084 ); break;
                    case E_GAME_MONEY.eGM_MILEAGE: moneyName = GetString( 900085 ); break;
                }
                msg = string.Format( "[00deff]{0}[-] {1}" , moneyName , Manage.Utility.GetString( 925246 ) );
            }

            if ( userBase.GetMoney( moneyType ) < useMoney )
            {
                MessageUI.Active( msg , 1.5f , true , false , null , true );
                return false;
            }

            return true;
        }

        public static int GetDefaultGoldItemID()
        {
            // Zero means not resolved yet. The first call looks up the GameMoney item and caches
            // its uID, or the built-in fallback when the table has no such item. The other three
            // getters follow the same pattern.
            if ( goldItemID == 0 )
            {
                ItemTBLData itemData = ItemTBL.GetDataByCategory( ITEM_EFFECT_CATEGORY.GameMoney );
                goldItemID = ( null != itemData ) ? itemData.uID : 49900001;
            }
            return goldItemID;
        }

        public static int GetDefaultCashItemID()
        {
            if ( cashItemID == 0 )
            {
                ItemTBLData itemData = ItemTBL.GetDataByCategory( ITEM_EFFECT_CATEGORY.Cash );
                cashItemID = ( null != itemData ) ? itemData.uID : 49900002;
            }
            return cashItemID;
        }

        public static int GetDefaultMileageItemID()
        {
            if ( mileageItemID == 0 )
            {
                ItemTBLData itemData = ItemTBL.GetDataByCategory( ITEM_EFFECT_CATEGORY.Mileage );
                mileageItemID = ( null != itemData ) ? itemData.uID : 49900003;
            }
            return mileageItemID;
        }

        public static int GetDefaultCPIShopItemID()
        {
            if ( CPIShopItemID == 0 )
            {
                ItemTBLData itemData = ItemTBL.GetDataByCategory( ITEM_EFFECT_CATEGORY.CPIFreeCash );
                CPIShopItemID = ( null != itemData ) ? itemData.uID : 49900027;
            }
            return CPIShopItemID;
        }

        /// <summary>
        /// Starts at 0 so that the first GetDefaultGoldItemID call performs the lookup.
        /// </summary>
        static int goldItemID = 0;
    }
}
