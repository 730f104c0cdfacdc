/*
 * Keeps the club's daily and weekly mission lists, each with its own timer. Callers add entries,
 * refresh a mission's state by uID, sort the lists, and collect the uIDs of missions in the V_Recv
 * state for reward claiming.
 */
using System;
using System.Collections.Generic;

namespace Club
{
	public class Mission
	{
		public enum ClubMissionType
		{
			Daily = 0,
			Weekly,
			Max,				
		}
		
		public Timer					dayTimer		= null;
		public Timer					weeklyTimer		= null;
		
		public List< IMission >			lstDailyMission;
		public List< IMission >			lstWeeklyMisiion;
		
		public Mission()
		{
			dayTimer		= new Timer();
			weeklyTimer 	= new Timer();
			lstDailyMission = new List<IMission>();
			lstWeeklyMisiion = new List<IMission>();
		}
		
		public void Clear()
		{
			dayTimer.Reset();
			weeklyTimer.Reset();
			lstDailyMission.Clear();
			lstWeeklyMisiion.Clear();
		}
		
		public void AddDaily( IMission data )
		{
			if( null == lstDailyMission )
			{
				return;
			}
			
			lstDailyMission.Add( data );
		}
		
		public void AddWeekly( IMission data )
		{
			if( null == lstWeeklyMisiion )
			{
				return;
			}
			
			lstWeeklyMisiion.Add( data );
		}
		
		public void RefreshState( int uID, bool isRecv, List< IMission > lst )
		{
			// Every mission with the given uID is refreshed, not only the first, in whichever list
			// the caller passes.
			foreach( IMission mission in lst )
			{
				if( uID == mission.uID )
				{
					mission.RefreshState( isRecv );
				}
			}
		}

		public List< IMission > GetMissionList( ClubMissionType type )
		{
			// Any type other than Daily, including Max, returns the weekly list.
			return ClubMissionType.Daily == type ? lstDailyMission : lstWeeklyMisiion;
		}
		
		public List< int > GetClearReward( ClubMissionType type )
		{
			List<IMission> lstMissionList = null;
			List< int > resultList = new List< int >();
			
			switch( type )
			{
				case ClubMissionType.Daily:
				lstMissionList = lstDailyMission;
				break;
				
				case ClubMissionType.Weekly:
				lstMissionList = lstWeeklyMisiion;
				break;
			}
			
			// Null entries are skipped, and only missions whose state is V_Recv are collected.
			foreach( IMission mission in lstMissionList )
			{
				if( null != mission && IMission.State.V_Recv == mission.state )
				{
					resultList.Add( mission.uID );
				}
			}
			
			// Returns null rather than an empty list when nothing is collectable, so callers must
			// check for null.
			return 0 < resultList.Count ? resultList : null;
		}

		public void SortDailyMission()
		{
			lstDailyMission.Sort( Utility.CompareClubMission );
		}

		public void SortWeeklyMission()
		{
			lstWeeklyMisiion.Sort( Utility.CompareClubMission );
		}


        
    }
}
