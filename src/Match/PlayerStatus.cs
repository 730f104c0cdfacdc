/*
 * Turns a player's card stats into the values the match reads. Each stat is scaled by a condition
 * multiplier; Spirit and pitch stats also use position aptitude, and pitch stats are further
 * scaled by remaining stamina. Init stores the owner and calls RefreshStatus, which fills
 * statusValues once for every PlayerStatusType. GetStatus only reads that cache, so it returns old
 * values until RefreshStatus runs again after stats change. Pitch values are not cached: GetPitch
 * recomputes them on every call, so they follow the live stamina rate.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 경기 중 선수 능력치 : 선수 능력치(PlayerBase, 고른 추가 능력치 포함)에 컨디션과 포지션 적성을 곱한 값.
    /// 투구 능력치는 남은 체력만큼 더 떨어진다. 주루/수비 시간과 힘은 능력치를 능력치 한계 사이의 비율로 바꿔
    /// 상수 테이블(AIRunnerConstTBL, AIDefenseConstTBL)의 최악~최고 값 사이로 보간한다.
    /// RefreshStatus 가 스킬/버프가 바뀐 뒤 값을 다시 계산한다.
    /// </summary>
    public class PlayerStatus
    {
        // 컨디션 배율 (최악, 나쁨, 보통, 좋음, 최고)
        static readonly float[] CONDITION_RATE = { 0.9f, 0.95f, 1.0f, 1.05f, 1.1f };
        // 체력이 바닥일 때 투구 능력치 배율
        const float STAMINA_EMPTY_RATE = 0.8f;
        // 송구 속도 (m/s)와 바로 던질 수 있는 거리 (m) : 송구 능력치 최저~최고
        const float THROW_POWER_MIN = 25.0f;
        const float THROW_POWER_MAX = 40.0f;
        const float DIRECT_THROW_MIN = 40.0f;
        const float DIRECT_THROW_MAX = 70.0f;

        private Player player;
        /// <summary>
        /// Holds one slot per PlayerStatusType below Max. Every slot stays 0 until RefreshStatus
        /// runs with both player and playerBase set.
        /// </summary>
        private float[] statusValues = new float[(int)PlayerStatusType.Max];

        /// <summary>
        /// Reads through player on every access. RefreshStatus checks player first, so this getter
        /// is never reached there while player is null.
        /// </summary>
        private PlayerBase playerBase { get { return player.playerBase; } }

        public void Init(Player owner)
        {
            player = owner;
            // Fills the cache immediately so GetStatus is usable right after Init.
            RefreshStatus();
        }

        #region 공식
        /// <summary>
        /// 능력치 x 컨디션 배율 x 포지션 배율. 컨디션 배율 0 은 컨디션을 쓰지 않는다는 뜻 (1 과 같다).
        /// </summary>
        public float CalcBaseStatus(float stat, float conditionRate, float positionRate = 1.0f)
        {
            if (conditionRate <= 0.0f)
                conditionRate = 1.0f;
            // Only conditionRate is guarded, so a positionRate of 0 makes the result 0. Example:
            // stat 80, condition 1.05, position 0.9 gives 80 × 1.05 × 0.9 = 75.6.
            return stat * conditionRate * positionRate;
        }

        public float GetConditionStat(ConditionState condition)
        {
            // A condition value of 7 reads 1.1 and a negative one reads 0.9.
            int index = Mathf.Clamp((int)condition, 0, CONDITION_RATE.Length - 1);
            return CONDITION_RATE[index];
        }

        /// <summary>
        /// 남은 체력(0~1)에 따른 배율 : 가득이면 1, 바닥이면 STAMINA_EMPTY_RATE.
        /// </summary>
        public float FindStaminaDecRate(float staminaRate)
        {
            // Example: staminaRate 0.5 gives Lerp(0.8, 1, 0.5) = 0.9. Rates above 1 clamp to 1.
            return Mathf.Lerp(STAMINA_EMPTY_RATE, 1.0f, Mathf.Clamp01(staminaRate));
        }

        float StatusRatio(float status)
        {
            // The clamp keeps every Lerp caller inside its table's worst-to-best range, even for
            // stats beyond the global limits.
            return Mathf.Clamp01(Utility.Ratio(GameGlobal.Inst.minStatusLimit, GameGlobal.Inst.maxStatusLimit, status));
        }

        float conditionRate { get { return GetConditionStat(playerBase.condition); } }
        /// <summary>
        /// Turns an aptitude of 90 into a 0.9 multiplier.
        /// </summary>
        float positionRate { get { return playerBase.GetPositionStat(player.position) * 0.01f; } }
        #endregion

        #region 능력치
        public void RefreshStatus()
        {
            // When the guard returns early, the cache keeps whatever values it held before.
            if (player == null || playerBase == null)
                return;

            for (int i = 0; i < statusValues.Length; i++)
                statusValues[i] = CalcStatus((PlayerStatusType)i);
        }

        public float GetStatus(PlayerStatusType type)
        {
            return statusValues[(int)type];
        }

        float Stat(PlayerAddStat type)
        {
            // Applies condition only, with no position multiplier.
            return CalcBaseStatus(playerBase.GetStat(type), conditionRate);
        }

        float CalcStatus(PlayerStatusType type)
        {
            switch (type)
            {
                // Stamina is taken raw and ignores condition.
                case PlayerStatusType.P_Stamina: return playerBase.GetStat(PlayerAddStat.P_Stamina);
                case PlayerStatusType.P_Recovery: return Stat(PlayerAddStat.P_Recovery);
                // Spirit is the only cached stat that also uses the position multiplier.
                case PlayerStatusType.P_Spirit: return CalcBaseStatus(playerBase.GetStat(PlayerAddStat.P_Spirits), conditionRate, positionRate);
                case PlayerStatusType.B_ContactL:
                case PlayerStatusType.B_Cont_LHP: return Stat(PlayerAddStat.B_LContact);
                case PlayerStatusType.B_ContactR:
                case PlayerStatusType.B_Cont_RHP: return Stat(PlayerAddStat.B_RContact);
                case PlayerStatusType.B_Power: return Stat(PlayerAddStat.B_Power);
                case PlayerStatusType.B_BattingEye: return Stat(PlayerAddStat.B_Eye);
                // 공 추적 : 상대 투수 손(우투 OK, 좌투 NG)에 대한 타격 능력치
                case PlayerStatusType.B_TrackingOK: return Stat(PlayerAddStat.B_RContact);
                case PlayerStatusType.B_TrackingNG: return Stat(PlayerAddStat.B_LContact);
                case PlayerStatusType.C_Speed: return Stat(PlayerAddStat.B_Speed);
                case PlayerStatusType.C_Defense: return Stat(PlayerAddStat.B_Defense);
                case PlayerStatusType.C_Throw: return Stat(PlayerAddStat.B_Throw);
                case PlayerStatusType.R_SpeedTime:
                    // A ratio of 0 gives the worst 100 m time and 1 gives the best. A ratio of 0.5
                    // lands halfway between the two table values.
                    return Mathf.Lerp(AIRunnerConstTBL.GetData(AIRunnerConstType.WorstBaseRun100MeterTime),
                        AIRunnerConstTBL.GetData(AIRunnerConstType.BestBaseRun100MeterTime), StatusRatio(Stat(PlayerAddStat.B_Speed)));
                case PlayerStatusType.D_Position: return playerBase.GetPositionStat(player.position);
                case PlayerStatusType.D_ReactionTime:
                    // A ratio of 0 yields Third_Defense_Time and a ratio of 1 yields
                    // First_Defense_Time.
                    return Mathf.Lerp(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Third_Defense_Time),
                        AIDefenseConstTBL.GetData(AIDefenseConstantsType.First_Defense_Time), StatusRatio(Stat(PlayerAddStat.B_Defense)));
                case PlayerStatusType.D_ReactionTimeOutField:
                    // 외야는 타구 판단이 더 걸린다 : 내야 반응 + 포수 외 반응 시간
                    return CalcStatus(PlayerStatusType.D_ReactionTime) + AIDefenseConstTBL.GetData(AIDefenseConstantsType.Non_Catcher_Reaction_Time);
                case PlayerStatusType.D_MoveSpeedTime:
                    return Mathf.Lerp(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Worst_Run_100Meter_Time),
                        AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Run_100Meter_Time), StatusRatio(Stat(PlayerAddStat.B_Speed)));
                // Example: a throw ratio of 0.4 gives 25 + 0.4 × 15 = 31 m/s here, and 40 + 0.4 ×
                // 30 = 52 m on the next line.
                case PlayerStatusType.D_ThrowPower: return Mathf.Lerp(THROW_POWER_MIN, THROW_POWER_MAX, StatusRatio(Stat(PlayerAddStat.B_Throw)));
                case PlayerStatusType.D_DirectThrowLimit: return Mathf.Lerp(DIRECT_THROW_MIN, DIRECT_THROW_MAX, StatusRatio(Stat(PlayerAddStat.B_Throw)));
            }
            // Any type without a case is cached as 0.
            return 0.0f;
        }

        /// <summary>
        /// 경기 능력치로 본 종합 능력치 : 투수는 구종 능력치 평균과 안정감, 타자는 타격/주루/수비 평균.
        /// </summary>
        public int GetRealOverall()
        {
            if (player.isLineupPitcher)
                return (GetPitchControlAVG() + GetPitchSpeedAVG() + GetPitchMoveAVG() + GetPitchPowerAVG() + (int)GetStatus(PlayerStatusType.P_Spirit)) / 5;

            float sum = GetStatus(PlayerStatusType.B_ContactL) + GetStatus(PlayerStatusType.B_ContactR) + GetStatus(PlayerStatusType.B_Power)
                + GetStatus(PlayerStatusType.B_BattingEye) + GetStatus(PlayerStatusType.C_Speed) + GetStatus(PlayerStatusType.C_Defense) + GetStatus(PlayerStatusType.C_Throw);
            // Reads cached values, so this reflects the last RefreshStatus. Example: a sum of 500
            // gives 71.43, which rounds to 71.
            return Mathf.RoundToInt(sum / 7.0f);
        }
        #endregion

        #region 구종
        /// <summary>
        /// Example: condition 1.05 with stamina 0.5 gives 1.05 × 0.9 = 0.945.
        /// </summary>
        float pitchRate { get { return conditionRate * FindStaminaDecRate(player.StaminaRate); } }

        /// <summary>
        /// 구종 하나의 경기 능력치 (컨디션, 체력, 포지션 반영)
        /// </summary>
        public PlayerPitchStat GetPitch(PitchType pitchType)
        {
            PlayerPitchStat pitch = new PlayerPitchStat();
            if (!playerBase.IsValidPitch(pitchType))
                return pitch;

            pitch.pitchID = playerBase.GetPitchID(pitchType);
            // Each value is truncated to int. Example: control 80 × 0.945 × 1.0 = 75.6, stored as
            // 75.
            pitch.control = (int)CalcBaseStatus(playerBase.GetPitchStat(pitchType, PlayerAddStat.P_Control), pitchRate, positionRate);
            pitch.speed = (int)CalcBaseStatus(playerBase.GetPitchStat(pitchType, PlayerAddStat.P_Speed), pitchRate, positionRate);
            pitch.move = (int)CalcBaseStatus(playerBase.GetPitchStat(pitchType, PlayerAddStat.P_Movement), pitchRate, positionRate);
            pitch.power = (int)CalcBaseStatus(playerBase.GetPitchStat(pitchType, PlayerAddStat.P_Power), pitchRate, positionRate);
            return pitch;
        }

        public PlayerPitchStat GetPitch(int pitchID)
        {
            // An ID the player does not own maps to PitchType.Max, which is passed straight on to
            // GetPitch.
            return GetPitch(GetPitchType(pitchID));
        }

        public float GetPitchStat(int pitchID, PlayerStatPitcherPitch type)
        {
            // Builds the whole pitch with all four stats just to return one of them.
            return GetPitch(pitchID).pitchStat[(int)type];
        }

        PitchType GetPitchType(int pitchID)
        {
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                // If two valid types share an ID, the lowest type index wins.
                if (playerBase.IsValidPitch((PitchType)i) && playerBase.GetPitchID((PitchType)i) == pitchID)
                    return (PitchType)i;
            }
            return PitchType.Max;
        }

        public int GetPitchID(PitchType pitchType)
        {
            return playerBase.GetPitchID(pitchType);
        }

        public int GetFirstPitchID()
        {
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (playerBase.IsValidPitch((PitchType)i))
                    return playerBase.GetPitchID((PitchType)i);
            }
            // Returns 0 when the player has no valid pitch, the same fallback GetRandomPitchID
            // uses.
            return 0;
        }

        /// <summary>
        /// 가진 구종 중 하나 (없으면 Max)
        /// </summary>
        public PitchType GetRandomPitchType()
        {
            int count = 0;
            // The array is sized for every type but filled from the front; only the first count
            // entries are used.
            PitchType[] valid = new PitchType[(int)PitchType.Max];
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (playerBase.IsValidPitch((PitchType)i))
                    valid[count++] = (PitchType)i;
            }
            // The int overload of Random.Range excludes the upper bound, so each owned type has an
            // equal chance.
            return (count == 0) ? PitchType.Max : valid[Random.Range(0, count)];
        }

        public int GetRandomPitchID()
        {
            PitchType pitchType = GetRandomPitchType();
            return (pitchType != PitchType.Max) ? playerBase.GetPitchID(pitchType) : 0;
        }

        public PitchCourse GetRandomPitchCourse()
        {
            // Adding 1 to the exclusive upper bound makes RightDown reachable, covering every
            // course from 0 through RightDown.
            return (PitchCourse)Random.Range(0, (int)PitchCourse.RightDown + 1);
        }

        /// <summary>
        /// 스트라이크 존 안의 한 점
        /// </summary>
        public Vector3 GetRandomPitchPos()
        {
            Rect zone = Utility.strikeZoneSize;
            // The float overload of Random.Range includes both ends; z is always 0.
            return new Vector3(Random.Range(zone.xMin, zone.xMax), Random.Range(zone.yMin, zone.yMax), 0.0f);
        }

        int GetPitchAVG(PlayerStatPitcherPitch type)
        {
            int sum = 0, count = 0;
            for (int i = 0; i < (int)PitchType.Max; i++)
            {
                if (!playerBase.IsValidPitch((PitchType)i)) continue;
                // Every pass recomputes a full pitch through GetPitch.
                sum += GetPitch((PitchType)i).pitchStat[(int)type];
                ++count;
            }
            // Integer division truncates the average; a player with no pitches averages 0.
            return (count == 0) ? 0 : sum / count;
        }

        public int GetPitchControlAVG() { return GetPitchAVG(PlayerStatPitcherPitch.Control); }
        public int GetPitchSpeedAVG() { return GetPitchAVG(PlayerStatPitcherPitch.Speed); }
        public int GetPitchMoveAVG() { return GetPitchAVG(PlayerStatPitcherPitch.Movement); }
        public int GetPitchPowerAVG() { return GetPitchAVG(PlayerStatPitcherPitch.Power); }
        #endregion
    }
}
