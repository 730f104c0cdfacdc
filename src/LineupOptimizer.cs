/*
 * Builds a team lineup from a player pool. Batters fill the fielding positions, the DH slot, a
 * batting order and a bench, while pitchers fill eleven slots of starters, relievers and a closer.
 * Each public entry point creates a fresh instance, and its playerUniqueIds list records placed
 * player numbers so no number is placed twice within one call. Every placement runs up to three
 * passes: players whose main position matches, then players with a positive stat for that
 * position, then the best remaining player by the sort comparer. AllOptimize joins both results
 * and returns null when either half fails.
 */
using System.Collections.Generic;
using Manage;

public class LineupOptimizer
{
    private enum OptimizeConst
    {
        /// <summary>
        /// Bench sizes are five subs with a DH and six without, so the bench makes up for the DH
        /// slot when that slot holds no player.
        /// </summary>
        WithDH_SubBatterCount = 5,
        WithoutDH_SubBatterCount = 6,
    }

    /// <summary>
    /// playerUniqueIds starts empty and only grows. It is the duplicate guard that every placement
    /// pass checks before choosing a player.
    /// </summary>
    public LineupOptimizer()
    {
        playerUniqueIds = new List<int>();
    }


    // 전체최적화.
    //optimize의 return은 두개를 합친 리스트로 반환한다.
    #region A.전체최적화
    public static List<OptimizerData> AllOptimize( List<PlayerBase> baseList, bool isWithDH )
    {
        // Batters are built first. A null or empty half makes the whole result null.
        List<OptimizerData> batterOrder = BatterOptimize( baseList, isWithDH ); // 타자 최적화
        if( batterOrder == null || batterOrder.Count <= 0 ) return null;

        List<OptimizerData> pitcherOrder = PitcherOptimize( baseList ); // 투수 최적화.
        if( pitcherOrder == null || pitcherOrder.Count <= 0 ) return null;

        List<OptimizerData> outList = new List<OptimizerData>();

        // Batters come before pitchers in the combined list. Each entry's lineupIndex tells its
        // slot, and the batter and pitcher indices overlap.
        foreach( OptimizerData data in batterOrder ) outList.Add( data );
        foreach( OptimizerData data in pitcherOrder ) outList.Add( data );

        return outList;
    }
    #endregion //전체최적화.


    // 타자최적화.
    #region B.타자최적화.

    public static List<OptimizerData> BatterOptimize( List<PlayerBase> baseList, bool isWithDH )
    {
        // A fresh instance gives this call its own empty playerUniqueIds.
        LineupOptimizer instance = new LineupOptimizer();
        List<PlayerBase> batterList = new List<PlayerBase>();
        foreach( PlayerBase baseData in baseList )
        {
            if( !baseData.IsPitcher() ) batterList.Add( baseData );
        }

        List<OptimizerData> orderList = null;

        //1. 메인라인업 선정.
        orderList = instance.MainBatterOptimize( ref batterList, isWithDH );
        // batterList is passed by ref through the steps, so players placed in the main lineup are
        // already gone when the bench is picked. Any failing step makes the result null.
        if( orderList == null || orderList.Count == 0 ) return null;

        //2. 라인업 타순 선정.
        orderList = instance.BatterOrderOptimize( orderList );
        if( orderList == null || orderList.Count == 0 ) return null;

        //3. 서브최적화.
        if( instance.SubBatterOptimize( ref batterList, ref orderList, isWithDH ) == false )
            return null;

        instance = null;

        return ( ( orderList == null || orderList.Count <= 0 ) ? null : orderList );
    }

    //선수 중복방지를 위해 전역 변수로 사용.
    private List<int> playerUniqueIds{ get; set; }

    // (내부) 라인업 포지션 선정.
    private List<OptimizerData> MainBatterOptimize( ref List<PlayerBase> baseList, bool isWithDH )
    {
        // Keyed by position, so each position is filled at most once. The ContainsKey checks in
        // later passes keep Add from being called twice for one key.
        Dictionary<PlayerPosition, OptimizerData> optimizeDic = new Dictionary<PlayerPosition, OptimizerData>();
        OptimizerData data = null;

        //라인업 선정.
        for( PlayerPosition lineup = PlayerPosition.C; lineup <= PlayerPosition.RF; lineup++ )
        {
            // 1차 main 포지션일 경우.
            List<PlayerBase> tempList = FilterByPosition( baseList, lineup );
            // Pass one uses only players whose mainPosition is this position. An already-placed
            // candidate is dropped from baseList and the next one is tried. Lower-ranked unplaced
            // candidates stay in baseList for later passes.
            if( tempList.Count == 0 ) continue;

            tempList.Sort( CompareForBatterPosition );

            // 중복되지 않을 때까지 next player. (break)
            for( int i = 0; i < tempList.Count; i++ )
            {
                if( !playerUniqueIds.Contains( tempList[ i ].playerNO ) )
                {
                    data = new OptimizerData( tempList[ i ], lineup );
                    playerUniqueIds.Add( tempList[ i ].playerNO );
                    optimizeDic.Add( lineup, data );
                    baseList.Remove( tempList[ i ] );
                    break;
                }
                else
                    baseList.Remove( tempList[ i ] );
            }
        }

        //겸업.
        for( PlayerPosition lineup = PlayerPosition.C; lineup <= PlayerPosition.RF; lineup++ )
        {
            if( optimizeDic.ContainsKey( lineup ) ) continue;

            // Pass two lets positions that are still empty take any player with a positive stat
            // for them.
            List<PlayerBase> tempList = FilterByAvailablePosition ( baseList, lineup );
            if( tempList.Count == 0 ) continue;

            tempList.Sort( CompareForBatterPosition );

            for( int i = 0; i < tempList.Count; i++ )
            {
                if( !playerUniqueIds.Contains( tempList[ i ].playerNO ) )
                {
                    data = new OptimizerData( tempList[ i ], lineup );
                    playerUniqueIds.Add( tempList[ i ].playerNO );
                    optimizeDic.Add( lineup, data );
                    baseList.Remove( tempList[ i ] );
                    break;
                }
                else
                    baseList.Remove( tempList[ i ] );

            }
        }

        // Pass three fills the remaining positions from the top of baseList regardless of
        // position, best first by CompareForBatterPosition.
        baseList.Sort( CompareForBatterPosition );
        for( PlayerPosition lineup = PlayerPosition.C; lineup <= PlayerPosition.RF; lineup++ ) // 잉여선수;
        {
            if( optimizeDic.ContainsKey( lineup ) ) continue;

            while( baseList.Count > 0 )
            {
                if( !playerUniqueIds.Contains( baseList[ 0 ].playerNO ) )
                {
                    data = new OptimizerData( baseList[ 0 ], lineup );
                    playerUniqueIds.Add( baseList[ 0 ].playerNO );
                    optimizeDic.Add( lineup, data );
                    baseList.RemoveAt( 0 );
                    break;
                }
                else
                    baseList.RemoveAt( 0 );
            }
        }

        // D.H.
        if( isWithDH )
        {
            // The DH is the best batter left once every fielding position has been filled.
            while( baseList.Count > 0 )
            {
                if( !playerUniqueIds.Contains( baseList[ 0 ].playerNO ) )
                {
                    data = new OptimizerData( baseList[ 0 ], PlayerPosition.DH );
                    playerUniqueIds.Add( baseList[ 0 ].playerNO );
                    optimizeDic.Add( PlayerPosition.DH, data );
                    baseList.RemoveAt( 0 );
                    break;
                }
                else
                    baseList.RemoveAt( 0 );
            }
        }
        else
        {
            // Without a DH, an entry with no player still takes the DH key and keeps the count at
            // nine. The batting-order comparers always sort this null entry last, so it ends up in
            // slot 8.
            optimizeDic.Add( PlayerPosition.DH, new OptimizerData( null, PlayerPosition.DH ) );
        }

        List<OptimizerData> returnList = new List<OptimizerData>();
        foreach( KeyValuePair<PlayerPosition, OptimizerData> pair in optimizeDic )
        {
            returnList.Add( pair.Value );
        }

        // Fewer than nine entries means some position found no player, and the whole batter result
        // fails.
        return ( returnList.Count == 9 ? returnList : null );
    }

    // (내부) 타자 라인업 정렬.
    private List<OptimizerData> BatterOrderOptimize( List<OptimizerData> baseList )
    {
        // Slots are filled out of order. Slot 3 and slot 4 use power times two plus contact, slot
        // 2 uses contact times two plus power, slots 0 and 1 use speed times two plus contact,
        // slot 5 uses power, and slots 6 to 8 use contact times two plus power. Each pick is
        // removed before the next sort.
        if( baseList.Count < 9 ) return null;

        OptimizerData[] tempOrderList = new OptimizerData[ 9 ];

        // Example: power 80 and contact 60 score 220 here but 200 under CompareContactX2Power.
        baseList.Sort( ComparePowerX2Contact );
        tempOrderList[ 3 ] = baseList[ 0 ];
        // Sets lineupIndex on the OptimizerData objects themselves, so the entries built by
        // MainBatterOptimize now carry their batting slot.
        tempOrderList[ 3 ].lineupIndex = 3;
        baseList.RemoveAt( 0 );

        baseList.Sort( CompareContactX2Power );
        tempOrderList[ 2 ] = baseList[ 0 ];
        tempOrderList[ 2 ].lineupIndex = 2;
        baseList.RemoveAt( 0 );

        baseList.Sort( ComparePowerX2Contact );
        tempOrderList[ 4 ] = baseList[ 0 ];
        tempOrderList[ 4 ].lineupIndex = 4;
        baseList.RemoveAt( 0 );

        for( int i = 0; i < 2; i++ )
        {
            baseList.Sort( CompareSpeedX2Contact );
            tempOrderList[ i ] = baseList[ 0 ];
            tempOrderList[ i ].lineupIndex = i;
            baseList.RemoveAt( 0 );
        }

        baseList.Sort( ComparePower );
        tempOrderList[ 5 ] = baseList[ 0 ];
        tempOrderList[ 5 ].lineupIndex = 5;
        baseList.RemoveAt( 0 );

        for( int i = 6; i < 9; i++ )
        {
            baseList.Sort( CompareContactX2Power );
            tempOrderList[ i ] = baseList[ 0 ];
            tempOrderList[ i ].lineupIndex = i;
            baseList.RemoveAt( 0 );
        }
        
        // More than nine inputs leave players over, and the order is rejected. The check at the
        // top already rejects fewer than nine.
        if( baseList.Count > 0 ) return null;

        // The emptied input list is refilled in slot order and returned as the result.
        for( int i = 0; i < tempOrderList.Length; i++ )
            baseList.Add( tempOrderList[ i ] );

        return ( baseList.Count == 9 ? baseList : null );
    }

    // (내부) 타석 서브라인업 선정.
    private bool SubBatterOptimize( ref List<PlayerBase> baseList, ref List<OptimizerData> optimizedList, bool isWithDH )
    {
        // At least five unplaced batters must remain. Without a DH six are needed, and the counter
        // check at the end enforces that.
        if( baseList == null || baseList.Count < 5 ) return false;
        if( optimizedList == null ) return false;

        baseList.Sort( CompareForBatterPosition );

        int nextSize = ( isWithDH ? (int)OptimizeConst.WithDH_SubBatterCount : (int)OptimizeConst.WithoutDH_SubBatterCount );
        int counter = 0;
        for( int i = 0; i < nextSize; i++ )
        {
            while( baseList.Count > 0 )
            {
                if( !playerUniqueIds.Contains( baseList[ 0 ].playerNO ) )
                {
                    // Bench players get PlayerPosition.Max and lineupIndex values from 9 upward,
                    // after the nine lineup slots: 9 to 13 with a DH and 9 to 14 without.
                    OptimizerData data = new OptimizerData( baseList[ 0 ], PlayerPosition.Max, 9 + i );
                    playerUniqueIds.Add( baseList[ 0 ].playerNO );
                    optimizedList.Add( data );
                    counter++;
                    baseList.RemoveAt( 0 );
                    break;
                }
                else
                    baseList.RemoveAt( 0 );
            }
        }
        return ( counter == nextSize ? true : false );
    }

    // 타석 정렬 비교
    private static int CompareForBatterPosition( PlayerBase left, PlayerBase right )
    {
        // Null players sort last. Ties fall through overall, contact, power and speed, then unique
        // ID with the arguments swapped.
        if( left == null ) return 1;
        if( right == null ) return -1;

        int comp = Manage.Utility.CompareByOverRall( left, right );
        if( comp == 0 ) comp = Manage.Utility.CompareBatterContact( left, right );
        if( comp == 0 ) comp = Manage.Utility.CompareBatterPower( left, right );
        if( comp == 0 ) comp = Manage.Utility.CompareBatterSpeed( left, right );
        if( comp == 0 ) return Manage.Utility.CompareByUniqueID( right, left );
        return comp;
    }

    /// <summary>
    /// Sorts in descending order of power times two plus contact, with null players last. The next
    /// two comparers follow the same pattern with their own weights.
    /// </summary>
    private static int ComparePowerX2Contact( OptimizerData left, OptimizerData right )
    {
        if( left.playerBase == null ) return 1;
        if( right.playerBase == null ) return -1;

        int lvalue = left.playerBase.GetStat( PlayerAddStat.B_Power ) * 2 + left.playerBase.GetContactStat();
        int rvalue = right.playerBase.GetStat( PlayerAddStat.B_Power ) * 2 + right.playerBase.GetContactStat();

        if( lvalue > rvalue ) return -1;
        if( lvalue < rvalue ) return 1;
        return 0;
    }

    private static int CompareContactX2Power( OptimizerData left, OptimizerData right )
    {
        if( left.playerBase == null ) return 1;
        if( right.playerBase == null ) return -1;

        int lvalue = left.playerBase.GetContactStat() * 2 + left.playerBase.GetStat( PlayerAddStat.B_Power );
        int rvalue = right.playerBase.GetContactStat() * 2 + right.playerBase.GetStat( PlayerAddStat.B_Power );

        if( lvalue > rvalue ) return -1;
        if( lvalue < rvalue ) return 1;
        return 0;
    }

    private static int CompareSpeedX2Contact( OptimizerData left, OptimizerData right )
    {
        if( left.playerBase == null ) return 1;
        if( right.playerBase == null ) return -1;

        int lvalue = left.playerBase.GetStat( PlayerAddStat.B_Speed ) * 2 + left.playerBase.GetContactStat();
        int rvalue = right.playerBase.GetStat( PlayerAddStat.B_Speed ) * 2 + right.playerBase.GetContactStat();

        if( lvalue > rvalue ) return -1;
        if( lvalue < rvalue ) return 1;
        return 0;
    }

    /// <summary>
    /// Puts null players last, then orders by power alone through Manage.Utility.
    /// </summary>
    private static int ComparePower( OptimizerData left, OptimizerData right )
    {
        if( left.playerBase == null ) return 1;
        if( right.playerBase == null ) return -1;

        return Manage.Utility.CompareBatterPower( left.playerBase, right.playerBase );
    }
    #endregion //타자최적화.


    // 투수최적화.
    #region C.투수최적화.
    public static List<OptimizerData> PitcherOptimize( List<PlayerBase> baseList )
    {
        LineupOptimizer instance = new LineupOptimizer();

        List<PlayerBase> pitcherList = new List<PlayerBase>();
        foreach( PlayerBase baseData in baseList )
        {
            // As in BatterOptimize, the passes below filter and remove from this copy, so the
            // caller's list is not shrunk.
            if( baseData.IsPitcher() ) pitcherList.Add( baseData );
        }
        List<OptimizerData> orderList = new List<OptimizerData>();

        // Maps loop position i to a slot. i 0 to 4 are starters in slots 0 to 4, i 5 to 9 are
        // relievers in slots 5, 6, 9, 7 and 8, and i 10 is the closer in slot 10.
        int[] lineupIndex = { 0, 1, 2, 3, 4, 5, 6, 9, 7, 8, 10 };
        Dictionary<int, OptimizerData> tempOrderDic = new Dictionary<int, OptimizerData>();

        OptimizerData data = null;
        List<PlayerBase> tempList = null;
        for( int i = 0; i < lineupIndex.Length; i++ )
        {
            // The role comes from i, not from the slot. Slots are filled in loop order, so the
            // third reliever placed lands in slot 9.
            PlayerPosition inputPosition = PlayerPosition.SP;
            if( i < 5 )         inputPosition = PlayerPosition.SP;
            else if( i < 10 )   inputPosition = PlayerPosition.RP;
            else                inputPosition = PlayerPosition.CP;

            // 1차 main 포지션일 경우.
            tempList = instance.FilterByPosition( pitcherList, inputPosition );
            tempList.Sort( CompareForPitcher );
            if( tempList.Count <= 0 ) continue;

            // 중복되지 않을 때까지 next player. (break)
            for( int k = 0; k < tempList.Count; k++ )
            {
                // As with batters, already-placed candidates are removed from pitcherList when
                // they are passed over.
                if( !instance.playerUniqueIds.Contains( tempList[ k ].playerNO ) )
                {
                    data = new OptimizerData( tempList[ k ], inputPosition, lineupIndex[ i ] );
                    instance.playerUniqueIds.Add( tempList[ k ].playerNO );
                    tempOrderDic.Add( lineupIndex[ i ], data );
                    pitcherList.Remove( tempList[ k ] );
                    break;
                }
                else
                    pitcherList.Remove( tempList[ k ] );
            }
        }

        for( int i = 0; i < lineupIndex.Length; i++ )
        {
            if( tempOrderDic.ContainsKey( lineupIndex[ i ] ) ) continue;

            PlayerPosition inputPosition = PlayerPosition.SP;
            if( i < 5 )         inputPosition = PlayerPosition.SP;
            else if( i < 10 )   inputPosition = PlayerPosition.RP;
            else                inputPosition = PlayerPosition.CP;

            // Second pass: empty slots take any pitcher with a positive stat for the slot's role.
            tempList = instance.FilterByAvailablePosition( pitcherList, inputPosition );
            tempList.Sort( CompareForPitcher );
            if( tempList.Count <= 0 ) continue;

            // 중복되지 않을 때까지 next player. (break)
            for( int k = 0; k < tempList.Count; k++ )
            {
                if( !instance.playerUniqueIds.Contains( tempList[ k ].playerNO ) )
                {
                    data = new OptimizerData( tempList[ k ], inputPosition, lineupIndex[ i ] );
                    instance.playerUniqueIds.Add( tempList[ k ].playerNO );
                    tempOrderDic.Add( lineupIndex[ i ], data );
                    pitcherList.Remove( tempList[ k ] );
                    break;
                }
                else
                    pitcherList.Remove( tempList[ k ] );
            }
        }
        
        // 강제 채우기 시작.
        for( int i = 0; i < lineupIndex.Length; i++ )
        {
            if( tempOrderDic.ContainsKey( lineupIndex[ i ] ) ) continue;

            PlayerPosition inputPosition = PlayerPosition.SP;
            if( i < 5 )         inputPosition = PlayerPosition.SP;
            else if( i < 10 )   inputPosition = PlayerPosition.RP;
            else                inputPosition = PlayerPosition.CP;

            // The last pass fills each still-empty slot with the best remaining pitcher regardless
            // of role. A slot stays empty only when pitcherList runs out.
            pitcherList.Sort( CompareForPitcher );
            while( pitcherList.Count > 0 )
            {
                if( !instance.playerUniqueIds.Contains( pitcherList[ 0 ].playerNO ) )
                {
                    data = new OptimizerData( pitcherList[ 0 ], inputPosition, lineupIndex[ i ] );
                    instance.playerUniqueIds.Add( pitcherList[ 0 ].playerNO );
                    tempOrderDic.Add( lineupIndex[ i ], data );
                    pitcherList.Remove( pitcherList[ 0 ] );
                    break;
                }
                else
                    pitcherList.Remove( pitcherList[ 0 ] );
            }
        }

        // Unfilled slots are absent, so the result can hold fewer than eleven entries. It is null
        // only when no pitcher was placed.
        foreach( KeyValuePair<int, OptimizerData> pair in tempOrderDic )
        {
            orderList.Add( pair.Value );
        }

        instance = null;
        return ( ( orderList == null || orderList.Count <= 0 ) ? null : orderList );
    }

    private static int CompareForPitcher( PlayerBase left, PlayerBase right )
    {
        // Orders by overall, then control, then unique ID with the arguments swapped as the final
        // tie-break.
        int comp = Manage.Utility.CompareByOverRall( left, right );
        if( comp == 0 ) comp = Manage.Utility.ComparePitcherControl( left, right );
        if( comp == 0 ) return Manage.Utility.CompareByUniqueID( right, left );
        return comp;
    }
    #endregion


    // Private Method.
    // 메인포지션별로 구분.
    private List<PlayerBase> FilterByPosition( List<PlayerBase> baseList, PlayerPosition position )
    {
        List<PlayerBase> outList = new List<PlayerBase>();

        foreach( PlayerBase baseData in baseList )
        {
            // Matches the main position exactly. FilterByAvailablePosition is the looser test.
            if( baseData.mainPosition == position ) outList.Add( baseData );
        }

        return outList;
    }

    // 각 포지션이 가능한 선수리스트를 정렬.
    private List<PlayerBase> FilterByAvailablePosition( List<PlayerBase> baseList, PlayerPosition position )
    {
        // Max returns null instead of a list, and the callers here never pass it.
        if( position == PlayerPosition.Max ) return null;

        List<PlayerBase> outList = new List<PlayerBase>();

        foreach( PlayerBase baseData in baseList )
        {
            if( baseData.GetPositionStat( position ) > 0 ) outList.Add( baseData );
        }

        return outList;
    }
}
