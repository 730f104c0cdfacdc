/*
 * Wraps the auction manager's favourite-player list and the jumps into the player recruit scene. A
 * favourite toggle sends the add or remove request and updates the local list at once, then shows
 * a result message and refreshes an open favourites view. The scene jumps replace the recruit
 * info's player-ID list with a single ID before loading PlayerRecruitScene.
 */
using UnityEngine;

using Net;
using Auction;

using Manage;

using Auction.App;

namespace Auction.App
{
    internal static class Utility
    {
        public static AuctionManager auctionMgr
        {
            get { return Singleton<AuctionManager>.Inst; }
        }

        public static bool ApplyFavoritePlayer( int playerID )
        {
            // A favourite is removed and anything else is added. The local list changes right
            // after the request is sent, without waiting for a reply.
            if( auctionMgr.IsFavorite( playerID ) )
            {
                GProtocol.OnSend_N_AUCTION_FAVORITE_REMOVE( playerID );
                auctionMgr.RemoveFavorite( playerID );
            }
            else
            {
                GProtocol.OnSend_N_AUCTION_FAVORITE_ADD( playerID );
                Singleton<UserBase>.Inst.InitPrevExchange();
                auctionMgr.AddFavorite( playerID );
            }

            // The state is read back after the change, so the message and the return value match
            // what the manager now holds.
            bool bLast = auctionMgr.IsFavorite( playerID );

            MessageUI.Active( bLast ? 933111 : 933112 , 1.5f , true , false , null , true );

            PlayerRecruitScene recruit = AppScene.scene as PlayerRecruitScene;
            if ( null != recruit )
            {
                var recruitAuction = recruit.sceneMgr.currentObject as PlayerRecruitAuctionScene;
                // Re-entering the current Favorite state rebuilds that view so it shows the
                // changed list; other states are left alone.
                if ( null != recruitAuction &&
                    recruitAuction.currStat == PlayerRecruit.AuctionState.Favorite )
                {
                    recruitAuction.ChangeState( recruitAuction.currStat );
                }
            }

            return bLast;
        }

        public static bool IsFavorite( int playerID )
        {
            return auctionMgr.IsFavorite( playerID );
        }

        public static void AddFavorite( int playerID )
        {
            auctionMgr.AddFavorite( playerID );
        }

        public static void RemoveFavorite( int playerID )
        {
            auctionMgr.RemoveFavorite( playerID );
        }

        public static void SearchPlayerOtherScene( int uID )
        {
            // Zero or negative IDs skip the lookup and go straight to the not-found message.
            var player = 0 < uID ? Singleton<CardManager>.Inst.FindCard( uID ) : null;
            if ( null == player )
            {
                MessageUI.Active( 933097 , 3f , true , false , null , true );
            }
            else
            {
                Singleton<AuctionManager>.Inst.recruitInfo.ClearListPlayerID();
                // The list receives the card's playerID, not the uID used for the lookup. The
                // scene loads only when AddListPlayerID accepts the ID.
                if ( Singleton<AuctionManager>.Inst.recruitInfo.AddListPlayerID( player.playerID ) )
                {
                    AppScene.Load( SceneType.PlayerRecruitScene , 1 , false );
                }
            }
        }

        public static void OnAuctonMove( int playerID )
        {
            Singleton<AuctionManager>.Inst.recruitInfo.ClearListPlayerID();
            // Same flow as the found-card branch of SearchPlayerOtherScene, but the playerID is
            // used as given, with no card lookup.
            if ( Singleton<AuctionManager>.Inst.recruitInfo.AddListPlayerID( playerID ) )
            {
                AppScene.Load( SceneType.PlayerRecruitScene , 1 , false );
            }
        }
    }
}
