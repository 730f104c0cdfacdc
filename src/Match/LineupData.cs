/*
 * Holds one player's lineup slot: the batting order index and position and the pitching index and
 * position, where -1 and PlayerPosition.None mean unassigned. Entries can be copied, compared by
 * slot, and swapped with another entry so that two players trade places while each keeps its
 * playerID.
 */
namespace Match
{
    public class LineupData
    {
        public int playerID;
        public int batter_idx = -1;
        public PlayerPosition batter_pos = PlayerPosition.None;
        public int pitcher_idx = -1;
        public PlayerPosition pitcher_pos = PlayerPosition.None;

        /// <summary>
        /// With no player, every slot keeps its unassigned default and playerID stays 0.
        /// </summary>
        public LineupData(PlayerBase playerBase = null)
        {
            if (playerBase == null)
            {
                return;
            }

            this.playerID = playerBase.playerID;
            this.batter_idx = playerBase.batterIndex;
            this.batter_pos = playerBase.batterPosition;
            this.pitcher_idx = playerBase.pitcherIndex;
            this.pitcher_pos = playerBase.pitcherPosition;
        }

        public LineupData Clone()
        {
            LineupData newLDat = new LineupData();

            newLDat.playerID = this.playerID;
            newLDat.batter_idx = this.batter_idx;
            newLDat.batter_pos = this.batter_pos;
            newLDat.pitcher_idx = this.pitcher_idx;
            newLDat.pitcher_pos = this.pitcher_pos;

            return newLDat;
        }

        public void CopyTo(ref LineupData dstData)
        {
            dstData.playerID = this.playerID;
            dstData.batter_idx = this.batter_idx;
            dstData.batter_pos = this.batter_pos;
            dstData.pitcher_idx = this.pitcher_idx;
            dstData.pitcher_pos = this.pitcher_pos;
        }

        /// <summary>
        /// Compares only the four slot fields, so entries for different players in the same slots
        /// are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            LineupData _targetObj = (LineupData)obj;
            if (null == _targetObj)
            {
                return false;
            }
            if (
                this.batter_idx != _targetObj.batter_idx
                || this.batter_pos != _targetObj.batter_pos
                || this.pitcher_idx != _targetObj.pitcher_idx
                || this.pitcher_pos != _targetObj.pitcher_pos
            )
            {
                return false;
            }

            return true;
        }

        public bool IsSubPosition()
        {
            // A batter index above 8 or a pitcher index above 4 counts as a sub; an entry with -1
            // for both does not.
            if (8 < batter_idx)
            {
                return true;
            }

            if (4 < pitcher_idx)
            {
                return true;
            }

            return false;
        }

        public bool IsPitcherPosition()
        {
            // Any assigned pitcher position counts, whatever pitcher_idx holds.
            if (pitcher_pos != PlayerPosition.None)
            {
                return true;
            }
            return false;
        }

        public static void Swap<T>(ref T lhs, ref T rhs)
        {
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        /// <summary>
        /// Swaps all four slot fields but not playerID, so the two players exchange their lineup
        /// places; a null argument does nothing.
        /// </summary>
        public static void SwapPlayer(LineupData src, LineupData dst)
        {
            if (null == src || null == dst)
            {
                return;
            }
            Swap(ref src.batter_idx, ref dst.batter_idx);
            Swap(ref src.batter_pos, ref dst.batter_pos);
            Swap(ref src.pitcher_idx, ref dst.pitcher_idx);
            Swap(ref src.pitcher_pos, ref dst.pitcher_pos);
        }

        /// <summary>
        /// Like SwapPlayer, but pitcher_pos stays with each entry.
        /// </summary>
        public static void SwapPitcher(LineupData src, LineupData dst)
        {
            Swap(ref src.batter_idx, ref dst.batter_idx);
            Swap(ref src.batter_pos, ref dst.batter_pos);
            Swap(ref src.pitcher_idx, ref dst.pitcher_idx);
        }

        /// <summary>
        /// Only the defensive position changes hands; batting order and pitching slots stay put.
        /// </summary>
        public static void SwapDefensePosition(LineupData src, LineupData dst)
        {
            if (null == src || null == dst)
            {
                return;
            }
            Swap(ref src.batter_pos, ref dst.batter_pos);
        }
    }
}
