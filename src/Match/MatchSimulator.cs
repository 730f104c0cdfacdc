/*
 * Plays a whole game with no presentation by looping half-innings and plate appearances until
 * GameInfo reports the end. For each plate appearance, the overall gap between batter and pitcher
 * becomes a 0-1 factor. Every rate is interpolated with that factor between a min entry of
 * AISimulationTBL and the entry after it, and the draws cover steals, pitch count and then the
 * outcome. Runners are kept in SimulBases as player IDs by base, and scored IDs become runs, run
 * charges and RBIs. All statistics go through GameRecorder's static events, so its instance must
 * be initialized first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 결과만 내는 경기 : 화면 없이 한 경기를 끝까지 돌린다 (시즌의 다른 경기, 빠른 결과).
    /// 타석마다 타자와 투수의 능력 차로 AISimulationTBL 의 확률을 골라 결과(아웃, 삼진, 볼넷, 사구, 안타, 장타, 홈런)를
    /// 뽑고, 주자는 밀어내기/진루 규칙(SimulBases)으로 움직인다. 세 번째 아웃에 공수 교대, 끝내기와 9회 이후 규칙은
    /// GameScore 가 정한다. 기록은 GameRecorder 에, 상황은 gameSituation 에 남는다.
    /// </summary>
    public class MatchSimulator
    {
        /// <summary>
        /// Read through Instance every time, so the simulator holds no game state apart from the
        /// bases.
        /// </summary>
        GameManager gameMgr { get { return Instance.gameMgr; } }
        GameInfo gameInfo { get { return gameMgr.gameInfo; } }

        /// <summary>
        /// Base occupancy: indexes 1 to 3 hold a runner's player ID, and 0 means empty.
        /// </summary>
        SimulBases bases = new SimulBases();

        // 한 경기에 돌 수 있는 타석 수 (연장 끝까지 가도 넘지 않는다)
        const int PLATE_APPEARANCE_LIMIT = 400;

        public void Start()
        {
            Play();
            // Called after Play, so the winning and losing pitchers are set before the result is
            // gathered.
            GameRecorder.OnGameEnd();
            // 끝난 경기의 점수와 기록을 데이터 매니저의 경기 결과로 남긴다 (시즌이 순위에 넣는다)
            Instance.dataMgr.gameResult.GatherBy(gameMgr);
        }

        void Play()
        {
            // Registers starters and the inning record; the bases start empty.
            GameRecorder.OnGameStart();
            bases.Clear();

            int plateAppearances = 0;
            while (plateAppearances < PLATE_APPEARANCE_LIMIT)
            {
                // The inner loop plays one half-inning until three outs, and each outer pass
                // starts another half-inning. Both loops stop at the plate-appearance cap.
                while (gameInfo.outCount < GameInfo.OUT_MAX && plateAppearances < PLATE_APPEARANCE_LIMIT)
                {
                    PlayAtBat();
                    ++plateAppearances;
                    // Checked after every plate appearance, so a walk-off ends the game at once.
                    if (gameInfo.IsGameEnd())
                        return;
                }

                // Stops on game end, or after three outs in the bottom of the last scheduled
                // inning or later. With a 9-inning limit, for example, the loop stops after the
                // bottom of the 9th even if IsGameEnd is still false.
                if (gameInfo.IsGameEnd() || gameInfo.inning >= gameInfo.inningLimit && gameInfo.inningType == InningType.Bottom)
                    return;

                // Runners are cleared before the teams switch sides.
                bases.Clear();
                gameInfo.ChangeInning();
                gameMgr.ChangeInning(gameInfo.inningType, true);
            }
        }

        // 타자 쪽 유리함 (0 ~ 1)
        float Advantage(Player batter, Player pitcher)
        {
            // Overall gap, batter minus pitcher; a missing player counts as 0.
            float gap = (batter != null ? batter.gameOverall : 0) - (pitcher != null ? pitcher.gameOverall : 0);
            float min = AISimulationTBL.GetData(AISimulationDataType.APM_DEFAULT_VALUE_MIN);
            float max = AISimulationTBL.GetData(AISimulationDataType.APM_DEFAULT_VALUE_MAX);
            // The gap is scaled into the table's range and clamped. Example: min -20, max 20 and
            // gap 10 give (10 + 20) / 40 = 0.75, while a gap of 30 clamps to 1. A range that does
            // not increase gives a neutral 0.5.
            return (max > min) ? Mathf.Clamp01((gap - min) / (max - min)) : 0.5f;
        }

        static float Rate(AISimulationDataType min, float t)
        {
            // The max value is read from the enum member directly after min, so every MIN entry
            // must be followed immediately by its partner. t = 0 gives the min value and t = 1 the
            // max.
            return Mathf.Lerp(AISimulationTBL.GetData(min), AISimulationTBL.GetData(min + 1), t);
        }

        static bool Chance(AISimulationDataType min, float t)
        {
            // Random.value lies in [0, 1], so a rate of 0.3 succeeds about 30% of the time.
            return Random.value < Rate(min, t);
        }

        void PlayAtBat()
        {
            Team attack = gameMgr.attackTeam;
            Team defense = gameMgr.defenseTeam;
            Player batter = attack.curBatter;
            Player pitcher = defense.pitcher;
            float t = Advantage(batter, pitcher);

            GameRecorder.OnEnterAtBat(batter, pitcher);
            // Balls and strikes are cleared at the start of each plate appearance.
            gameInfo.ResetCount();

            TrySteals(attack, t);
            // Caught stealing can make the third out. The plate appearance then ends with no
            // pitch, no record and no NextBatter, so this batter leads off his team's next inning.
            if (gameInfo.outCount >= GameInfo.OUT_MAX)
                return;

            // 투구 수와 체력
            int pitches = Mathf.Max(1, Mathf.RoundToInt(Rate(AISimulationDataType.APM_PITCHING_COUNT_MIN, t)));
            // At least one pitch is thrown, and the interpolated pitch count is rounded. Stamina
            // drops by one interpolated amount per plate appearance, floored at 0.
            if (pitcher != null)
            {
                pitcher.IncPitchCount(pitches);
                pitcher.StaminaValue = Mathf.Max(0.0f, pitcher.StaminaValue - Rate(AISimulationDataType.APM_PITCHING_STAMINA_MINUS_MIN, t));
            }
            for (int i = 0; i < pitches; ++i)
                GameRecorder.OnPitch(pitcher);

            int batterID = batter != null ? batter.playerID : 0;
            List<int> scored = new List<int>();
            // Runs count as RBIs unless PlayOut reports a double play.
            bool rbi = true;
            GameSituationType result;

            float hb = Rate(AISimulationDataType.APM_HB_PER_MIN, t);
            float bb = Rate(AISimulationDataType.APM_BB_PER_MIN, t);
            float outRate = Rate(AISimulationDataType.APM_OUT_PER_MIN, t);
            // One draw splits [0, 1) into bands: hit-by-pitch, walk, out, and hit for the rest.
            // Example: hb 0.01, bb 0.08 and out 0.65 give HBP below 0.01, BB below 0.09, an out
            // below 0.74, and a hit from 0.74 up.
            float r = Random.value;

            if (r < hb)
            {
                result = GameSituationType.HBP;
                // Walks and hit batters place the batter through the forced-advance rule, and the
                // returned IDs are the runners who scored.
                scored = bases.Force(batterID);
            }
            else if (r < hb + bb)
            {
                result = GameSituationType.BB;
                scored = bases.Force(batterID);
            }
            else if (r < hb + bb + outRate)
            {
                result = PlayOut(t, scored, out rbi);
            }
            else
            {
                result = PlayHit(batterID, t, scored);
            }

            // The at-bat is recorded before runs are applied, and the situation entry is added
            // after it.
            GameRecorder.OnAtBatEnd(batter, pitcher, result);
            GameRecorder.OnSituation(batter, result);

            int runs = 0;
            // Each scored ID is looked up in the attacking team. OnRunScored charges the pitcher
            // who was linked when that runner batted.
            foreach (int id in scored)
            {
                Player runner = attack.FindBatter(id);
                GameRecorder.OnRunScored(runner);
                ++runs;
            }
            if (runs > 0)
            {
                // All runs of the plate appearance are added at once and credited as RBIs to the
                // batter.
                gameInfo.AddScore(runs);
                if (rbi)
                    GameRecorder.OnRunsBattedIn(batter, runs);
            }

            // The batting order moves on only after a completed plate appearance.
            attack.NextBatter();
        }

        // 아웃 : 삼진, 내야 땅볼(병살, 진루타), 외야 뜬공(태그업, 희생플라이)
        GameSituationType PlayOut(float t, List<int> scored, out bool rbi)
        {
            // rbi starts true on every out path; only the double play clears it.
            rbi = true;
            Player pitcher = gameMgr.defenseTeam.pitcher;
            // Outs before the play, used for the double-play check.
            int outsBefore = gameInfo.outCount;

            // The strikeout is drawn first, and runners never move on it.
            if (Chance(AISimulationDataType.APM_OUT_K_PER_MIN, t))
            {
                AddOut(pitcher);
                return GameSituationType.SO;
            }

            // On a grounder, a double play needs a runner on first, fewer than two outs before the
            // play and a successful draw. It removes the runner from first and records two outs.
            if (Chance(AISimulationDataType.APM_OUT_I_PER_MIN, t))
            {
                // 1루 주자가 있고 투아웃 전이면 병살
                if (bases[1] != 0 && outsBefore < 2 && Chance(AISimulationDataType.APM_OUT_InD_PER_MIN, t))
                {
                    bases.Remove(1);
                    AddOut(pitcher);
                    AddOut(pitcher);
                    rbi = false;
                    // Other runners may still try to advance only if the double play did not end
                    // the half-inning.
                    if (gameInfo.outCount < GameInfo.OUT_MAX)
                        scored.AddRange(AdvanceTheRest(t, AISimulationDataType.APM_OUT_I_RUN_TRY_PER_MIN, AISimulationDataType.APM_OUT_I_RUN_SUC_PER_MIN));
                    return GameSituationType.GDP;
                }

                AddOut(pitcher);
                // A grounder with runners on and fewer than three outs lets the runners try to
                // move up, and each failure costs an out.
                if (gameInfo.outCount < GameInfo.OUT_MAX && !bases.isEmpty)
                    scored.AddRange(AdvanceTheRest(t, AISimulationDataType.APM_OUT_I_RUN_TRY_PER_MIN, AISimulationDataType.APM_OUT_I_RUN_SUC_PER_MIN));
                return GameSituationType.GO;
            }

            // Otherwise it is a fly out. If that was the third out, the runners stay and AO is
            // returned.
            AddOut(pitcher);
            if (gameInfo.outCount >= GameInfo.OUT_MAX)
                return GameSituationType.AO;

            // 3루 주자 태그업 : 희생플라이
            bool sacFly = false;
            // A runner on third may tag up. Success scores him and makes the result a sacrifice
            // fly; failure adds an out, which may be the third.
            if (bases[3] != 0 && Chance(AISimulationDataType.APM_OUT_O_HOME_TRY_PER_MIN, t))
            {
                int id = bases.Remove(3);
                if (Chance(AISimulationDataType.APM_OUT_O_HOME_SUC_PER_MIN, t))
                {
                    scored.Add(id);
                    sacFly = true;
                }
                else
                {
                    AddOut(pitcher);
                }
            }
            // 2루 주자 태그업
            if (gameInfo.outCount < GameInfo.OUT_MAX && bases[2] != 0 && bases[3] == 0 && Chance(AISimulationDataType.APM_OUT_O_RUN_TRY_PER_MIN, t))
            {
                // The runner on second tags up to third only when third is empty, including when
                // it has just been emptied by the tag-up above.
                bool dummy;
                if (Chance(AISimulationDataType.APM_OUT_O_RUN_SUC_PER_MIN, t))
                    bases.AdvanceOne(2, out dummy);
                else
                {
                    bases.Remove(2);
                    AddOut(pitcher);
                }
            }
            // SF is returned only when a run actually scored on the tag-up.
            return sacFly ? GameSituationType.SF : GameSituationType.AO;
        }

        // 앞 주자부터 한 베이스씩 시도 (실패하면 그 주자 아웃)
        List<int> AdvanceTheRest(float t, AISimulationDataType tryRate, AISimulationDataType sucRate)
        {
            List<int> scored = new List<int>();
            Player pitcher = gameMgr.defenseTeam.pitcher;
            // Runs from third down to first, so the lead runner moves first and frees the base for
            // the runner behind. A runner whose next base is occupied does not try, and the loop
            // stops once three outs are reached.
            for (int nBase = 3; nBase >= 1 && gameInfo.outCount < GameInfo.OUT_MAX; --nBase)
            {
                if (bases[nBase] == 0 || (nBase < 3 && bases[nBase + 1] != 0))
                    continue;
                if (!Chance(tryRate, t))
                    continue;
                if (Chance(sucRate, t))
                {
                    int id = bases[nBase];
                    bool home;
                    bases.AdvanceOne(nBase, out home);
                    // Only a move from third reports home, which adds that runner to the scored
                    // list.
                    if (home) scored.Add(id);
                }
                else
                {
                    bases.Remove(nBase);
                    // A runner thrown out is removed and charged as an out to the current pitcher.
                    AddOut(pitcher);
                }
            }
            return scored;
        }

        // 안타 : 홈런, 3루타, 2루타, 단타. 단타/2루타에는 주자의 추가 진루.
        GameSituationType PlayHit(int batterID, float t, List<int> scored)
        {
            float hr = Rate(AISimulationDataType.APM_HIT_HR_PER_MIN, t);
            float h3 = Rate(AISimulationDataType.APM_HIT_3B_PER_MIN, t);
            float h2 = Rate(AISimulationDataType.APM_HIT_2B_PER_MIN, t);
            // A second draw in [0, 1): below hr is a home run, below hr + h3 a triple, below hr +
            // h3 + h2 a double, and otherwise a single.
            float r = Random.value;

            if (r < hr)
            {
                // For home runs and triples, the batter's own ID goes to Advance with the base
                // count, so the batter and all runners move together.
                scored.AddRange(bases.Advance(batterID, 4));
                return GameSituationType.HR;
            }
            if (r < hr + h3)
            {
                scored.AddRange(bases.Advance(batterID, 3));
                return GameSituationType.HIT_3B;
            }

            // For singles and doubles, runners move by the hit first and may then try for an extra
            // base before the batter is placed.
            int nBase = (r < hr + h3 + h2) ? 2 : 1;
            // 타자 앞의 주자는 안타 베이스만큼 가고, 홈 앞에 멈춘 주자는 한 베이스 더 노린다
            scored.AddRange(bases.AdvanceRunners(nBase));
            scored.AddRange(AdvanceTheRest(t, AISimulationDataType.APM_HIT_PLUSBASE_TRY_PER_MIN, AISimulationDataType.APM_HIT_PLUSBASE_SUC_PER_MIN));
            // The batter is placed only after the runners have moved, so the extra-base loop never
            // moves him.
            bases[nBase] = batterID;
            return (nBase == 2) ? GameSituationType.HIT_2B : GameSituationType.HIT;
        }

        // 투구 전 도루 (3루, 2루, 1루 주자 순. 앞 베이스가 차 있으면 못 뛴다)
        void TrySteals(Team attack, float t)
        {
            Player pitcher = gameMgr.defenseTeam.pitcher;
            // The rate arrays are indexed by base minus one: index 0 for the runner on first,
            // index 2 for third.
            AISimulationDataType[] tryRates = { AISimulationDataType.APM_STEAL_1BR_TRY_PER_MIN, AISimulationDataType.APM_STEAL_2BR_TRY_PER_MIN, AISimulationDataType.APM_STEAL_3BR_TRY_PER_MIN };
            AISimulationDataType[] sucRates = { AISimulationDataType.APM_STEAL_1BR_SUC_PER_MIN, AISimulationDataType.APM_STEAL_2BR_SUC_PER_MIN, AISimulationDataType.APM_STEAL_3BR_SUC_PER_MIN };
            // Runs from third down to first, so a lead runner who steals frees the base for the
            // runner behind; the loop stops after three outs.
            for (int nBase = 3; nBase >= 1 && gameInfo.outCount < GameInfo.OUT_MAX; --nBase)
            {
                if (bases[nBase] == 0 || (nBase < 3 && bases[nBase + 1] != 0))
                    continue;
                if (!Chance(tryRates[nBase - 1], t))
                    continue;

                Player runner = attack.FindBatter(bases[nBase]);
                bool success = Chance(sucRates[nBase - 1], t);
                GameRecorder.OnSteal(runner, success);
                if (success)
                {
                    bool home;
                    bases.AdvanceOne(nBase, out home);
                    // A steal from third scores at once: the run is charged and added to the
                    // score, with no RBI.
                    if (home)
                    {
                        GameRecorder.OnRunScored(runner);
                        gameInfo.AddScore(1);
                    }
                    GameRecorder.OnSituation(runner, GameSituationType.SB);
                }
                else
                {
                    // Caught stealing removes the runner and adds an out, which may end the
                    // half-inning.
                    bases.Remove(nBase);
                    AddOut(pitcher);
                    GameRecorder.OnSituation(runner, GameSituationType.CS);
                }
            }
        }

        void AddOut(Player pitcher)
        {
            // Every out raises the count and credits an out to the given pitcher.
            gameInfo.IncOutCount();
            GameRecorder.OnOut(pitcher);
        }
    }
}
