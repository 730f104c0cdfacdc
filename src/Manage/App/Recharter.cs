/*
 * Handles requests to renew player contracts. OnRecharterPlayer stores the refresh callback and
 * rejects rental cards, then splits into two paths. A single card gets a money check and a
 * confirmation box, or a shop prompt when points run short; several cards go to
 * PlayerRecharterBoxUI. Confirming on either path ends in OnSend_R_TEAMCARD_RECHARTER, which
 * registers the stored callback for the Player_Recharter refresh and sends the request.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Net;
using Manage;


namespace Manage.App
{
    internal static class Recharter
    {
        /// <summary>
        /// Set only on the single-card path, just before the confirmation box opens, and read by
        /// OnMsgRecharterPlayer when OK is pressed.
        /// </summary>
        static List<int> lstRecharterIDs;

        /// <summary>
        /// Kept from the latest OnRecharterPlayer call and handed to RefreshUI when the request is
        /// sent, so a later call replaces it.
        /// </summary>
        public static Action onRefreshEvent;
        public static Action onCloseEvent;

        public static bool OnRecharterPlayer( int uID , Action actionEvent = null )
        {
            List<int> selects = new List<int>();
            // A zero or negative ID gives an empty list, which IsValidByRecharter reports with an
            // alert.
            if( 0 < uID )
                selects.Add( uID );

            return OnRecharterPlayer( selects , actionEvent );
        }

        public static bool OnRecharterPlayer( List<int> uIDs , Action actionEvent = null )
        {
            onRefreshEvent = actionEvent;
            // Returns true only when the multi-card box was opened. The single-card path returns
            // false even while its confirmation box is showing.
            if ( IsCheckRecharterAble( uIDs ) == false )
                return false;

            return true;
        }

        public static bool IsRecharterMoney(PlayerBase player, out int cost)
        {
            cost = 0;

            if ( null != player )
            {
                ManageContractData contractData = ManageContractTBL.GetData( player.cardKind , player.playerEnchant , player.overall );
                if( null != contractData )
                {
                    // Cost scales with the terms used so far out of 30, the same value as
                    // UtilityUI.nMaxRecharter. A table cost of 100 with remainRecharter 25 gives
                    // 100 × 5 = 500; remainRecharter 30 gives 0, which is logged and rejected.
                    cost = contractData.cost * ( 30 - ( int )player.remainRecharter );
                    if( cost <= 0 )
                    {
                        Debug.LogErrorFormat( "[RECHARTER] player({0}) recharter cost value ({1})", player.uniqueID, cost );
                        return false; // 0원일 경우는 없을 것이다. 만약 있다면 데이터고 에러로 출력한다.
                    }

                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Same calculation as IsRecharterMoney, but it returns 0 instead of false when there is no
        /// player, no table row or a non-positive cost.
        /// </summary>
        public static int GetRecharterMoney( PlayerBase player )
        {
            if ( null != player )
            {
                ManageContractData contractData = ManageContractTBL.GetData( player.cardKind , player.playerEnchant , player.overall );
                if ( null != contractData )
                {
                    int cost = contractData.cost * ( 30 - ( int )player.remainRecharter );
                    if ( cost <= 0 )
                    {
                        Debug.LogErrorFormat( "[RECHARTER] player({0}) recharter cost value ({1})" , player.uniqueID , cost );
                        return 0; // 0원일 경우는 없을 것이다. 만약 있다면 데이터고 에러로 출력한다.
                    }
                    return cost;
                }
            }
            return 0;
        }


        static bool IsCheckRecharterAble( List<int> uIDs )
        {
            // One rental card anywhere in the selection blocks the whole request, and the message
            // differs between single and multi-card selections. IDs that find no card are skipped
            // here.
            foreach( int uID in uIDs )
            {
                PlayerBase player = Manage.Utility.FindPlayerCard( uID );
                if( null != player && player.isRentalCard )
                {
                    if( 1 < uIDs.Count )
                    {
                        MessageBoxUI.Open( MsgType.Ok , 925244 , null , NotiType.Notification , 0, 0, 0, -1 , -1 , -1 );
                    }
                    else
                    {
                        MessageBoxUI.Open( MsgType.Ok , 925245 , null , NotiType.Notification , 0, 0, 0, -1 , -1 , -1 );
                    }
                    return false;
                }
            }

            return IsValidByRecharter( uIDs );
        }


        static bool IsValidByRecharter(List<int> uIDs)
        {
            if ( uIDs.Count <= 0 )
            {
                MessageBoxUI.Open( MsgType.Ok , null , NotiType.Alert , 925001 , 925247 , 0 , 0 , -1 , -1 , -1 );
                return false;
            }

            List<PlayerBase> players = new List<PlayerBase>();
            foreach( int uID in uIDs )
            {
                PlayerBase player = Manage.Utility.FindPlayerCard( uID );
                if ( null != player )
                {
                    // A card already at the renewal limit stops the whole selection, including the
                    // cards collected before it.
                    if ( player.isMaxRecharter )
                    {
                        MessageBoxUI.Open( MsgType.Ok , null , NotiType.Alert , 925001 , 925248 , 0 , 0 , -1 , -1 , -1 );
                        return false;
                    }

                    // With a single ID the list UI is skipped, and the box shown depends on
                    // whether the user's points cover the cost. If the card kind or cost lookup
                    // fails, nothing is shown.
                    if( uIDs.Count == 1 )
                    {
                        PlayerDefineKindData cardKind = PlayerDefineKindTBL.GetKindData( player.cardKind );
                        if ( null != cardKind )
                        {
                            lstRecharterIDs = uIDs;
                            string msgRecharter = Manage.Utility.GetStringFormat( 925011 , Card.Utility.GetYearText( player.playerData ) , Manage.Utility.GetString( cardKind.stringID ) , player.name );
                            int needMoney;
                            if( IsRecharterMoney( player, out needMoney ) )
                            {
                                if( Singleton<UserBase>.Inst.GetMoney( E_GAME_MONEY.eGM_POINT ) < needMoney )
                                {
                                    MessageBoxUI.Open( MsgType.OkCancel , OnMsgShopMoveRefreshPoint , NotiType.Question , 925819 , 900306 , 0 , 0 , -1 , -1 , -1 );
                                }
                                else
                                {
                                    MessageBoxUI.Open( MsgType.OkCancel , OnMsgRecharterPlayer , NotiType.Alert , Manage.Utility.GetString( 925001 ), msgRecharter , null , null , -1, needMoney , -1 );
                                }
                            }
                        }

                        // uIDs.Count == 1일 경우 UI를 열지 않고 처리.
                        return false;
                    }
                    else
                    {
                        players.Add( player );                        
                    }
                }
            }

            // The box's OK callback sends whatever list the box passes back, not uIDs directly.
            PlayerRecharterBoxUI ui = PlayerRecharterBoxUI.Open( players );
            if( null != ui )
            {
                ui.onRecharterOK = OnSend_R_TEAMCARD_RECHARTER;
                ui.onRecharterCancel = null;
            }

            return true;
        }


        private static void OnMsgShopMoveRefreshPoint( MsgID id )
        {
            if( id == MsgID.Ok )
            {
                // Opens the shop popup only when the user accepts the shortage prompt.
                ShopPopUp.Open( 6, 1 );
            }
        }

        private static void OnMsgShopMoveRefreshCash(MsgID id)
        {
            if ( id == MsgID.Ok )
            {
                ShopPopUp.Open( 6, 0 );
            }
        }

        private static void OnMsgRecharterPlayer( MsgID id )
        {
            if( id == MsgID.Ok )
            {
                if ( null != lstRecharterIDs && 0 < lstRecharterIDs.Count )
                {
                    OnSend_R_TEAMCARD_RECHARTER( lstRecharterIDs );
                }
            }
        }

        /// <summary>
        /// The refresh entry is removed before it is registered, so repeated requests keep a single
        /// callback under the same key.
        /// </summary>
        private static void OnSend_R_TEAMCARD_RECHARTER( List<int> uIDs )
        {
            RefreshUI.Remove( "PlayerRecharter" );
            RefreshUI.Register( "PlayerRecharter" , RefreshType.Player_Recharter , onRefreshEvent , true );
            GProtocol.OnSend_R_TEAMCARD_RECHARTER( uIDs );            
        }
    }
}
