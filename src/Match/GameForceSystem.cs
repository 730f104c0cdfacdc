/*
 * Groups per-match override settings for hitting, pitching, running, defense and player stats
 * behind one isActive switch. Start and End only flip that switch. Reset turns it off and restores
 * the hit, pitch, run and defense data, while statForce keeps its contents until its own Reset is
 * called. StatForceData keeps separate home and away tables keyed by player ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	public class GameForceSystem : IForce
    {
        public HitForceData hitForce = new HitForceData();
        public PitchForceData pitchForce = new PitchForceData();
        public RunForceData runForce = new RunForceData();
        public DefenseForceData defenseForce = new DefenseForceData();

        public StatForceData statForce = new StatForceData();

        public bool isActive { get; private set; }

        public void Start()
        {
            isActive = true;
        }

        public void End()
        {
            isActive = false;
        }

        /// <summary>
        /// Ends first, so a system that has just been reset is inactive.
        /// </summary>
        public void Reset()
        {
            End();

            hitForce.Reset();
            pitchForce.Reset();
            runForce.Reset();
            defenseForce.Reset();
        }
	}    

    /// <summary>
    /// HitForce에 대한 Data
    /// </summary>
    public class HitForceData : IForce
    {
        public Vector3 hitPosition = Vector3.forward;
        public float LHValue = 0.0f;
        public float LRValue = 0.0f;
        public float hitForce = 0.0f;
        public bool isForceHit = false;
        public bool isHitMiss = false;

        /// <summary>
        /// Restores the same defaults as the field initializers.
        /// </summary>
        public void Reset()
        {
            hitPosition = Vector3.forward;
            LHValue = 0.0f;
            LRValue = 0.0f;
            hitForce = 0.0f;
            isForceHit = false;
            isHitMiss = false;
        }
    }

    /// <summary>
    /// PitchForce에 대한 Data
    /// </summary>
    public class PitchForceData : IForce
    {
        public PitchRelease pitchRelease = PitchRelease.Max;
        public PitchType pitchType = PitchType.Pitch1;
        public Vector3 pitchPosition = Vector3.zero;
        public bool isForceRelease = false;
        public bool isForcePitch = false;
        public bool isHitByPitch = false;
        public bool isBalls = false;

        public void Reset()
        {
            pitchRelease = PitchRelease.Max;
            pitchType = PitchType.Pitch1;
            pitchPosition = Vector3.zero;
            isForceRelease = false;
            isForcePitch = false;
            isHitByPitch = false;
            isBalls = false;
        }
    }

    public class RunForceData : IForce
    {
        public float StealDelayTime;

        public void Reset()
        {
            
        }
    }

    public class DefenseForceData : IForce
    {
        public void Reset()
        {
            
        }
    }

    public class StatForceData : IForce
    {
        public bool isHomeAdjust = false;
        public bool isAwayAdjust = false;

        public Dictionary<int, StatUnit> awayStatData = new Dictionary<int, StatUnit>();
        public Dictionary<int, StatUnit> homeStatData = new Dictionary<int, StatUnit>();

        public Dictionary<int, int[]> awayPosition = new Dictionary<int, int[]>();  //선수ID, 포지션 순서별 군
        public Dictionary<int, int[]> homePosition = new Dictionary<int, int[]>();

        private bool isStart = false;

        public void Reset()
        {
            if (awayStatData != null)
                awayStatData.Clear();

            if (homeStatData != null)
                homeStatData.Clear();

            isHomeAdjust = false;
            isAwayAdjust = false;
            isStart = false;

            awayPosition.Clear();
            homePosition.Clear();
        }

        /// <summary>
        /// IDs of zero or below are ignored. The first value set for a player builds a StatUnit
        /// from that player's PlayerTBL row and stores it in the side's table; later calls pass
        /// their value to that same unit.
        /// </summary>
        public void SetStat(int playerID, PlayerAddStat stat, int value, bool bAway)
        {
            if (playerID <= 0)
                return;

            if (bAway)
            {
                StatUnit unit;
                if (!awayStatData.TryGetValue(playerID, out unit))
                {
                    unit = StatUnit.Build(PlayerTBL.GetData(playerID));
                    awayStatData.Add(playerID, unit);
                }

                unit.Set(stat, value);
            }
            else
            {
                StatUnit unit;
                if (!homeStatData.TryGetValue(playerID, out unit))
                {
                    unit = StatUnit.Build(PlayerTBL.GetData(playerID));
                    homeStatData.Add(playerID, unit);
                }

                unit.Set(stat, value);
            }
        }

        /// <summary>
        /// Returns 0 for a player with no entry on that side; otherwise returns the unit's value.
        /// </summary>
        public float GetStat(int playerID, PlayerAddStat stat, bool bAway)
        {
            if (bAway)
            {
                StatUnit unit;

                if (!awayStatData.TryGetValue(playerID, out unit))
                    return 0.0f;

                return unit.Get(stat);
            }
            else
            {
                StatUnit unit;

                if (!homeStatData.TryGetValue(playerID, out unit))
                    return 0.0f;

                return unit.Get(stat);
            }
        }

        /// <summary>
        /// Keeps only the first array stored for a player and ignores later calls. The array is
        /// stored by reference, so later changes by the caller show up in lookups.
        /// </summary>
        public void SetPosition(int playerID, bool bAway, int[] position)
        {
            if (playerID <= 0)
                return;

            int[] posArray;

            if (bAway)
            {
                if (!awayPosition.TryGetValue(playerID, out posArray))
                {
                    awayPosition.Add(playerID, position);
                }
            }
            else
            {
                if (!homePosition.TryGetValue(playerID, out posArray))
                {
                    homePosition.Add(playerID, position);
                }
            }
        }

        /// <summary>
        /// Returns -1 for a player with no entry on that side; otherwise returns the element at the
        /// given index of the stored array.
        /// </summary>
        public int GetPosition(int playerID, int position, bool bAway)
        {
            int[] posArray;

            if (bAway)
            {
                if (!awayPosition.TryGetValue(playerID, out posArray))
                    return -1;

                return posArray[position];
            }
            else
            {
                if (!homePosition.TryGetValue(playerID, out posArray))
                    return -1;

                return posArray[position];
            }
        }
    }    
}
