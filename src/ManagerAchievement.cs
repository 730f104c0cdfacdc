/*
 * Keeps the player's achievement progress as one AchievementData per MissionAchievementTBL row,
 * each holding a progress value, a clear level and a derived state. AchievementManager builds the
 * list from the table. ApplyAchievementData stores server values and recomputes state through
 * CheckComplete, and CheckCompleteCount then derives the totals. Rows are grouped by large, middle
 * and small group values. The group lookups pick one representative entry per group, and the state
 * checks roll small entries up into middle and large states.
 */
using System;
using System.Collections.Generic;
using Manage;

public class AchievementData
{
    public int                  UID;
    public int                  nProgress;
    public int                  nClearLevel;

    public AchievementState     state;

    public MissionAchievementData missionAchieveData;

    /// <summary>
    /// New entries start at progress 0, level 0 and Progress until ApplyAchievementData supplies
    /// server values.
    /// </summary>
    public AchievementData(MissionAchievementData data)
    {
        UID = data.UID;
        nProgress = 0;
        nClearLevel = 0;
        missionAchieveData = data;
        state = AchievementState.Progress;
    }
}
public class AchievementManager : Singleton<AchievementManager>
{
    // All Achievement Data List
    public Dictionary<int, AchievementData> m_achieveList;

    // Achievement 총 카운트.
    public int TotalCount;
    // 달성 카운트.
    public int CompelteCount;
    // 보상 가능 카운트
    public int RewardableCount;

    public AchievementManager()
    {
    }

    /// <summary>
    /// Replaces the whole list, so any applied progress is lost and must be applied again.
    /// </summary>
    public void InitAchievementList()
    {
        TotalCount = 0;

        m_achieveList = new Dictionary<int, AchievementData>();

        Dictionary<int, MissionAchievementData> achieveDic = MissionAchievementTBL.GetDataList();
        foreach( KeyValuePair<int, MissionAchievementData> pair in achieveDic )
        {
            m_achieveList.Add( pair.Key, new AchievementData( pair.Value ) );
            TotalCount++;
        }

        // Each achievement counts as five levels, matching the cap in CheckComplete, so the total
        // counts levels: 10 rows give 50.
        TotalCount *= 5;
    }

    /// <summary>
    /// CompelteCount sums clear levels on the same scale as TotalCount, so levels 3 and 5 give 8.
    /// RewardableCount counts entries in the Reward state. Call this after applying data, because
    /// ApplyAchievementData leaves these totals unchanged.
    /// </summary>
    public void CheckCompleteCount()
    {
        CompelteCount = 0;
        RewardableCount = 0;

        foreach( KeyValuePair<int, AchievementData> achieveData in m_achieveList )
        {
            CompelteCount += achieveData.Value.nClearLevel;

            if( achieveData.Value.state == AchievementState.Reward ) RewardableCount++;
        }
    }

    public void ApplyAchievementData( int nUID, int nProgress, int nLevel )
    {
        AchievementData achieve = null;
        // An unknown UID is ignored.
        if( m_achieveList.TryGetValue( nUID, out achieve ) )
        {
            achieve.nProgress = nProgress;
            achieve.nClearLevel = nLevel;

            achieve.state = CheckComplete( achieve );
        }
    }

    /// <summary>
    /// Only recomputes state for an entry whose fields the caller has already changed.
    /// </summary>
    public void ApplyAchievementData( AchievementData data )
    {
        data.state = CheckComplete( data );
    }
    
    public AchievementData GetAchievementData( int nUID )
    {
        AchievementData data = null;
        m_achieveList.TryGetValue( nUID, out data );

        return data;
    }



    /// <summary>
    /// Level 5 or higher is Complete. Otherwise progress is compared with the next level's
    /// threshold, nMission_Condition[nClearLevel]. At level 2 with threshold 100, progress 120
    /// gives Reward and progress 80 stays Progress. The condition array needs an entry for each
    /// level below 5.
    /// </summary>
    public AchievementState CheckComplete( AchievementData data )
    {
        if( data.nClearLevel >= 5 )
        {
            return AchievementState.Complete;
        }
        else if( data.missionAchieveData.nMission_Condition[data.nClearLevel] <= data.nProgress )
        {
            return AchievementState.Reward;
        }

        return AchievementState.Progress;
    }

    /// <summary>
    /// Returns the first entry in dictionary enumeration that matches the large group, or both the
    /// large and middle groups. Small is not handled and returns null, as does no match.
    /// </summary>
    public AchievementData GetAhievementData(ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroup_Large, int nGroup_Middle )
    {
        AchievementData data = null;

        foreach( KeyValuePair<int, AchievementData> pair in m_achieveList )
        {
            switch( groupType )
            {
                case ELEMENT_ACHIEVEMENT_TYPE.Large:
                    if( nGroup_Large == pair.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large] )
                    {
                        data = pair.Value;
                        return data;
                    }
                    break;

                case ELEMENT_ACHIEVEMENT_TYPE.Middle:
                    if( nGroup_Large == pair.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Large] &&
                        nGroup_Middle == pair.Value.missionAchieveData.nMission_Group[(int)ELEMENT_ACHIEVEMENT_TYPE.Middle] )
                    {
                        data = pair.Value;
                        return data;
                    }
                    break;
            }
        }

        return data;
    }

    /// <summary>
    /// Builds one representative per distinct group value at the requested level: every large group
    /// for Large, each middle group inside nLargeGroup for Middle, and each small group inside both
    /// for Small. The first entry seen for a value is kept, and CheckContainData skips later ones.
    /// </summary>
    public void GetAchievementDataByGroup(ELEMENT_ACHIEVEMENT_TYPE groupType, int nLargeGroup, int nMiddleGroup, out List<AchievementData> dataList )
    {
        dataList = new List<AchievementData>();

        foreach( KeyValuePair<int, AchievementData> pair in m_achieveList )
        {
            switch( groupType )
            {
                case ELEMENT_ACHIEVEMENT_TYPE.Large:
                    if( !CheckContainData(groupType, pair.Value.missionAchieveData.nMission_Group[ (int)ELEMENT_ACHIEVEMENT_TYPE.Large ], dataList ) )
                    {
                        dataList.Add( pair.Value );
                    }
                    break;

                case ELEMENT_ACHIEVEMENT_TYPE.Middle:
                    if( nLargeGroup == pair.Value.missionAchieveData.nMission_Group[ (int)ELEMENT_ACHIEVEMENT_TYPE.Large ] &&
                        !CheckContainData( groupType, pair.Value.missionAchieveData.nMission_Group[ (int)ELEMENT_ACHIEVEMENT_TYPE.Middle ], dataList  ))
                    {
                        dataList.Add( pair.Value );
                    }
                    break;

                case ELEMENT_ACHIEVEMENT_TYPE.Small:
                    if( nLargeGroup == pair.Value.missionAchieveData.nMission_Group[ (int)ELEMENT_ACHIEVEMENT_TYPE.Large ] &&
                        nMiddleGroup == pair.Value.missionAchieveData.nMission_Group[ (int)ELEMENT_ACHIEVEMENT_TYPE.Middle ] &&
                        !CheckContainData( groupType, pair.Value.missionAchieveData.nMission_Group[ (int)ELEMENT_ACHIEVEMENT_TYPE.Small ], dataList ) )
                    {
                        dataList.Add( pair.Value );
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// True when the list already has an entry with this group value at the given level.
    /// </summary>
    private bool CheckContainData( ELEMENT_ACHIEVEMENT_TYPE groupType, int nGroupValue, List<AchievementData> dataList )
    {
        for( int i = 0; i < dataList.Count; i++ )
        {
            if( dataList[ i ].missionAchieveData.nMission_Group[ (int)groupType ] == nGroupValue )
            {
                return true;
            }
        }
        return false;
    }

    // 보상이 하나라도 있으면 확인. 하나도 없으면 Progress로 전송.
    public AchievementState CheckStateReward( ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data )
    {
        // Indices 0 and 1 of nMission_Group are passed as the large and middle group values. A
        // large entry recurses into each middle representative of its large group. A middle entry
        // scans the small representatives of its middle group, so only the first entry seen per
        // small group value is examined.
        List<AchievementData> dataList = null;
        AchievementState state = AchievementState.Progress;

        if( type == ELEMENT_ACHIEVEMENT_TYPE.Large )
        {
            GetAchievementDataByGroup( ELEMENT_ACHIEVEMENT_TYPE.Middle, data.missionAchieveData.nMission_Group[ 0 ], data.missionAchieveData.nMission_Group[ 1 ], out dataList );
            for( int i = 0; i < dataList.Count; i++ )
            {
                state = CheckStateReward( ELEMENT_ACHIEVEMENT_TYPE.Middle, dataList[ i ] );
                if( state == AchievementState.Reward ) return state;
            }
        }
        else
        {
            GetAchievementDataByGroup( ELEMENT_ACHIEVEMENT_TYPE.Small, data.missionAchieveData.nMission_Group[ 0 ], data.missionAchieveData.nMission_Group[ 1 ], out dataList );
            for( int i = 0; i < dataList.Count; i++ )
            {
                if( dataList[ i ].state == AchievementState.Reward )
                    return AchievementState.Reward;
            }
        }

        return state;
    }

    // Small 전부 Complete면 Middle complete, Middle List를 체크하여 전부 complete면 Large Complete
    public AchievementState CheckStateAllComplete( ELEMENT_ACHIEVEMENT_TYPE type, AchievementData data )
    {
        // Starts at Complete, so a group with no members counts as complete. Any middle that is
        // not complete turns a large into Progress at once. The middle branch keeps scanning, but
        // the result is the same.
        List<AchievementData> dataList = null;
        AchievementState state = AchievementState.Complete;

        if( type == ELEMENT_ACHIEVEMENT_TYPE.Large )
        {
            GetAchievementDataByGroup( ELEMENT_ACHIEVEMENT_TYPE.Middle, data.missionAchieveData.nMission_Group[ 0 ], data.missionAchieveData.nMission_Group[ 1 ], out dataList );
            for( int i = 0; i < dataList.Count; i++ )
            {
                state = CheckStateAllComplete( ELEMENT_ACHIEVEMENT_TYPE.Middle, dataList[ i ] );
                if( state != AchievementState.Complete )
                {
                    return AchievementState.Progress;
                }
            }
        }
        else
        {
            GetAchievementDataByGroup( ELEMENT_ACHIEVEMENT_TYPE.Small, data.missionAchieveData.nMission_Group[ 0 ], data.missionAchieveData.nMission_Group[ 1 ], out dataList );
            for( int i = 0; i < dataList.Count; i++ )
            {
                if( dataList[ i ].state != AchievementState.Complete )
                    state = AchievementState.Progress;
            }
        }

        return state;

    }
}
