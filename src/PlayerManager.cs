/*
 * Keeps the on-field characters of a match and turns a swing or bunt into the values that drive
 * the hit ball. The characters are the batter, up to three runners, the pitcher, the catcher,
 * seven fielders and four umpires. Initialize prepares the slot arrays and, outside simulation,
 * queues Load and LoadJudge. Those loaders load one shared body prefab and the animator
 * controllers, pre-build a hidden object for each roster player in id-keyed home and away lists,
 * and build the umpires. The Create methods then take a Player from the team data, reuse its
 * cached object through _CreatePlayer, give it a controller by role and fill the matching slot.
 * OnSwing and OnBunt write the contact point, angles and force into the shared gameInfo, launch a
 * test ball through BallManager to set distance, foul flag and hit result, and reset the physics;
 * HitBall, wired to the animator Hit event, launches the real ball and hands play to the defense
 * and runner AI.
 */
using Match;
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class PlayerManager
{

    #region Variable.Load.Resource
    /// <summary>
    /// Body prefab instantiated for every player character; _CreateCharacter returns null until
    /// Load has set it.
    /// </summary>
    private GameObject m_LoadGameObject_Player;
    /// <summary>
    /// Home-plate umpire model; CreateJudge instantiates it only for the ePP_JUDGE_H slot.
    /// </summary>
    private GameObject m_LoadGameObjectJudge_H;
    /// <summary>
    /// Model shared by the three base umpires.
    /// </summary>
    private GameObject m_LoadGameObjectJudge;

    /// <summary>
    /// Controllers are held as Object and cast to RuntimeAnimatorController only in SetAnimator.
    /// The two attacker controllers are picked by the character's left flag, while pitcher, catcher
    /// and fielders all share the defender controller.
    /// </summary>
    private Object m_LoadAnimatorAttackerR;
    private Object m_LoadAnimatorAttackerL;
    private Object m_LoadAnimatorJudge;
    /// <summary>
    /// Controller given to the home-plate umpire; the three base umpires use the one above.
    /// </summary>
    private Object m_LoadAnimatorJudgeCH;
    private Object m_LoadAnimatorDefender;
    #endregion

    #region Variable.Player
    /// <summary>
    /// Current batter; replaced by CreateBatter and cleared by DestoyPlayer or RegistPlayer.
    /// </summary>
    private Player m_PlayerBatter;
    private Player m_PlayerPitcher;
    private Player m_PlayerCatcher;
    /// <summary>
    /// Seven fielder slots in the order 1B, 2B, 3B, SS, LF, CF, RF; a position's slot is its enum
    /// value minus ePP_1B, as GetPlayer and CreateDefender assume.
    /// </summary>
    private Player[] m_PlayerDefender;
    /// <summary>
    /// Runner slots 0, 1 and 2 for first, second and third base. The runner counters read these
    /// slots, but GetPlayer reads runners from runnerMgr, so the two are kept in step through
    /// SetRunnerPlayer and DestroyRunner.
    /// </summary>
    private Player[] m_PlayerRunner;
    /// <summary>
    /// Umpire slots indexed by enum value minus 14, so slot 0 is the home-plate umpire; HitBall and
    /// SetJudgementLookat rely on that position of slot 0.
    /// </summary>
    private Judge[] m_PlayerJudge;
    #endregion

    /// <summary>
    /// Position of the fielder handling the ball; HitBall resets it to ePP_NONE at each hit.
    /// </summary>
    public E_PLAYER_POSITION catchPlayer { get; set; }
    public E_PLAYER_POSITION throwCatchPlayer { get; set; }

    /// <summary>
    /// Runner AI manager, made anew on every Initialize; GetPlayer resolves runner positions
    /// through it.
    /// </summary>
    public AttackAIManager runnerMgr { get; set; }

    /// <summary>
    /// These forwarding properties look the manager up through Match.Instance on every access, so
    /// they follow whatever game manager is current and keep no state here.
    /// </summary>
    private DefenseAIManager defenseAIMgr
    {
        get { return gameMgr.defenseAIMgr; }
    }

    private GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    private GameInfo gameInfo
    {
        get { return gameMgr.gameInfo; }
    }

    private GameSound gameSound
    {
        get { return gameMgr.gameSound; }
    }

    private Team defenseTeam
    {
        get { return gameMgr.defenseTeam; }
    }

    private Team attackTeam
    {
        get { return gameMgr.attackTeam; }
    }

    private GameCamera gameCamera
    {
        get { return gameMgr.gameCamera; }
    }

    private BallManager ballMgr
    {
        get { return gameMgr.ballMgr; }
    }

    public AIPlayerFunction aiPlayerFunc
    {
        get { return gameMgr.aiPlayerFunc; }
    }

    public Player pitcher
    {
        // Goes through GetPlayer, so it returns the pitcher slot filled by CreatePitcher or
        // RegistPlayer, not the defending team's pitcher field.
        get { return GetPlayer(E_PLAYER_POSITION.ePP_P); }
    }

    public Player batter
    {
        get { return GetPlayer(E_PLAYER_POSITION.ePP_BATTER); }
    }

    /// <summary>
    /// Cache of pre-built character objects, one entry per player id for each team; filled by
    /// AddPlayerHash and searched linearly by GetPlayerObject.
    /// </summary>
    List<PlayerHash> listHomePlayer = new List<PlayerHash>();
    List<PlayerHash> listAwayPlayer = new List<PlayerHash>();

    public int responsibleRunnerCount
    {
        get
        {
			// Counts runners whose recorded opposing pitcher is the current defending pitcher's
			// recorder, compared by reference. Example: runners on first and third who reached
			// against the pitcher now on the mound, and one on second who reached against an
			// earlier pitcher, give 2. Needs the runner array from Initialize and a non-null
			// defending pitcher.
			int count = 0;
			if (m_PlayerRunner[0] != null && m_PlayerRunner[0].recorder.opponentPitcher == defenseTeam.pitcher.recorder)
			{
				count++;
			}
			if (m_PlayerRunner[1] != null && m_PlayerRunner[1].recorder.opponentPitcher == defenseTeam.pitcher.recorder)
			{
				count++;
			}
			if (m_PlayerRunner[2] != null && m_PlayerRunner[2].recorder.opponentPitcher == defenseTeam.pitcher.recorder)
			{
				count++;
			}

			return count;
        }
    }

    /// <summary>
    /// Sets up the slot arrays and the runner AI, and must run before the queued loaders because
    /// LoadJudge fills the umpire array made here. The defender array is replaced on each call,
    /// while the runner and umpire arrays are made only once, so their entries survive a repeated
    /// Initialize. With simulator true no assets are queued, so no character or umpire objects get
    /// built.
    /// </summary>
    public void Initialize(bool simulator)
    {
        m_PlayerDefender = new Player[7];
        runnerMgr = new AttackAIManager();
        runnerMgr.Initialize(simulator);
        if (m_PlayerRunner == null)
            m_PlayerRunner = new Player[3];
        if (m_PlayerJudge == null)
            m_PlayerJudge = new Judge[4];
        if(!simulator)
        {
            // Both loaders are queued under the Player resource type; RescLoader decides when they
            // run.
            RescLoader.ADD(RescType.Player, Load);
            RescLoader.ADD(RescType.Player, LoadJudge);
        }
    }

    /// <summary>
    /// Loads the body prefab and the controllers, pre-builds hidden objects for both rosters and
    /// hooks the Throw and Hit animation events. It returns true in every case, even when an asset
    /// comes back null.
    /// </summary>
    bool Load()
    {        
        m_LoadGameObject_Player = AssetLoader.LoadAsset<GameObject>(ResourcePathConfig.g_PlayerBaseModelPath);
        m_LoadAnimatorAttackerR = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlAttackerR);
        m_LoadAnimatorDefender = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlDefender);
        m_LoadAnimatorAttackerL = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlAttackerL);
        m_LoadAnimatorJudge = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlJudge);
        m_LoadAnimatorJudgeCH = AssetLoader.LoadAsset<Object>(ResourcePathConfig.g_AniCtrlJudgeCH);

        // Has to follow the prefab load above, since MakePlayerObjectHash instantiates
        // m_LoadGameObject_Player; the home roster is built before the away roster.
        MakePlayerObjectHash(Instance.gameMgr.homeTeam, true);
        MakePlayerObjectHash(Instance.gameMgr.awayTeam, false);

        // From here on each Throw animation event calls OnPitcherThrow and each Hit event calls
        // HitBall.
        gameMgr.SetOnAnimatorEventFunction(AnimatorEventType.Throw, new GameManager.AnimatorEventDelegate(OnPitcherThrow));
        gameMgr.SetOnAnimatorEventFunction(AnimatorEventType.Hit, new GameManager.AnimatorEventDelegate(HitBall));
        return true;
    }   
    
    /// <summary>
    /// Loads the two umpire models from a base path plus a suffix from the resource cache manager.
    /// It reports failure if either model is missing, and otherwise builds the umpires except in
    /// the two home-run modes.
    /// </summary>
    bool LoadJudge()
    {
        m_LoadGameObjectJudge_H = null;
        m_LoadGameObjectJudge = null;

        string strPath = string.Format("{0}{1}", ResourcePathConfig.g_JudgeAModelPath, gameMgr.resourceCacheMgr.GetOptionEndofWord());
        // If the joined path ends in '/', that one character is dropped before loading.
        if (strPath[strPath.Length - 1] == '/')
            strPath = strPath.Remove(strPath.Length - 1);
        m_LoadGameObjectJudge_H = AssetLoader.LoadAsset<GameObject>(strPath);

        strPath = string.Format("{0}{1}", ResourcePathConfig.g_JudgeBModelPath, gameMgr.resourceCacheMgr.GetOptionEndofWord());
        if (strPath[strPath.Length - 1] == '/')
            strPath = strPath.Remove(strPath.Length - 1);
        m_LoadGameObjectJudge = AssetLoader.LoadAsset<GameObject>(strPath);

        // Either model missing makes the loader report failure before any umpire is built.
        if (null == m_LoadGameObjectJudge_H) return false;
        if (null == m_LoadGameObjectJudge) return false;
        if (Instance.dataMgr.moduleType != PlayModuleType.HomerunDerby && Instance.dataMgr.moduleType != PlayModuleType.HomerunMode)
            CreateJudge();
        return true;
    }


    /// <summary>
    /// Only shuts down the runner AI manager; character objects and the cache lists stay as they
    /// are.
    /// </summary>
    public void Destoy()
    {
        runnerMgr.Destroy();
    }

    /// <summary>
    /// Builds one umpire per slot, with the slot index plus 14 giving its position; the home-plate
    /// slot gets its own model and the base slots share the other. A position outside the four
    /// umpire cases leaves the object null and the slot is skipped. Each umpire is parented under
    /// "[JUDGE]" when that object exists, gets its controller by position and is initialized as a
    /// Judge. Needs the umpire array from Initialize and the models from LoadJudge.
    /// </summary>
    public void CreateJudge()
    {
        for (int idx = 0; idx < m_PlayerJudge.Length; ++idx)
        {
            Judge judge = new Judge();
            GameObject idxGo = null;
            switch ((E_PLAYER_POSITION)(14 + idx))
            {
                case E_PLAYER_POSITION.ePP_JUDGE_H:
                    idxGo = GameObject.Instantiate(m_LoadGameObjectJudge_H);
                    break;
                case E_PLAYER_POSITION.ePP_JUDGE_1B:
                case E_PLAYER_POSITION.ePP_JUDGE_2B:
                case E_PLAYER_POSITION.ePP_JUDGE_3B:
                    idxGo = GameObject.Instantiate(m_LoadGameObjectJudge);
                    break;
            }

            if (null == idxGo) continue;

            if (null != idxGo)
            {
                Transform parents = GetPlayerParents((E_PLAYER_POSITION)(14 + idx));
                if (null != parents)
                    idxGo.transform.parent = parents;
            }

            // The left flag passed here has no effect, because SetAnimator picks umpire
            // controllers by position alone.
            SetAnimator(idxGo, (E_PLAYER_POSITION)(14 + idx), true);

            judge.Initialize((E_PLAYER_POSITION)(14 + idx),idxGo, false);

            m_PlayerJudge[idx] = judge;
        }
    }

    #region Create/Destroy/Regist
    /// <summary>
    ///  타자 생성
    /// </summary>
    public void CreateBatter()
    {
        // Any active scene object still named after the batter position is hidden first. That is
        // normally the previous batter, because _CreatePlayer renames reused objects to their
        // position. GameObject.Find sees only active objects, so an already hidden one is left
        // alone.
        GameObject battergo = null;
        battergo = GameObject.Find(E_PLAYER_POSITION.ePP_BATTER.ToString());
        if (battergo != null)
        {
            battergo.SetActive(false);
        }

        m_PlayerBatter = gameMgr.attackTeam.curBatter;
        if (Instance.gameMgr.defenseTeam.pitcher != null)
        {
            // For the two switch-hitting hand values the left flag is the opposite of the
            // pitcher's throwing hand: false against a left-thrower, true against a right-thrower.
            // Other batters, and every batter when there is no pitcher, follow their own hand
            // through Utility.IsLeftHand.
            if (m_PlayerBatter.playerBase.batterHand == PlayerHand.LTBH ||
                m_PlayerBatter.playerBase.batterHand == PlayerHand.RTBH)
            {
                _CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, !Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true), true);
            }
            else
            {
                _CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, Utility.IsLeftHand(false, m_PlayerBatter.playerBase.batterHand), true);
            }
        }
        else
        {
            _CreatePlayer(m_PlayerBatter, E_PLAYER_POSITION.ePP_BATTER, Utility.IsLeftHand(false, m_PlayerBatter.playerBase.batterHand), true);
        }

        if (m_PlayerBatter == null) return;

        // The batter uses the plain shadow rather than the projector one, unlike the pitcher. It
        // is then registered with runnerMgr as well, so GetPlayer can find it once it starts
        // running.
        m_PlayerBatter.parts.CheckSwitchParts();
        m_PlayerBatter.runState = E_RUN_STATE.OnBatterBox;
        m_PlayerBatter.playerShadowPJ.SetActive(false);
        m_PlayerBatter.playerShadow.SetActive(true);

        // 런너인 경우
        runnerMgr.SetRunnerPlayer(m_PlayerBatter);

        //심판도 변경
        Judge judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
        // The home-plate umpire's bLeft parameter gets 1 for a left-side batter and 0 otherwise,
        // so it mirrors the batter's side.
        if (judge != null)
            judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bLeft.ToString(), m_PlayerBatter.isLeftHand ? 1 : 0);
    }

    /// <summary>
    ///  주자 생성
    /// </summary>
    /// <param name="eRole">1루,2루,3루중 한개</param>
    /// <param name="nPlayerID">타순</param>
    public void CreateRunner(E_PLAYER_POSITION eRole, int nPlayerID)
    {
        // Maps the base role to a slot, then searches the attacking batters for the given player
        // id. The first match becomes that slot's runner and takes the role, its object, the
        // runner flag, role parts, shadow and the matching base run state. The loop stops after
        // the first match whose object exists; with no id match nothing changes.
        int idx = -1;
        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B: { idx = 0; } break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: { idx = 1; } break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: { idx = 2; } break;
        }

        for (int i = 0; i < attackTeam.batters.Length; ++i)
        {
            if (attackTeam.batters[i] != null && attackTeam.batters[i].playerBase.playerID == nPlayerID)
            {
                attackTeam.batters[i].playerRole = eRole;
                m_PlayerRunner[idx] = attackTeam.batters[i];
                bool hasPlayer = _CreatePlayer(m_PlayerRunner[idx], eRole, Utility.IsLeftHand(false, m_PlayerRunner[idx].playerBase.batterHand), true);
                if (hasPlayer)
                {
                    m_PlayerRunner[idx].parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
                    m_PlayerRunner[idx].parts.ActivePlayerRoleParts(true);
                    m_PlayerRunner[idx].playerShadowPJ.SetActive(false);
                    m_PlayerRunner[idx].playerShadow.SetActive(true);

                    switch (eRole)
                    {
                        case E_PLAYER_POSITION.ePP_RUNNER_1B: { m_PlayerRunner[idx].runState = E_RUN_STATE.OnBase1B; } break;
                        case E_PLAYER_POSITION.ePP_RUNNER_2B: { m_PlayerRunner[idx].runState = E_RUN_STATE.OnBase2B; } break;
                        case E_PLAYER_POSITION.ePP_RUNNER_3B: { m_PlayerRunner[idx].runState = E_RUN_STATE.OnBase3B; } break;
                    }

                    // 런너
                    runnerMgr.SetRunnerPlayer(m_PlayerRunner[idx]);
                    // The runner is put in the wait animation state and then reset.
                    m_PlayerRunner[idx].PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
                    m_PlayerRunner[idx].Reset();
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Tool variant of CreateRunner that takes a batting-order index instead of a player id and
    /// does nothing if the slot is already filled. Unlike CreateRunner it neither sets playerRole
    /// nor calls Reset. A non-runner type leaves idx at -1 and nothing happens; nOrder has to be a
    /// valid index into the attacking batters.
    /// </summary>
    public void CreateRunnerTool(E_PLAYER_POSITION eType, int nOrder)
    {
        if ((eType == E_PLAYER_POSITION.ePP_RUNNER_1B && m_PlayerRunner[0] != null) ||
            (eType == E_PLAYER_POSITION.ePP_RUNNER_2B && m_PlayerRunner[1] != null) ||
            (eType == E_PLAYER_POSITION.ePP_RUNNER_3B && m_PlayerRunner[2] != null))
            return;

        int idx = -1;
        switch (eType)
        {
            case E_PLAYER_POSITION.ePP_RUNNER_1B: { idx = 0; } break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: { idx = 1; } break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: { idx = 2; } break;
        }

        if (idx != -1)
        {
            m_PlayerRunner[idx] = gameMgr.attackTeam.batters[nOrder];
            bool hasPlayer = _CreatePlayer(m_PlayerRunner[idx], eType, Utility.IsLeftHand(false, m_PlayerRunner[idx].playerBase.batterHand), true);
            if (!hasPlayer) return;

            m_PlayerRunner[idx].parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bRunner.ToString(), 1);
            m_PlayerRunner[idx].parts.ActivePlayerRoleParts(true);
            m_PlayerRunner[idx].playerShadowPJ.SetActive(false);
            m_PlayerRunner[idx].playerShadow.SetActive(true);
            switch (eType)
            {
                case E_PLAYER_POSITION.ePP_RUNNER_1B: { m_PlayerRunner[idx].runState = E_RUN_STATE.OnBase1B; } break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B: { m_PlayerRunner[idx].runState = E_RUN_STATE.OnBase2B; } break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B: { m_PlayerRunner[idx].runState = E_RUN_STATE.OnBase3B; } break;
            }


            // 런너
            runnerMgr.SetRunnerPlayer(m_PlayerRunner[idx]);
            m_PlayerRunner[idx].PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
        }
    }

    /// <summary>
    ///  투수 생성
    /// </summary>
    public void CreatePitcher()
    {
        // Any previous pitcher is hidden before the slot is refilled from the defending team's P
        // entry. Handedness comes from the pitching hand, and unlike the batter and fielders the
        // pitcher keeps the projector shadow.
        if (m_PlayerPitcher != null)
        {
            m_PlayerPitcher.SetActive(false);
        }
        gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition.P, out m_PlayerPitcher);
        bool hasPlayer = _CreatePlayer(m_PlayerPitcher, E_PLAYER_POSITION.ePP_P, Utility.IsLeftPitch(m_PlayerPitcher.playerBase.pitcherHand), false);
        if (!hasPlayer) return;
        m_PlayerPitcher.playerShadowPJ.SetActive(true);
        m_PlayerPitcher.playerShadow.SetActive(false);
    }
    /// <summary>
    ///  수비수 생성
    /// </summary>
    public void CreateDefender()
    {
        // The catcher comes first from the C entry, with the left flag false. The seven fielders
        // follow: slot idx reads PlayerPosition idx + 3 and plays E_PLAYER_POSITION ePP_1B + idx,
        // so idx 0 pairs the two first-base values and idx 6 ends at ePP_RF. A catcher without an
        // object returns before any fielder is built, while a fielder without one is only skipped.
        // In home-run play the shadows are left as they were.
        gameMgr.defenseTeam.defender.TryGetValue(PlayerPosition.C, out m_PlayerCatcher);
        bool hasPlayer = _CreatePlayer(m_PlayerCatcher, E_PLAYER_POSITION.ePP_C, false, false);
        if (!hasPlayer) return;
        if (!gameMgr.isHomerun)
        {
            m_PlayerCatcher.playerShadowPJ.SetActive(false);
            m_PlayerCatcher.playerShadow.SetActive(true);
        }

        if (m_PlayerDefender == null) m_PlayerDefender = new Player[7];
        for (int idx = 0; idx < 7; ++idx)
        {
            gameMgr.defenseTeam.defender.TryGetValue((PlayerPosition)(idx + 3), out m_PlayerDefender[idx]);
            hasPlayer = _CreatePlayer(m_PlayerDefender[idx], (E_PLAYER_POSITION)idx + (int)E_PLAYER_POSITION.ePP_1B, Utility.IsLeftHand(true,m_PlayerDefender[idx].playerBase.batterHand), false);
            if (!hasPlayer) continue;
            if (!gameMgr.isHomerun)
            {
                m_PlayerDefender[idx].playerShadowPJ.SetActive(false);
                m_PlayerDefender[idx].playerShadow.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Pre-builds one hidden object per batter and pitcher on the team so _CreatePlayer can reuse
    /// it later. Switch hitters get two objects, left first and then right; other batters get one
    /// on the side Utility.IsLeftHand gives. Batters are stored before pitchers, so for an id on
    /// both lists the batter's object is the one kept.
    /// </summary>
    public void MakePlayerObjectHash(Team team, bool bHomeTeam)
    {
        for (int i = 0; i < team.batters.Length; i++)
        {
            if (team.batters[i] != null)
            {
                bool bLeft = Utility.IsLeftHand(false, team.batters[i].playerBase.batterHand);

                if (team.batters[i].playerBase.batterHand == PlayerHand.LTBH ||
                   team.batters[i].playerBase.batterHand == PlayerHand.RTBH)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        GameObject goHash = _CreateCharacter(E_PLAYER_POSITION.ePP_BATTER, j == 0 ? true : false, bHomeTeam);
                        AddPlayerHash(bHomeTeam, team.batters[i].playerID, j == 0 ? true : false, true, goHash);
                        if (null != goHash)
                        {
                            goHash.SetActive(false);
                        }
                    }
                }
                else
                {
                    GameObject goHash = _CreateCharacter(E_PLAYER_POSITION.ePP_BATTER, bLeft, bHomeTeam);
                    AddPlayerHash(bHomeTeam, team.batters[i].playerID, bLeft, true, goHash);
                    if (null != goHash)
                    {
                        goHash.SetActive(false);
                    }
                }
            }
        }

        for (int i = 0; i < team.pitchers.Length; i++)
        {
            if (team.pitchers[i] != null)
            {
                bool bLeft = Utility.IsLeftPitch(team.pitchers[i].playerBase.pitcherHand);

                GameObject goHash = _CreateCharacter(E_PLAYER_POSITION.ePP_P, bLeft, bHomeTeam);
                AddPlayerHash(bHomeTeam, team.pitchers[i].playerID, bLeft, false, goHash);
                if (null != goHash)
                {
                    goHash.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Appends an entry only when the team list has none for this id; otherwise the new object is
    /// not stored. The side and attack flags pass through to the lookup, which does not compare
    /// them. A null object is stored like any other, and later _CreatePlayer calls for that id then
    /// find it and return false instead of building a new one.
    /// </summary>
    public void AddPlayerHash(bool bHomeTeam, Int32 nPlayerID, bool bLeft, bool bAtk, GameObject go)
    {
        GameObject go_;
        int nIndex = GetPlayerObject(bHomeTeam, nPlayerID, bLeft, bAtk, out go_);
        if (nIndex == -1)
        {
            if (bHomeTeam)
                listHomePlayer.Add(new PlayerHash(nPlayerID, go));
            else
                listAwayPlayer.Add(new PlayerHash(nPlayerID, go));
        }
    }
    /// <summary>
    /// Returns the index and object of the first entry with this id in the chosen team list, or -1
    /// with go set to null. Only the id is compared.
    /// </summary>
    public int GetPlayerObject(bool bHomeTeam, Int32 nPlayerID, bool bLeft, bool bAtk, out GameObject go)
    {
        List<PlayerHash> listTempPlayer = bHomeTeam ? listHomePlayer : listAwayPlayer;

        go = null;
        if (listTempPlayer != null)
        {
            for (int i = 0; i < listTempPlayer.Count; ++i)
            {
                if (nPlayerID == listTempPlayer[i].nPlayerID)
                {
                    go = listTempPlayer[i].go;
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    ///   주자들 모두 삭제
    /// </summary>
    public void ClearRunner()
    {
        // Only occupied runner slots are affected; DestoyPlayer skips empty ones.
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
        DestoyPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
    }
    /// <summary>
    ///   선수 등록
    /// </summary>
    /// <param name="bReg"></param>
    /// <param name="eRole"></param>
    /// <param name="player"></param>
    public void RegistPlayer(bool bReg, E_PLAYER_POSITION eRole, Player player = null)
    {
        // With bReg false the slot is cleared whatever player is passed. Only the slot reference
        // changes: no object is built or hidden and runnerMgr is not told, so GetPlayer's answers
        // for runners do not change. Roles not listed are ignored.
        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_BATTER: m_PlayerBatter = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B: m_PlayerRunner[0] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B: m_PlayerRunner[1] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B: m_PlayerRunner[2] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_P: m_PlayerPitcher = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_C: m_PlayerCatcher = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_1B: m_PlayerDefender[0] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_2B: m_PlayerDefender[1] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_3B: m_PlayerDefender[2] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_SS: m_PlayerDefender[3] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_LF: m_PlayerDefender[4] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_CF: m_PlayerDefender[5] = bReg ? player : null; break;
            case E_PLAYER_POSITION.ePP_RF: m_PlayerDefender[6] = bReg ? player : null; break;
        }
    }
    /// <summary>
    ///   선수 제외
    /// </summary>
    /// <param name="ePosition"></param>
    public void DestoyPlayer(E_PLAYER_POSITION ePosition)
    {
        // The batter case drops the reference and tells runnerMgr even when the slot is already
        // empty, and leaves the batter's object alone. A runner's slot is its enum value minus
        // ePP_RUNNER_1B; an occupied slot is removed from runnerMgr, has its object cleared and is
        // emptied.
        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
                {
                    m_PlayerBatter = null;
                    runnerMgr.DestroyRunner(ePosition);
                    break;
                }
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                {
                    int idx = (int)ePosition - (int)E_PLAYER_POSITION.ePP_RUNNER_1B;
                    //  Runner
                    if (m_PlayerRunner[idx] != null)
                    {
                        runnerMgr.DestroyRunner(ePosition);
                        m_PlayerRunner[idx].ClearObject();
                        m_PlayerRunner[idx] = null;
                    }
                }
                break;
        }
    }
    #endregion

    #region Get
    /// <summary>
    /// In the BenchClearing_Test state every non-null batter and pitcher on both rosters is updated
    /// and the field slots are skipped. Otherwise fielders, pitcher, catcher and umpires are
    /// updated in that order. The batter and runners are driven by UpdateRunner, not here.
    /// </summary>
    public void Update()
    {
        if (gameMgr.GetGameState() == StateType.BenchClearing_Test)
        {
            for (int i = 0; i < gameMgr.attackTeam.batters.Length; ++i)
            {
                Player player = gameMgr.attackTeam.batters[i];
                if (player != null)
                {
                    player.Update();
                }
            }

            for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; ++i)
            {
                Player player = gameMgr.attackTeam.pitchers[i];
                if (player != null)
                {
                    player.Update();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.batters.Length; ++i)
            {
                Player player = gameMgr.defenseTeam.batters[i];
                if (player != null)
                {
                    player.Update();
                }
            }

            for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; ++i)
            {
                Player player = gameMgr.defenseTeam.pitchers[i];
                if (player != null)
                {
                    player.Update();
                }
            }

            return;
        }

        if (m_PlayerDefender != null)
        {
            for (int idx = 0; idx < m_PlayerDefender.Length; ++idx)
                if (m_PlayerDefender[idx] != null)
                    m_PlayerDefender[idx].Update();
        }

        if (m_PlayerPitcher != null)
            m_PlayerPitcher.Update();
        if (m_PlayerCatcher != null)
            m_PlayerCatcher.Update();
        if (m_PlayerJudge != null)
        {
            // The blank line does not split the loop: the if below is its body.
            for (int idx = 0; idx < m_PlayerJudge.Length; ++idx)

                if (m_PlayerJudge[idx] != null)
                    m_PlayerJudge[idx].Update();
        }
    }

    /// <summary>
    ///  Runner는 따로 처리
    /// </summary>
    public void UpdateRunner()
    {
        // Batter first, then runners from first base to third.
        if (m_PlayerBatter != null)
            m_PlayerBatter.Update();

        if (m_PlayerRunner != null)
        {
            for (int idx = 0; idx < m_PlayerRunner.Length; ++idx)
            {
                if (m_PlayerRunner[idx] != null)
                {
                    m_PlayerRunner[idx].Update();
                    
                }
            }
        }
     }
    /// <summary>
    /// Hands out the live array rather than a copy, so any writes by the caller change the slots
    /// here.
    /// </summary>
    public Player[] GetDefenderPlayerList()
    {
        return m_PlayerDefender;
    }

    /// <summary>
    ///  주자가 하나라도 있는지 체크
    /// </summary>
    /// <returns>주자가 비었다 =true / 있다=false</returns>
    public bool IsEmptyRunner()
    {
        // A missing array counts as empty.
        if (m_PlayerRunner == null) return true;

        for (int nIdx = 0; nIdx < m_PlayerRunner.Length; ++nIdx)
        {
            if (m_PlayerRunner[nIdx] != null) return false;
        }

        return true;
    }


    /// <summary>
    /// 주자수 얻기
    /// </summary>
    /// <returns></returns>
    public int GetRunnerCount()
    {
        // Counts filled slots, including runners already out or scored, which GetAliveRunnerCount
        // leaves out. Needs the array from Initialize.
        int ret = 0;
        for (int nIdx = 0; nIdx < m_PlayerRunner.Length; ++nIdx)
        {
            if (m_PlayerRunner[nIdx] != null) ret++;
        }

        return ret;
    }

    /// <summary>
    /// 살아있는 주자수
    /// </summary>
    /// <returns></returns>
    public int GetAliveRunnerCount()
    {
        // Example: runners on first and second where the one from second has scored give 1.
        int count = 0;

        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null)
            {
                if (m_PlayerRunner[i].aiAttack.isOut == false && m_PlayerRunner[i].aiAttack.isScore == false)
                    count++;
            }
        }

        return count;
    }

    /// <summary>
    /// 아웃된 주자수
    /// </summary>
    /// <returns></returns>
    public int GetOutRunnerCount()
    {
        // Checks the four enum values starting at ePP_BATTER through GetPlayer, which returns null
        // for any value it does not map. Players without an attack AI are skipped. The batter
        // comes from its slot and runners come from runnerMgr.
        int count = 0;

        Player player = null;
        for (int i=0; i<4; ++i)
        {
            player = GetPlayer((E_PLAYER_POSITION)(E_PLAYER_POSITION.ePP_BATTER + i));
            if (player != null && player.aiAttack != null)
            {
                if (player.aiAttack.isOut == true) count++;
            }            
        }

        return count;
    }

    /// <summary>
    /// Fielders are found by offset from ePP_1B and read as null while the array is missing.
    /// Runners come from runnerMgr, not from the runner slots, so only runners registered there are
    /// returned. Umpires and any other position give null.
    /// </summary>
    public Player GetPlayer(E_PLAYER_POSITION ePosition)
    {
        switch (ePosition)
        {
            case E_PLAYER_POSITION.ePP_P: return m_PlayerPitcher;
            case E_PLAYER_POSITION.ePP_C: return m_PlayerCatcher;
            case E_PLAYER_POSITION.ePP_BATTER: return m_PlayerBatter;
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                return m_PlayerDefender == null ? null : m_PlayerDefender[(int)ePosition - (int)E_PLAYER_POSITION.ePP_1B];
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                {
                    var runner = runnerMgr.GetRunner(ePosition);
                    if (runner == null)
                        return null;
                    return runner.m_Player;
                }
        }
        return null;
    }

    /// <summary>
    /// Returns the first runner, checked from first base to third, whose next base equals nextBase,
    /// and only then the batter. Example: a runner on first and the batter both heading to base 2
    /// returns the runner.
    /// </summary>
    public Player GetNextBasePlayer(int nextBase)
    {
        for (int i = 0; i < m_PlayerRunner.Length; i++)
        {
            if (m_PlayerRunner[i] != null)
            {
                if (nextBase == m_PlayerRunner[i].aiAttack.nextBase)
                    return m_PlayerRunner[i];
            }
        }

        if (m_PlayerBatter != null && m_PlayerBatter.aiAttack.nextBase == nextBase)
            return m_PlayerBatter;

        return null;
    }

    /// <summary>
    /// The umpire slot is the enum value minus 14; non-umpire positions give null. Needs the array
    /// from Initialize.
    /// </summary>
    public Judge GetJudge(E_PLAYER_POSITION ePosition)
    {
        switch (ePosition)
        {
            case  E_PLAYER_POSITION.ePP_JUDGE_H:
            case  E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case  E_PLAYER_POSITION.ePP_JUDGE_3B:
                return m_PlayerJudge[(int)ePosition - 14];
        }
        return null;
    }



    #endregion

    #region Animator
    /// <summary>
    /// 플레이어 생성
    /// </summary>
    /// <param name="ePosition"></param>
    /// <param name="bLeftThrow"></param>
    /// <returns></returns>
    public GameObject _CreateCharacter(E_PLAYER_POSITION ePosition, bool bLeftThrow, bool bHomeTeam)
    {
        // Instantiates the body prefab and parents it under "[_HOME]" or "[_AWAY]" by team; if
        // that root is not found the object stays at scene root. Returns null until Load has run.
        if (null == m_LoadGameObject_Player) return null;

        GameObject goPlayer = GameObject.Instantiate(m_LoadGameObject_Player);
        if (null != goPlayer)
        {
            Transform parents = GetPlayerParents(ePosition,bHomeTeam);
            if (null != parents)
            {
                goPlayer.transform.parent = parents;
            }
        }

        return goPlayer;
    }

    /// <summary>
    ///  플레이어 생성
    /// </summary>
    /// <param name="player"></param>
    /// <param name="ePosition"></param>
    /// <param name="bLeftThrow"></param>
    /// <returns></returns>
    private bool _CreatePlayer(Player player, E_PLAYER_POSITION ePosition, bool bLeftThrow, bool bAtk)
    {
        // Reuses the team's cached object for this player id, or builds and caches a new one when
        // there is none. A null object, including one cached as null, makes it return false.
        // Otherwise the object gets its role controller, is renamed to the position name that
        // CreateBatter's Find looks for, is activated and is passed to Player.Initialize. The
        // player must be non-null.
        GameObject goPlayer = null;

        int nIndex = GetPlayerObject(player.isHomeTeam, player.playerID, bLeftThrow, bAtk, out goPlayer);
        if (nIndex == -1)
        {
            goPlayer = _CreateCharacter(ePosition, bLeftThrow, player.isHomeTeam);
            AddPlayerHash(player.isHomeTeam, player.playerID, bLeftThrow, false, goPlayer);
            if (null != goPlayer)
            {
                goPlayer.SetActive(false);
            }
        }


        if (null == goPlayer) return false;

        SetAnimator(goPlayer, ePosition, bLeftThrow);
        goPlayer.name = ePosition.ToString();
        goPlayer.SetActive(true);
        player.Initialize(goPlayer, ePosition, bLeftThrow);

        return true;
    }

    /// <summary>
    /// Picks a controller by role: the defender one for pitcher, catcher and fielders, left or
    /// right attacker by bLeft for batter and runners, and the two umpire ones. Returns false and
    /// leaves any existing controller when the role has none or the asset is not a
    /// RuntimeAnimatorController. Otherwise it adds an Animator if the object lacks one and assigns
    /// the controller.
    /// </summary>
    public bool SetAnimator(GameObject goPlayer, E_PLAYER_POSITION eRole, bool bLeft)
    {
        Object controller = null;

        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_C:
                controller = m_LoadAnimatorDefender;
                break;
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                controller = m_LoadAnimatorDefender;
                break;
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                controller = bLeft ? m_LoadAnimatorAttackerL : m_LoadAnimatorAttackerR;
                break;
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                controller = m_LoadAnimatorJudge;
                break;
            case E_PLAYER_POSITION.ePP_JUDGE_H:
                controller = m_LoadAnimatorJudgeCH;
                break;

            default:
                break;

        }


        if (null == controller) 
			return false;

        RuntimeAnimatorController loadController = controller as RuntimeAnimatorController; 
        if (null == loadController) 
			return false;

        Animator animator = goPlayer.GetComponent<Animator>();
        if (null == animator)
        {
            animator = goPlayer.AddComponent<Animator>();
        }
        animator.runtimeAnimatorController = loadController;
        return true;
    }
    #endregion


    /// <summary>
    /// 포지션에 위치시키기
    /// </summary>
    /// <param name="player"></param>
    public void ResetPosition(Player player)
    {
        // Fielders, pitcher and catcher are only turned toward the origin, not moved. The batter
        // is placed at the default spot for its side and faces (0, 0, 100). Each runner is placed
        // and faces the base behind it: the first-base runner faces home, second faces first and
        // third faces second. Other roles are untouched.
        switch (player.playerRole)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                player.LookAt(Vector3.zero);
                break;
            case E_PLAYER_POSITION.ePP_BATTER:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand),false,false);
                player.LookAt(new Vector3(0.0f, 0.0f, 100.0f));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                player.LookAt(Utility.GetBasePos(BaseType.Base_H));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                player.LookAt(Utility.GetBasePos(BaseType.Base_1));
                break;
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                player.SetPosition(Utility.GetDefaultPosition(player.playerRole, player.isLeftHand), false, false);
                player.LookAt(Utility.GetBasePos(BaseType.Base_2));
                break;
        }
    }

    /// <summary>
    /// 플레이어 포지션에 맞는 부모
    /// </summary>
    /// <param name="eRole"></param>
    /// <returns></returns>
    private Transform GetPlayerParents(E_PLAYER_POSITION eRole, bool bHome = false)
    {
        // Field players go under "[_HOME]" or "[_AWAY]", umpires under "[JUDGE]" and coaches under
        // "[COACH]". bHome defaults to the away root and only matters for field players. Returns
        // null when the role is unmapped or the root is not found.
        GameObject parent = null;
        switch (eRole)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                parent = bHome ? GameObject.Find("[_HOME]") : GameObject.Find("[_AWAY]");
                break;
            case E_PLAYER_POSITION.ePP_JUDGE_H:
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                parent = GameObject.Find("[JUDGE]");
                break;
            case E_PLAYER_POSITION.ePP_COACH_1B:
            case E_PLAYER_POSITION.ePP_COACH_3B:
                parent = GameObject.Find("[COACH]");
                break;

        }
        if (null != parent)
        {
            return parent.transform;
        }
        return null;
    }

    /// <summary>
    /// A Throw animation event only moves ThrowStart on to Throw; in any other state it is ignored.
    /// </summary>
    public void OnPitcherThrow(Player pitcher)
    {
        if (gameMgr.GetGameState() == StateType.ThrowStart)
        {
            gameMgr.SetGameState(StateType.Throw, true);
        }
    }

    /// <summary>
    /// Runs on the Hit animation event. It does nothing unless the swing made contact and was not a
    /// hit by pitch, and then it launches the ball from the values OnSwing or OnBunt stored.
    /// </summary>
    public void HitBall(Player batter)
    {
        if (!gameInfo.isHit || gameInfo.isHitByPitch)
            return;

        ballMgr.OnHit(gameInfo.hitPos);
        ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

        if (ballMgr.ballPhysics != null)
        {
            // For a home run the distance is the horizontal length of the GetYPos point with y set
            // to 0; for example (30, 5, 40) becomes (30, 0, 40), with length 50. Other hits use
            // the length of the first impact position.
            if (gameInfo.hitResult == HitResult.Homerun)
            {
                float time;
                Vector3 landingPos = ballMgr.ballPhysics.GetYPos(0, 0.0f, out time);
                landingPos.y = 0.0f;
                gameInfo.impactDistance = landingPos.magnitude;
            }
            else
            {
                gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
            }
        }

        // In home-run play these animation and AI steps are skipped, but the game state still
        // moves to Hit below.
        if (!gameMgr.isHomerun)
        {
            Player defender = GetPlayer(E_PLAYER_POSITION.ePP_P);
            if (defender != null)
                defender.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), gameInfo.isHit ? 1 : 0);

            defender = GetPlayer(E_PLAYER_POSITION.ePP_C);
            if (defender != null)
                defender.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), gameInfo.isHit ? 1 : 0);

            if (!gameInfo.isHit)
                runnerMgr.SetRunnerActionState(E_PLAYER_POSITION.TOTAL, AttackStatus.returnbase, false, false);

            catchPlayer = E_PLAYER_POSITION.ePP_NONE;
            // Runner reactions are set from the defense AI's judgment of the ball at the moment of
            // contact.
            runnerMgr.OnHitRunnerState(gameInfo.isHit, gameInfo.isFoul, defenseAIMgr.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnHit, HITBALL_CATCH_TYPE.None));

            // Slot 0 holds the home-plate umpire, which gets the hit trigger.
            if (m_PlayerJudge[0] != null)
                m_PlayerJudge[0].parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tHit.ToString(), false, 0);
        }

        // After the state change the defense AI starts playing and sets up its error ball.
        gameMgr.SetGameState(StateType.Hit, true);
        gameMgr.defenseAIMgr.SetPlay(true);
        gameMgr.defenseAIMgr.CreateErrorBall();
    }

    /// <summary>
    /// Bunt counterpart of OnSwing. Only Common balls are handled, and isHit stays false on every
    /// early return.
    /// </summary>
    public void OnBunt()
    {
        if (ballMgr.ballType != BallType.Common)
        {
            return;
        }
        gameInfo.isHit = false;
        gameInfo.isSwing = true;
        // A hit by pitch is reported at once and the bunt is not computed.
        gameInfo.isHitByPitch = CheckHitByPitch();
        if (gameInfo.isHitByPitch)
        {
            SetHitReport();
            return;
        }

        // The contact point is the pitch spline sampled buntTiming / ballSpeed past hitRatio.
        // Example: buntTiming 0.1 and ballSpeed 2 move the sample 0.05 beyond hitRatio.
        float ballTime = Singleton<GameGlobal>.Inst.buntTiming / gameInfo.ballSpeed;
        Vector3 buntPos = ballMgr.splineBall.FindPosition((float)gameInfo.hitRatio + ballTime);
        // The contact depth is measured along z from ThrowDistance - 1 and turned into ratioZ
        // between the strike-zone begin and end depths; a ratioZ outside 0..1 counts as a missed
        // bunt below.
        float curDistance_M = Mathf.Abs(buntPos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1.0f));
        float strikeZoneBegin = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
        float strikeZoneEnd = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
        float ratioZ = Utility.Ratio(strikeZoneBegin, strikeZoneEnd, curDistance_M);

        float pitcherTracking;
        float catcherTracking;
        float fEndHeight;
        float fBeginHeight;
        // pitcherTracking is the batter's tracking status against the pitcher's throwing side, and
        // it drives the foul and line odds further down.
        pitcherTracking = m_PlayerBatter.playerStatus.GetStatus(m_PlayerPitcher.isLeftHand ? PlayerStatusType.B_TrackingNG : PlayerStatusType.B_TrackingOK);
        fEndHeight = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_Height);
        fBeginHeight = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_PosY);
        catcherTracking = GameConfigTBL.GetData(GameConfigType.CatcherMotionZone_Width);
        // The bunt box is centred on x = 0 and CatcherMotionZone_Width wide, and runs from PosY
        // upward by Height; a width of 1.0 spans x from -0.5 to 0.5. Rect.Contains uses only the x
        // and y of the point.
        Rect buntRect = new Rect(-catcherTracking * 0.5f, fBeginHeight, catcherTracking * 1.0f, fEndHeight);

        // 존 체크
        bool bMiss = false;
        // 프레임 체크 
        if (ratioZ < 0.0f || ratioZ > 1.0f)
        {
            bMiss = true;
        }

        // 존 체크
        if (!buntRect.Contains(buntPos))
        {
            bMiss = true;
        }

        //  루틴상 여기 도착하면 배트의 접점이 스트라이크 존을 벗어난 경우
        if (bMiss)
        {
            // A miss returns here with isHit still false.
            Debug.Log("번트 헛스윙 : " + ratioZ);
            return;
        }

        float LH_Min = 0.0f, RH_Min = 0.0f;
        // One roll from 0 to 100 picks the angle band: below the foul limit a foul range, below
        // foul plus line a line range, else the infield range. Example: limits 20 and 30 give foul
        // for 15, line for 35 and infield for 60. Both limits move between their Min and Max
        // config values with the batter's tracking.
        float random = UnityEngine.Random.Range(0.0f, 100.0f);
        float per = Utility.Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, pitcherTracking);
        float buntFoulLimit = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntFoulDegreeRatioMin), GameConfigTBL.GetData(GameConfigType.BuntFoulDegreeRatioMax), per);
        float buntLinetLimit = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntLineDegreeRatioMin), GameConfigTBL.GetData(GameConfigType.BuntLineDegreeRatioMax), per);
        // Left bunts read one set of angle tables and every other bunt type reads the right-side
        // set.
        if (gameInfo.buntType == BuntType.Left)
        {
            if (random < buntFoulLimit)
            {
                LH_Min = GameConfigTBL.GetData(GameConfigType.LeftBuntLFoulDegree);
                RH_Min = GameConfigTBL.GetData(GameConfigType.LeftBuntRFoulDegree);
            }
            else if (random < buntFoulLimit + buntLinetLimit)
            {
                LH_Min = GameConfigTBL.GetData(GameConfigType.LeftBuntLLineDegree);
                RH_Min = GameConfigTBL.GetData(GameConfigType.LeftBuntRLineDegree);
            }
            else
            {
                LH_Min = GameConfigTBL.GetData(GameConfigType.LeftBuntLInfieldDegree);
                RH_Min = GameConfigTBL.GetData(GameConfigType.LeftBuntRInfieldDegree);
            }
        }
        else
        {
            if (random < buntFoulLimit)
            {
                LH_Min = GameConfigTBL.GetData(GameConfigType.RightBuntLFoulDegree);
                RH_Min = GameConfigTBL.GetData(GameConfigType.RightBuntRFoulDegree);
            }
            else if (random < buntFoulLimit + buntLinetLimit)
            {
                LH_Min = GameConfigTBL.GetData(GameConfigType.RightBuntLLineDegree);
                RH_Min = GameConfigTBL.GetData(GameConfigType.RightBuntRLineDegree);
            }
            else
            {
                LH_Min = GameConfigTBL.GetData(GameConfigType.RightBuntLInfieldDegree);
                RH_Min = GameConfigTBL.GetData(GameConfigType.RightBuntRInfieldDegree);
            }
        }
        // ptX places the contact x across the full plus-or-minus CatcherMotionZone_Width span. It
        // sets the vertical angle between the LO and HI config values, with Mathf.Lerp clamping to
        // the ends, and a random offset up to the OFFSET value is added. The horizontal angle is a
        // uniform pick between the chosen band's two bounds.
        float ptX = Utility.Ratio(-catcherTracking, catcherTracking, buntPos.x);
        float angleLR = UnityEngine.Random.Range(LH_Min, RH_Min);
        float angleLH = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_LO), GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_HI), ptX);
        angleLH += UnityEngine.Random.Range(0.0f, GameConfigTBL.GetData(GameConfigType.BuntZone_Height_Degree_OFFSET));
        
        // 접점만 계산
        float force = UnityEngine.Random.Range(GameConfigTBL.GetData(GameConfigType.Bunt_Power_Min), GameConfigTBL.GetData(GameConfigType.Bunt_Power_Max));
        
        // 플레이모듈의 강제타격 속성이 있을 경우 타격값을 강제로 셋팅
        if ( gameMgr.gameForce.isActive == true )
        {
            // A play module that forces results can make the bunt miss here with isHit still
            // false, or it can replace the position, both angles and the force.
            if ( gameMgr.gameForce.hitForce.isHitMiss == true )
            {
                return;
            }
            if ( gameMgr.gameForce.hitForce.isForceHit == true )
            {
                buntPos = gameMgr.gameForce.hitForce.hitPosition;
                angleLH = gameMgr.gameForce.hitForce.LHValue;
                angleLR = gameMgr.gameForce.hitForce.LRValue;
                force = gameMgr.gameForce.hitForce.hitForce;
            }
        }


        // Bunts are stored without slice.
        gameInfo.hitPos = buntPos;
        gameInfo.LHValue = angleLH;
        gameInfo.LRValue = angleLR;
        gameInfo.hitForce = force;
        gameInfo.isHit = true;
        gameInfo.isAttackThrowEnd = true;
        gameInfo.hitSlice = false;
        gameInfo.sliceAngle = 0.0f;
        gameInfo.slicePoint = 0.0f;

        // Test launch, so the impact distance and the foul check read this bunt. SetHitReport
        // needs the physics, so it runs before ResetPhysics clears them.
        ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, false, 0.0f, 0.0f);

        if (ballMgr.ballPhysics != null)
        {
            gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
        }

        gameInfo.isFoul = CheckFoulBall(0);

        SetHitReport();
        ballMgr.ResetPhysics();
    }

    /// <summary>
    /// Turns a swing at the indicator position into a contact point, a vertical angle (LHValue), a
    /// horizontal angle (LRValue) and a force, or returns with isHit false on a miss. Only Common
    /// balls are handled. The steps are a hit-by-pitch check, timing and contact checks, values
    /// from beginner-care tables or from the status-driven calculation, an optional forced-module
    /// override, and a test launch that sets distance, foul flag and hit result.
    /// </summary>
    public void OnSwing(Vector2 indicatorPos)
    {
        if (ballMgr.ballType != BallType.Common)
        {
            return ;
        }

        gameInfo.isHit = false;
        gameInfo.isSwing = true;
        gameInfo.isHitByPitch = CheckHitByPitch();
        if (gameMgr.gameForce.isActive == true)
        {
            // An active forced module sets the hit-by-pitch flag in place of the spline check.
            gameInfo.isHitByPitch = gameMgr.gameForce.pitchForce.isHitByPitch;
        }
        if (gameInfo.isHitByPitch)
        {
            SetHitReport();
            return ;
        }

        // Same sampling as in OnBunt, using hitMotionTime instead of buntTiming.
        float ballTime = Singleton<GameGlobal>.Inst.hitMotionTime / gameInfo.ballSpeed;
        Vector3 hitPos = ballMgr.splineBall.FindPosition((float)gameInfo.hitRatio + ballTime);
        float curDistance_M = Mathf.Abs(hitPos.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1.0f));
        float strikeZoneBegin = GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone);
        float strikeZoneEnd = GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone);
        float ratioZ = Utility.Ratio(strikeZoneBegin, strikeZoneEnd, curDistance_M);
        float pitcherTracking = m_PlayerBatter.playerStatus.GetStatus(m_PlayerPitcher.isLeftHand ? PlayerStatusType.B_TrackingNG : PlayerStatusType.B_TrackingOK);
        float batterEye = m_PlayerBatter.playerStatus.GetStatus(PlayerStatusType.B_BattingEye);
        float power = m_PlayerBatter.playerStatus.GetStatus(PlayerStatusType.B_Power);

        gameInfo.swingTiming = GameUtil.ConvertTiming(ratioZ);

        // With auto tracking or an AI batter, contact is tested at the maximum status around the
        // strike-zone centre, and that centre also replaces the indicator in the location maths
        // below; hitIndicatorPos takes the pitch position. A manual batter is tested with its own
        // tracking around the indicator it aimed.
        if (gameMgr.isAutoTracking || attackTeam.isAI)
        {
            gameInfo.isContactMiss = !aiPlayerFunc.CheckContactBoxExtInside(Singleton<GameGlobal>.Inst.maxStatusLimit, hitPos, Utility.strikeZoneCenter);
            gameInfo.hitIndicatorPos = gameInfo.pitchPos;
            indicatorPos = Utility.strikeZoneCenter;
        }
        else
            gameInfo.isContactMiss = !aiPlayerFunc.CheckContactBoxExtInside(pitcherTracking, hitPos, indicatorPos);

        // The miss checks are skipped only when a forced module is active and the batter is AI.
        // Otherwise bad timing, a contact miss or the AI's random miss end the swing with isHit
        // false.
        if (!gameMgr.gameForce.isActive || !attackTeam.isAI)
        {
            // 시점징계 체크
            if (ratioZ < 0.0f || ratioZ > 1.0f)
            {
                // 타이밍에 헛 스윙 (지금 밖에 없음)
                return ;
            }

            // 접점 경로가 스트라이크존 밖이거나 타자 타입에 따른 스트라이크 존 밖이라면
            if (gameInfo.isContactMiss)
            {
                return ;
            }

            if (attackTeam.isAI && aiPlayerFunc.CalcAIContactMiss(pitcher))
            {
                return ;
            }
        }

        bool isForceHit = false;
        float angle_scr = 0.0f;
        float angle_slr = 0.0f;
        float hitForce = 0.0f;
        float awayScore = 0.0f;
        // Beginner care applies only while playCount is from 1 to BeginnerCareGameNumber.
        int beginnerCareGameNumber = GameCommonTBL.GetData(GameCommonData.BeginnerCareGameNumber);
        if (gameMgr.playCount > 0 && gameMgr.playCount <= beginnerCareGameNumber)
        {
            if (attackTeam.isMyTeam)
            {
                // awayScore holds the user's team's lead, and forced hits are rolled only when it
                // is 0 or less. Example: the user's team away with 2 runs against 3 at home gives
                // -1, so the roll happens.
                awayScore = ((gameMgr.awayTeam.isMyTeam == true) ? (gameInfo.awayScore - gameInfo.homeScore) : (gameInfo.homeScore - gameInfo.awayScore));
                if (awayScore <= 0)
                {
                    int hitForceGameNumber1st = GameCommonTBL.GetData(GameCommonData.ForcedHitGameNumber1st);
                    int hitForceGameNumber2nd = GameCommonTBL.GetData(GameCommonData.ForcedHitGameNumberEnd);
                    // The chance moves from the 1st value toward the End value as playCount /
                    // BeginnerCareGameNumber grows. Example: values 50 and 10 with 5 care games at
                    // playCount 2 give t = 0.4 and a 34 percent chance.
                    float boostPer = Mathf.Lerp((float)hitForceGameNumber1st, (float)hitForceGameNumber2nd, (float)gameMgr.playCount / (float)beginnerCareGameNumber);
                    if (Utility.CheckRandomPer100(boostPer) == true)
                    {
                        BeginnerCareData beginnerCareData = BeginnerCareTBL.GetRandomData(ForcedType.Hit);

                        // A successful roll takes angles and force from a random table row and
                        // skips the calculated path below.
                        angle_scr = beginnerCareData.degreeY;
                        angle_slr = beginnerCareData.degreeX;
                        hitForce = beginnerCareData.hitForce;
                        isForceHit = true;
                    }
                }
            }
            else
            {
                // When the opponent bats, a forced-out roll is made the same way, whatever the
                // score.
                int hitForceGameNumber1st = GameCommonTBL.GetData(GameCommonData.ForcedOutGameNumber1st);
                int hitForceGameNumber2nd = GameCommonTBL.GetData(GameCommonData.ForcedOutGameNumberEnd);
                float boostPer = Mathf.Lerp((float)hitForceGameNumber1st, (float)hitForceGameNumber2nd, (float)gameMgr.playCount / (float)beginnerCareGameNumber);
                if (Utility.CheckRandomPer100(boostPer) == true)
                {
                    BeginnerCareData beginnerCareData = BeginnerCareTBL.GetRandomData(ForcedType.Out);

                    angle_scr = beginnerCareData.degreeY;
                    angle_slr = beginnerCareData.degreeX;
                    hitForce = beginnerCareData.hitForce;
                    isForceHit = true;
                }
            }
        }

        if (isForceHit == false)
        {
            float calc_strikeZoneBegin = 0.0f;
            float calc_strikeZoneEnd = 0.0f;

            float power_left = 0.0f;
            float power_right = 0.0f;

            // The location scale is the strike zone scaled by BattingZone_Size in auto mode. In
            // manual mode it is the tracking-sized contact box, with one value shared by both
            // axes.
            if (gameMgr.isAutoTracking || attackTeam.isAI)
            {
                calc_strikeZoneBegin = Utility.strikeZoneSize.width * GlobalConstTBL.GetValue(GlobalConstType.BattingZone_Size);
                calc_strikeZoneEnd = Utility.strikeZoneSize.height * GlobalConstTBL.GetValue(GlobalConstType.BattingZone_Size);
            }
            else
            {
                calc_strikeZoneBegin = calc_strikeZoneEnd = Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax), GameConfigTBL.GetData(GameConfigType.ContactBoxExtMin), pitcherTracking);
            }

            // timingError_H maps ratioZ 0..1 to -1..1, so 0.75 gives 0.5. The two location values
            // are the contact offset from the indicator as a fraction of half the scale: an x
            // offset of 0.1 with a scale of 0.4 gives 0.5.
            float timingError_H = ratioZ * 2.0f - 1.0f;
            float location_LR = (hitPos.x - indicatorPos.x) / calc_strikeZoneBegin * 2.0f;
            float location_LH = (hitPos.y - indicatorPos.y) / calc_strikeZoneEnd * 2.0f;


            if (gameMgr.isAutoTracking || attackTeam.isAI)
            {
                float ballTracking = Utility.CalcStatus(GlobalConstTBL.GetValue(GlobalConstType.ContactBallTrackingMax), GlobalConstTBL.GetValue(GlobalConstType.ContactBallTrackingMin), batterEye);
                // Auto mode pulls the vertical location toward 0.5 by a share set by batting eye.
                // Example: 1.5 with a share of 0.4 becomes 1.5 - 1.0 * 0.4 = 1.1.
                location_LH -= (location_LH - 0.5f) * ballTracking;
            }

            // The horizontal angle draws on timing, tracking, horizontal location and batter side;
            // the vertical angle draws on batting eye, tracking and vertical location.
            angle_slr = aiPlayerFunc.CalcContactZoneOutLRHitAngle(0, hitPos, timingError_H, pitcherTracking, location_LR, m_PlayerBatter.isLeftHand);
            angle_scr = aiPlayerFunc.CalcContactZoneOutLHHitAngle(0, hitPos, batterEye, pitcherTracking, location_LH);

            // When the vertical angle's magnitude passes the backnet angle, a contact-based chance
            // adds a random extra angle between the Plus_Angle Min and Max values.
            if (Mathf.Abs(angle_scr) > GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Default_Angle))
            {
                float percentage = Utility.CalcStatus(GameConfigType.Hit_Foul_Backnet_Protage_Contact_Max, GameConfigType.Hit_Foul_Backnet_Protage_Contact_Min, pitcherTracking);
                if (Utility.CheckRandomPer100(percentage))
                {
                    float addingAngle_min = GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Plus_Angle_Min);
                    float addingAngle_max = GameConfigTBL.GetData(GameConfigType.Hit_Foul_Backnet_Plus_Angle_Max);
                    angle_scr += UnityEngine.Random.Range(addingAngle_min, addingAngle_max);
                }
            }

            // Builds a power range around the base value: the lower end falls with a contact term
            // and the upper end rises with a power term, using zone or manual config. Manual
            // swings also scale both ends by a factor between centre and outskirt taken from the
            // mean of the two location magnitudes; 0.4 and 0.6 give 0.5, halfway between.
            power_left = GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Base);
            power_right = GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Base);

            if (gameMgr.isAutoTracking || attackTeam.isAI)
            {
                power_left -= Utility.CalcStatus(0.0f, GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Variable), pitcherTracking);
                power_right += Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Zone_Power_Variable), 0.0f, power);
            }
            else
            {
                power_left -= Utility.CalcStatus(0.0f, GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Variable), pitcherTracking);
                power_right += Utility.CalcStatus(GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_Variable), 0.0f, power);

                float distance = (Mathf.Abs(location_LR) + Mathf.Abs(location_LH)) * 0.5f;
                distance = Mathf.Lerp(GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Center), GameConfigTBL.GetData(GameConfigType.Hit_Batter_Power_Outskirt), distance);
                power_left *= distance;
                power_right *= distance;
            }

            // power_left now holds the rolled power, a uniform pick within the range.
            power_left = UnityEngine.Random.Range(power_left, power_right);

            float HitRight_Min = 0.0f;
            float HitRight_Max = 0.0f;
            float hitPowerPer = 0.0f;


            // hitPowerPer is a percentage change used when the vertical angle lies strictly inside
            // a minus band or, failing that, a plus band, with separate auto and manual tables.
            // Inside a band the angle's position picks a value between that band's Modify Min and
            // Max, scaled by a power or contact rate. Outside both bands it stays 0.
            if (gameMgr.isAutoTracking || attackTeam.isAI)
            {
                HitRight_Min = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Degree_Min);
                HitRight_Max = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Degree_Max);
                if (HitRight_Min < angle_scr && angle_scr < HitRight_Max)
                {
                    float ratio = Utility.Ratio(HitRight_Min, HitRight_Max, angle_scr);
                    HitRight_Min = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Modify_Min);
                    HitRight_Max = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Minus_Power_LH_Modify_Max);
                    hitPowerPer = Mathf.Lerp(HitRight_Min, HitRight_Max, ratio);
                    float rate = Utility.CalcStatus(GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Max, GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Min, power);
                    hitPowerPer *= rate;
                }
                else
                {
                    HitRight_Min = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Degree_Min);
                    HitRight_Max = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Degree_Max);
                    if (HitRight_Min < angle_scr && angle_scr < HitRight_Max)
                    {
                        float ratio = Utility.Ratio(HitRight_Min, HitRight_Max, angle_scr);
                        HitRight_Min = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Modify_Min);
                        HitRight_Max = GameConfigTBL.GetData(GameConfigType.Hit_Zone_Plus_Power_LH_Modify_Max);
                        hitPowerPer = Mathf.Lerp(HitRight_Min, HitRight_Max, ratio);
                        float rate = Utility.CalcStatus(GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Max, GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Min, pitcherTracking);
                        hitPowerPer *= rate;
                    }
                }
            }
            else
            {
                HitRight_Min = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Degree_Min);
                HitRight_Max = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Degree_Max);
                if (HitRight_Min < angle_scr && angle_scr < HitRight_Max)
                {
                    float ratio = Utility.Ratio(HitRight_Min, HitRight_Max, angle_scr);
                    HitRight_Min = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Modify_Min);
                    HitRight_Max = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Power_LH_Modify_Max);
                    hitPowerPer = Mathf.Lerp(HitRight_Min, HitRight_Max, ratio);
                    float rate = Utility.CalcStatus(GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Max, GameConfigType.Hit_Zone_Minus_Power_LH_Per_Power_Min, power);
                    hitPowerPer *= rate;
                }
                else
                {
                    HitRight_Min = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Degree_Min);
                    HitRight_Max = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Degree_Max);
                    if (HitRight_Min < angle_scr && angle_scr < HitRight_Max)
                    {
                        float ratio = Utility.Ratio(HitRight_Min, HitRight_Max, angle_scr);
                        HitRight_Min = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Modify_Min);
                        HitRight_Max = GameConfigTBL.GetData(GameConfigType.Hit_Manual_Plus_Power_LH_Modify_Max);
                        hitPowerPer = Mathf.Lerp(HitRight_Min, HitRight_Max, ratio);
                        float rate = Utility.CalcStatus(GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Max, GameConfigType.Hit_Zone_Plus_Power_LH_Per_Contact_Min, pitcherTracking);
                        hitPowerPer *= rate;
                    }
                }
            }

            // The change is applied once as a percentage: -20 multiplies power by 0.8 and 15 by
            // 1.15.
            if (hitPowerPer != 0.0f)
            {
                // 한번에 적용
                power_left *= (100.0f + hitPowerPer) / 100.0f;
            }

            // When the spline's zero position is outside the strike zone, HitPenalty returns
            // offsets added to both angles and a share by which power is cut.
            PlayerPitchStat currentPitcher = pitcher.playerStatus.GetPitch(gameInfo.pitchID);
            Vector3 zeroPos = ballMgr.splineZeroPos;
            if (GameUtil.IsStrike(zeroPos) == false)
            {
                // 존을 벗어났다면 유형 체크
                float catcherFocus;
                float forcus_x;
                float forcus_y;
                aiPlayerFunc.HitPenalty(currentPitcher, zeroPos, power_left, batterEye, out catcherFocus, out forcus_y, out forcus_x);

                //  존 밖으로 나간 만큼 좌우 상승
                angle_slr += forcus_x;
                angle_scr += forcus_y;

                //  패널티를 준만큼 파워 감소
                power_left *= 1.0f - catcherFocus;
            }
            // Timing scales power by 1 - timingError_H / Hit_Timing_Power_Variable. Example: an
            // error of 0.5 with a variable of 5 gives 0.9, and an error of -0.5 gives 1.1.
            power_left *= 1.0f - timingError_H / GameConfigTBL.GetData(GameConfigType.Hit_Timing_Power_Variable);

            // The pitch's power is scaled by a percentage between the release type's Min and Max,
            // chosen by releaseRate, hence the 0.01; 90 and 110 at 0.5 leave it unchanged. A
            // release type not listed keeps both ends at 0, so the pitch power becomes 0.
            float pitchPower = currentPitcher.power;
            float min = 0.0f;
            float max = 0.0f;
            switch (gameInfo.pitchRelease)
            {
                case PitchRelease.Normal:
                    min = GameRuleTBL.GetData(GameRuleData.Normal_Piching_Power_Min);
                    max = GameRuleTBL.GetData(GameRuleData.Normal_Piching_Power_Max);
                    break;
                case PitchRelease.Power:
                    min = GameRuleTBL.GetData(GameRuleData.Power_Piching_Power_Min);
                    max = GameRuleTBL.GetData(GameRuleData.Power_Piching_Power_Max);
                    break;
                case PitchRelease.Best:
                    min = GameRuleTBL.GetData(GameRuleData.Max_Piching_Power_Min);
                    max = GameRuleTBL.GetData(GameRuleData.Max_Piching_Power_Max);
                    break;
                case PitchRelease.Fail:
                    min = GameRuleTBL.GetData(GameRuleData.Fail_Piching_Power_Min);
                    max = GameRuleTBL.GetData(GameRuleData.Fail_Piching_Power_Max);
                    break;
            }
            pitchPower *= Mathf.Lerp(min, max, gameInfo.releaseRate) * 0.01f;

            // CalcHitPower combines the batter's hit parameters, pitch power, rolled power,
            // contact point and tracking into the final force.
            hitForce = aiPlayerFunc.CalcHitPower(m_PlayerBatter.hitParamID, pitchPower, power_left, hitPos, pitcherTracking);
        }


        // 플레이모듈의 강제타격 속성이 있을 경우 타격값을 강제로 셋팅
        if ( gameMgr.gameForce.isActive == true )
        {
            // The forced-module override comes after both beginner care and the calculated path,
            // so it wins over both; a forced miss returns with isHit false.
            if ( gameMgr.gameForce.hitForce.isHitMiss == true )
            {
                return;
            }
            if ( gameMgr.gameForce.hitForce.isForceHit == true )
            {
                hitPos = gameMgr.gameForce.hitForce.hitPosition;
                angle_scr = gameMgr.gameForce.hitForce.LHValue;
                angle_slr = gameMgr.gameForce.hitForce.LRValue;
                hitForce = gameMgr.gameForce.hitForce.hitForce;

                gameInfo.isSwing = true;
                gameInfo.aiBunt = false;
            }
        }

        // From here gameInfo holds the swing's final values, with isAttackThrowEnd set together
        // with isHit.
        gameInfo.hitPos = hitPos;
        gameInfo.LHValue = angle_scr;
        gameInfo.LRValue = angle_slr;
        gameInfo.hitForce = hitForce;
        gameInfo.isHit = true;
        gameInfo.isAttackThrowEnd = true;
        gameInfo.hitSlice = true;
        // Slice angle and slice time are taken from the angles and force as they stand before the
        // reflection below.
        gameInfo.sliceAngle = PhysicsUtil.CalculateHitBallSliceValue(gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, m_PlayerBatter.isLeftHand);
        gameInfo.slicePoint = PhysicsUtil.CalculateHitBallSliceTimeRate(gameInfo.hitForce);
        // A vertical angle above 90 flips the horizontal angle: above 90 subtracts 180, below -90
        // adds 180, and anything else is negated. Example: 100 becomes -80 and 30 becomes -30.
        if (gameInfo.LHValue > 90.0f)
        {
            if (gameInfo.LRValue > 90.0f)
                gameInfo.LRValue -= 180f;
            else if (gameInfo.LRValue < -90.0f)
                gameInfo.LRValue += 180f;
            else
                gameInfo.LRValue *= -1.0f;
        }

        // Forced results keep hitSlice true but with zero angle and zero point.
        if (gameMgr.gameForce.isActive == true)
        {
            gameInfo.sliceAngle = 0.0f;
            gameInfo.slicePoint = 0.0f;
        }

        // Test launch: distance and the foul flag read it, CaclForceHomerunFencePlay may replace
        // it, and SetHitReport classifies whatever remains before the physics are reset.
        ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);
        if (ballMgr.ballPhysics != null)
        {
            gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
        }

        gameInfo.isFoul = CheckFoulBall(0);

        // Runs after the foul check because it leaves foul balls untouched.
        CaclForceHomerunFencePlay();

        SetHitReport();
        ballMgr.ResetPhysics();
    }

    /// <summary>
    /// 강제 펜스 연출을 발동시킬 조건인지 검사하고 강제로 타구값을 변경해주는 함수
    /// </summary>
    public void CaclForceHomerunFencePlay()
    {
        //  홈런모듈은 제외.
        if ( gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunDerby || gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode )
        {
            // Home-run modules, forced modules and foul balls keep the ball as computed.
            return;
        }

        // 이미 강제로 타구값을 변경하는 모듈은 강제 펜스 연출 발동 대상에서 제외한다.
        if ( gameMgr.gameForce.isActive == true )
        {
            return;
        }

        //  강제 파울이면 펜스 오버 처리를 안한다.
        if ( gameInfo.isFoul == true )
        {
            return;
        }

        // Only a ball that clears the fence at index 0, the case SetHitReport calls a home run,
        // can be turned into a fence play.
        int checkCount = 0;
        if ( ballMgr.ballPhysics.IsOverFence(out checkCount) == false )
        {
            return;
        }

        if ( checkCount != 0 )
        {
            return;
        }

        // 홈런타구의 정보를 복사해놓는다.
        Vector3 tempHitPos = gameInfo.hitPos;
        float tempAngleLR = gameInfo.LRValue;
        float tempAngleLH = gameInfo.LHValue;
        float tempHitPower = gameInfo.hitForce;

        // Up to three rolls choose one play, in the order catch, attempt that misses, and give-up.
        // Each play needs its rate roll and a team counter below its cap. A roll stopped by its
        // cap leaves its flag false, so the next roll still runs.
        float percentage = UnityEngine.Random.Range(0f, 100f);
        bool tryFenceCatch = false;
        bool tryFenceCatchAndMiss = false;
        bool defenseFenceCatchGiveup = false;
        if ( percentage < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_RATE) )
        {
            Debug.LogWarningFormat("강제 펜스 캐치 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", percentage, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_RATE));
            tryFenceCatch = true;

            // 강제 펜스 캐치 연출 제한 값 검사 - 홈 공격
            if ( gameInfo.inningType == InningType.Top )
            {
                Debug.LogWarningFormat("강제 펜스 캐치 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceTryCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT));
                if ( defenseAIMgr.HomeHomerunFenceTryCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT) )
                {
                    Debug.LogWarningFormat("강제 펜스 캐치 데이터 제한 값에 걸려서 취소");
                    tryFenceCatch = false;
                }
            }
            // 강제 펜스 캐치 연출 제한 값 검사 - 원정 공격
            else
            {
                Debug.LogWarningFormat("강제 펜스 캐치 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceTryCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT));
                if ( defenseAIMgr.AwayHomerunFenceTryCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_DIRECTION_COUNT) )
                {
                    Debug.LogWarningFormat("강제 펜스 캐치 데이터 제한 값에 걸려서 취소");
                    tryFenceCatch = false;
                }
            }
        }

        percentage = UnityEngine.Random.Range(0f, 100f);
        if ( tryFenceCatch == false && percentage < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_RATE) )
        {
            Debug.LogWarningFormat("강제 펜스 캐치(시도만) 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", percentage, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_RATE));
            tryFenceCatchAndMiss = true;

            // 강제 펜스 캐치 연출 제한 값 검사 - 홈 공격
            if ( gameInfo.inningType == InningType.Top )
            {
                Debug.LogWarningFormat("강제 펜스 캐치(시도만) 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceFailCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT));
                if ( defenseAIMgr.HomeHomerunFenceFailCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT) )
                {
                    Debug.LogWarningFormat("강제 펜스 캐치(시도만) 데이터 제한 값에 걸려서 취소");
                    tryFenceCatchAndMiss = false;
                }
            }
            // 강제 펜스 캐치 연출 제한 값 검사 - 원정 공격
            else
            {
                Debug.LogWarningFormat("강제 펜스 캐치(시도만) 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceFailCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT));
                if ( defenseAIMgr.AwayHomerunFenceFailCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY_DIRECTION_COUNT) )
                {
                    Debug.LogWarningFormat("강제 펜스 캐치(시도만) 데이터 제한 값에 걸려서 취소");
                    tryFenceCatchAndMiss = false;
                }
            }
        }

        // The give-up roll runs only if neither earlier play was chosen.
        percentage = UnityEngine.Random.Range(0f, 100f);
        if ( tryFenceCatch == false && tryFenceCatchAndMiss == false && percentage < AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_RATE) )
        {
            Debug.LogWarningFormat("강제 펜스 캐치(포기) 연출 확률에 걸림 : 랜덤값 [{0}] < 데이터 확률 [{1}]", percentage, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_RATE));
            defenseFenceCatchGiveup = true;

            // 강제 펜스 캐치 연출 제한 값 검사 - 홈 공격
            if ( gameInfo.inningType == InningType.Top )
            {
                Debug.LogWarningFormat("강제 펜스 캐치(포기) 홈 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.HomeHomerunFenceGiveupCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT));
                if ( defenseAIMgr.HomeHomerunFenceGiveupCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT) )
                {
                    Debug.LogWarningFormat("강제 펜스 캐치(포기) 데이터 제한 값에 걸려서 취소");
                    defenseFenceCatchGiveup = false;
                }
            }
            // 강제 펜스 캐치 연출 제한 값 검사 - 원정 공격
            else
            {
                Debug.LogWarningFormat("강제 펜스 캐치(포기) 어웨이 팀 현재 발동 횟수 [{0}], 데이터 제한 값 [{1}]", defenseAIMgr.AwayHomerunFenceGiveupCount, AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT));
                if ( defenseAIMgr.AwayHomerunFenceGiveupCount >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_GIVEUP_DIRECTION_COUNT) )
                {
                    Debug.LogWarningFormat("강제 펜스 캐치(포기) 데이터 제한 값에 걸려서 취소");
                    defenseFenceCatchGiveup = false;
                }
            }
        }

        bool checkFenceTry = false;
        float targetHeight = 0.0f;
        // Each play sets the height the ball should have at the fence: FENCE_CATCH_HEIGHT_MIN for
        // the catch, HEIGHT_MAX for the attempt, and FENCE_CATCH_TRY for the give-up.
        if ( tryFenceCatch == true )
        {
            Debug.LogWarningFormat("강제 펜스 캐치 연출 발동");

            checkFenceTry = true;
            targetHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MIN);
        }
        else if ( tryFenceCatchAndMiss == true )
        {
            Debug.LogWarningFormat("강제 펜스 캐치(시도만) 연출 발동");

            checkFenceTry = true;
            targetHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_HEIGHT_MAX);
        }
        else if ( defenseFenceCatchGiveup == true )
        {
            Debug.LogWarningFormat("강제 펜스 캐치(포기) 연출 발동");

            checkFenceTry = true;
            targetHeight = AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCE_CATCH_TRY);
        }
        else
        {
            return;
        }

        if ( checkFenceTry == true )
        {
            // 펜스 밖으로 나가는 방향 측정
            Vector3 fenceOut;
            // fenceCatchRange is the distance to the fence along the horizontal angle, and
            // fenceOut is the crossing point; a non-positive distance leaves the ball unchanged.
            float fenceCatchRange = PhysicsUtil.GetFenceImpactDistance(tempHitPos, tempAngleLR, out fenceOut);

            if ( fenceCatchRange > 0.0f )
            {
                //  야수들이 방향성을 소화할 수 있는 시간
                float playerReactionTime = float.MaxValue;

                // Takes the shortest reach time to fenceOut among the positions from ePP_LF to
                // ePP_RF, which relies on those values being consecutive; each of them needs a
                // defense AI.
                for ( E_PLAYER_POSITION ePosition = E_PLAYER_POSITION.ePP_LF; ePosition <= E_PLAYER_POSITION.ePP_RF; ++ePosition )
                {
                    DefenseAI defenseAI = defenseAIMgr.GetDefensePlayer(ePosition);
                    float reactionTime = defenseAI.Calc_ReachTime_WithAccelerate(Vector3.Distance(defenseAI.m_Player.GetFootStepPos_YZero(), fenceOut), -1.0f, -1.0f);

                    if ( reactionTime < playerReactionTime )
                    {
                        playerReactionTime = reactionTime;
                    }
                }

                //  체공시간을 강제적으로 변경하여 펜스 앞에서 탄착하도록 변경
                float holdTargetHeight = targetHeight - tempHitPos.y + 0.2f;
                PhysicsUtil.CalcDegreeAndVel_ByTime_HitBall(holdTargetHeight, fenceCatchRange, playerReactionTime + 0.5f, out tempHitPower, out tempAngleLH);

                ballMgr.MakeHitBall(tempHitPos, tempAngleLH, tempAngleLR, tempHitPower, false, 0.0f, 0.0f);

                int checkOverFence;
                // The new ball is kept only if it still clears the fence at the same index as
                // before, which is 0. gameInfo then takes the new values without slice, distance
                // and foul are recomputed, and the chosen play's counter for the side picked by
                // inning goes up.
                if ( ballMgr.ballPhysics.IsOverFence(out checkOverFence) == true && checkCount == checkOverFence )
                {
                    gameInfo.hitPos = tempHitPos;
                    gameInfo.LHValue = tempAngleLH;
                    gameInfo.LRValue = tempAngleLR;
                    gameInfo.hitForce = tempHitPower;
                    gameInfo.hitSlice = false;
                    gameInfo.sliceAngle = 0.0f;
                    gameInfo.slicePoint = 0.0f;

                    if ( ballMgr.ballPhysics != null )
                    {
                        gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
                    }

                    gameInfo.isFoul = CheckFoulBall(0);

                    if ( tryFenceCatch == true )
                    {
                        // 홈팀 강제 펜스 연출 발동 횟수 카운팅
                        if ( gameInfo.inningType == InningType.Top )
                        {
                            defenseAIMgr.HomeHomerunFenceTryCount++;
                            Debug.LogWarningFormat("홈팀 강제 펜스 캐치 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceTryCount);
                        }
                        // 원정팀 강제 펜스 연출 발동 횟수 카운팅
                        else
                        {
                            defenseAIMgr.AwayHomerunFenceTryCount++;
                            Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceTryCount);
                        }

                    }
                    else if ( tryFenceCatchAndMiss == true )
                    {
                        // 홈팀 강제 펜스 연출(시도만) 발동 횟수 카운팅
                        if ( gameInfo.inningType == InningType.Top )
                        {
                            defenseAIMgr.HomeHomerunFenceFailCount++;
                            Debug.LogWarningFormat("홈팀 강제 펜스 캐치(시도만) 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceFailCount);
                        }
                        // 원정팀 강제 펜스 연출(시도만) 발동 횟수 카운팅
                        else
                        {
                            defenseAIMgr.AwayHomerunFenceFailCount++;
                            Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치(시도만) 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceFailCount);
                        }
                    }
                    else if ( defenseFenceCatchGiveup == true )
                    {
                        // 홈팀 강제 펜스 연출(포기) 발동 횟수 카운팅
                        if ( gameInfo.inningType == InningType.Top )
                        {
                            defenseAIMgr.HomeHomerunFenceGiveupCount++;
                            Debug.LogWarningFormat("홈팀 강제 펜스 캐치(포기) 연출 발동 횟수 [{0}]", defenseAIMgr.HomeHomerunFenceGiveupCount);
                        }
                        // 원정팀 강제 펜스 연출(포기) 발동 횟수 카운팅
                        else
                        {
                            defenseAIMgr.AwayHomerunFenceGiveupCount++;
                            Debug.LogWarningFormat("어웨이팀 강제 펜스 캐치(포기) 연출 발동 횟수 [{0}]", defenseAIMgr.AwayHomerunFenceGiveupCount);
                        }
                    }
                }
                else
                {
                    // Otherwise the ball is rebuilt from the gameInfo values left from the swing,
                    // without slice, and distance and foul flag are read again.
                    Debug.LogWarningFormat("강제 펜스 연출을 위해 생성한 타구가 실제로 펜스를 넘어가지 않아서 취소.");
                    ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, false, 0.0f, 0.0f);

                    if ( ballMgr.ballPhysics != null )
                    {
                        gameInfo.impactDistance = ballMgr.ballPhysics.GetImpactPosition(0).magnitude;
                    }
                    
                    gameInfo.isFoul = CheckFoulBall(0);
                }
            }
        }
    }

    /// <summary>
    /// 연산 결과 타격 결과가 안타면 Defense에 일단 준비시키기 (연산 중 또 쓰이기 때문에)
    /// </summary>
    /// <param name="bBuntDefense"></param>
    public void Pre_Calculate_Defense(bool bBuntDefense = false)
    {
        // Runs only after contact and outside the home-run modules. It builds the ball from
        // gameInfo so the defense AI can plan against it, then resets the physics.
        if (gameInfo.isHit == false)
        {
            return;
        }
        if (gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunDerby || gameMgr.gameModule.curModule.GetModuleType() == PlayModuleType.HomerunMode)
        {
            return;
        }

        ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);
        // The defense scenario is skipped only when there is a runner on third, the ball is foul,
        // its impact lies at or beyond the infield distance and the out count is not 2.
        if ( GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_3B ) == null ||
             gameInfo.isFoul == false ||
             gameInfo.impactDistance < Singleton<GameGlobal>.Inst.inFieldDistance || gameInfo.outCount == 2 )
        {
            gameMgr.defenseAIMgr.MakeDefenseSenario_HitBall( bBuntDefense );
        }
        ballMgr.ResetPhysics();
    }


    /// <summary>
    /// Fires the batter's hit or bunt-hit trigger, sets bHit and picks the swing type number for
    /// that kind of contact.
    /// </summary>
    public void OnHit(bool bBunt)
    {
        if (bBunt)
        {
            m_PlayerBatter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tBuntHit.ToString(), true, 1);
            m_PlayerBatter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 1);
            m_PlayerBatter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), 22);
        }
        else
        {
            m_PlayerBatter.parameter.SetParameterTRIGGER(E_PARAMETER_ATTACKER.tHit.ToString(), true, 1);
            m_PlayerBatter.parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 1);
            m_PlayerBatter.parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), 1);    // 1번넘버링
        }
    }

    /// <summary>
    /// Decides fair or foul from one bounce of the current ball. It returns false without physics
    /// or when the ball clears the fence at index 0. Otherwise it finds a check point on the path,
    /// either at the bounce or pushed out to a reference distance, and calls the ball fair when |x|
    /// &lt; z there, a quarter-turn wedge around +z. Example: (3, 0, 5) is fair and (6, 0, 5) is
    /// foul.
    /// </summary>
    public bool CheckFoulBall(int checkBoundIdx = 0)
    {
        BallPhysics ballPhysics = ballMgr.ballPhysics;
        if ( ballPhysics == null )
        {
            return false;
        }

        float degreeLH = ballPhysics.GetLHDegree();
        float degreeLR = ballPhysics.GetLRDegree();
        BallBounceItem firstBounceItem = ballPhysics.GetBallBounceItem(checkBoundIdx);
        Vector3 impactPos = firstBounceItem.GetImpactPos();

        int fence = 0;
        if ( ballPhysics.IsOverFence(out fence) == true )
        {
            if ( fence == 0 )
            {
                return false;
            }
        }

        Vector3 declineTrailerPos = Vector3.zero;
        float firstImpactDistance;
        // The reference distance is the first-base distance when the horizontal angle is beyond
        // plus or minus 45 degrees, otherwise the smaller of that distance and the last impact's
        // distance.
        if ( degreeLR < -45.0f || 45.0f < degreeLR )
        {
            firstImpactDistance = Utility.GetBasePos(BaseType.Base_1).magnitude;
        }
        else
        {
            firstImpactDistance = Mathf.Min(Utility.GetBasePos(BaseType.Base_1).magnitude, ballPhysics.GetImpactPosition(PhysicsUtil.cfBallImpactCount - 1).magnitude);
        }
        float distance_firstImpact = Vector3.Distance(Vector3.zero, impactPos);

        // A bounce short of the reference is projected outward. The position at the time the ball
        // reaches that distance, or at the end of its flight if no time is found, gives a
        // direction from the bounce's start point. The check point lies the reference distance
        // from that start along it.
        if ( distance_firstImpact < firstImpactDistance )
        {
            // 거리에 따른 값 비율을 구해서 시간으로 환산
            float timeBase = ballPhysics.GetZPosTime(firstImpactDistance);

            if ( timeBase > 0.0f )
            {
                impactPos = ballPhysics.GetPosition(timeBase);
            }
            else
            {
                impactPos = ballPhysics.GetPosition(ballPhysics.GetLiveTime());
            }

            declineTrailerPos = impactPos - firstBounceItem.m_v3StartPos;

            declineTrailerPos.Normalize();
            declineTrailerPos *= firstImpactDistance;
            declineTrailerPos += firstBounceItem.m_v3StartPos;
        }
        else
        {
            declineTrailerPos = impactPos;
        }

        if ( Mathf.Abs(declineTrailerPos.x) < declineTrailerPos.z )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Samples the pitch spline at 0.85 and 0.95, and reports a hit by pitch when either sample's x
    /// falls within the fixed band on the batter's side. The side is chosen by the sign of the
    /// batter's x. Example: a batter at positive x and a sample at x 0.6 give true.
    /// </summary>
    public bool CheckHitByPitch()
    {
        Vector3 pos = attackTeam.curBatter.GetPosition();
        Vector3 calcFrame09 = ballMgr.splineBall.FindPosition(0.85f);
        Vector3 calcFrame10 = ballMgr.splineBall.FindPosition(0.95f);

        if ( pos.x > 0.0f )
        {
            if ( calcFrame09.x >= 0.48f && calcFrame09.x <= 0.98f )
            {
                return true;
            }

            if ( calcFrame10.x >= 0.48f && calcFrame10.x <= 0.98f )
            {
                return true;
            }
        }
        else
        {
            if ( calcFrame09.x <= -0.48f && calcFrame09.x >= -0.98f )
            {
                return true;
            }

            if ( calcFrame10.x <= -0.48f && calcFrame10.x >= -0.98f )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sets hitResult in priority order. Clearing the fence gives a home run at index 0 and a
    /// ground double otherwise; landing outside after a fair bounce gives a ground double. A foul
    /// gives a bunt out on a bunt-ready swing with two or more strikes, then come hit by pitch and
    /// any contact as a ground ball. Without ball physics, or when none of these match, hitResult
    /// is left unchanged.
    /// </summary>
    public void SetHitReport()
    {
        BallPhysics ballPhysics = ballMgr.ballPhysics;
        if ( ballPhysics == null )
        {
            return;
        }

        int idx;
        if ( ballPhysics.IsOverFence(out idx) == true )
        {
            if ( idx == 0 )
            {
                gameInfo.hitResult = HitResult.Homerun;
            }
            else
            {
                gameInfo.hitResult = HitResult.GroundDouble;
            }
        }
        else if ( ballPhysics.IsOutSideFenceAfterFair(out idx) == true )
        {
            gameInfo.hitResult = HitResult.GroundDouble;
        }
        else if ( gameInfo.isFoul == true )
        {
            if ( gameInfo.isBuntReady == true && gameInfo.strikeCount >= 2 )    // 번트스윙을 하고 스트라이크가 2개이상일 때는 번트아웃
            {
                gameInfo.hitResult = HitResult.BuntOut;
            }
            else
            {
                gameInfo.hitResult = HitResult.Foul;
            }
        }
        else if ( gameInfo.isHitByPitch == true )
        {
            gameInfo.hitResult = HitResult.HitByPitch;
        }
        else if ( gameInfo.isHit == true )
        {
            gameInfo.hitResult = HitResult.GroundBall;
        }
    }

    /// <summary>
    /// 3루,2루,1루 주자 순서로 뜀 (1루주자의 경우 도루가 아닌 경우 작동하지 않음)
    /// </summary>
    /// <param name="bHold">타구 때문에 더 못 달릴 때는 Delay 안 시킴</param>
    public void ActiveSteal(bool bHold = false)
    {
        // Steals are started from third base down to first, after the flags for empty bases are
        // cleared.
        Player playerRunner1B = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
        Player playerRunner2B = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
        Player playerRunner3B = GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

        if (playerRunner1B == null)
        {
            gameInfo.stealInfo.steal1Bto2B = false;
        }
        if (playerRunner2B == null)
        {
            gameInfo.stealInfo.steal2Bto3B = false;
        }
        if (playerRunner3B == null)
        {
            gameInfo.stealInfo.steal3BtoHome = false;
        }

        if (gameInfo.stealInfo.steal3BtoHome)
        {
            // With bHold the delay is a fixed 0.5 instead of the per-base delay from stealInfo.
            runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_3B, true,
                bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime3BtoHome);
        }

        // A steal from second goes only if third is empty or its runner is also going; otherwise
        // the steals from second and first are both cancelled and the method returns.
        if (gameInfo.stealInfo.steal2Bto3B)
        {
            if (playerRunner3B != null && !gameInfo.stealInfo.steal3BtoHome)
            {
                gameInfo.stealInfo.steal1Bto2B = false;
                gameInfo.stealInfo.steal2Bto3B = false;
                return;
            }
            runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_2B, true, 
                bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime2Bto3B);
        }

        // A steal from first likewise needs second empty or also going. Example: runners on first
        // and second both flagged, with third empty, both go.
        if (gameInfo.stealInfo.steal1Bto2B)
        {
            if (playerRunner2B != null && !gameInfo.stealInfo.steal2Bto3B)
            {
                gameInfo.stealInfo.steal1Bto2B = false;
                return;
            }
            runnerMgr.SetSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true, 
                bHold ? 0.5f : gameInfo.stealInfo.stealDelayTime1Bto2B);
        }
    }

    /// <summary>
    /// Returns true at once with three outs, a hit by pitch, a foul or a bunt out. Otherwise the
    /// runner AI must be finished. When the defense is user-controlled or AI, the ball must also be
    /// caught and thrown to the pitcher, unless an infielder holds it and the ball is no longer a
    /// hit ball.
    /// </summary>
    public bool IsEnableTurnEnd()
    {
        if (gameInfo.outCount > 2) return true;
        // 1. 런너 이동이 다 끝났는가
        // 2. 공과 수비가 투수에게 돌아갔는가
        if (gameInfo.isHitByPitch == true)
        {
            return true;
        }
        if ( gameMgr.gameInfo.hitResult == HitResult.Foul || gameMgr.gameInfo.hitResult == HitResult.BuntOut )
        {
            return true;
        }

        if (runnerMgr.IsEnableTurnEnd() == false)
        {
            return false;
        }

        if (defenseTeam.isControl == true || defenseTeam.isAI == true)
        {
            DefenseAI defenseAI = defenseAIMgr.GetDefensePlayer(defenseAIMgr.CatchPlayerPosition);

            if (defenseAI == null || defenseAI.IsInFielder == false || ballMgr.ballType == BallType.HitBall)
            {
                if (defenseAIMgr.BallCatchDone == false ||
                    (defenseAIMgr.ThrowTargetPlayer == E_PLAYER_POSITION.ePP_P) == false)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Ignored after a strikeout; otherwise the umpire at that base, home for 0 or 4, gets SetOut
    /// with the out flag.
    /// </summary>
    public void JudgeRunnerOut(bool bOut, int nBase, bool isCompete)
    {
        if ( gameInfo.hitResult == HitResult.StrikeOut )
        {
            return;
        }

        Judge judge = FindJudgeOnBase(nBase);
        if ( judge != null ) judge.SetOut(bOut, isCompete);
    }

    /// <summary>
    /// Bases 0 and 4 both map to the home-plate umpire; any other value outside 1 to 3 gives null.
    /// </summary>
    public Judge FindJudgeOnBase(int nBase)
    {
        switch (nBase)
        {
            case 0:
            case 4:
                return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            case 1:
                return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_1B);
            case 2:
                return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_2B);
            case 3:
                return GetJudge(E_PLAYER_POSITION.ePP_JUDGE_3B);
        }
        return null;
    }

    /// <summary>
    /// Bases outside 0..3 are sent to home. The umpire is found by adding the base number to
    /// ePP_JUDGE_H, which relies on the umpire positions being consecutive in base order. The found
    /// umpire gets bThrow set.
    /// </summary>
    public void SetJudgementWait(int nBase)
    {
        if (4 <= nBase || 0 > nBase )
        {
            nBase = 0;
        }
        Judge judge = GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H + nBase);
        if ( judge != null ) judge.parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), 1);
    }

    /// <summary>
    /// Starts at slot 1, so only the base umpires are affected; turning look-at off also returns
    /// them to their default spots.
    /// </summary>
    public void SetJudgementLookat(bool bEnable)
    {
        for ( int idx = 1; idx < m_PlayerJudge.Length; ++idx )
        {
            if (m_PlayerJudge[idx] != null )
            {
                m_PlayerJudge[idx].HeadLookComponent.enabled = bEnable;
                if (bEnable == false)
                    m_PlayerJudge[idx].SetDefaultPosition();
            }
        }
    }

    /// <summary>
    /// Passed straight to the runner AI manager.
    /// </summary>
    public void SetAtkSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
    {
        runnerMgr.SetSituation(ePosition, nType, nDetailType, bPlay);
    }

    /// <summary>
    /// Catcher and pitcher get both the type and the detail plus their own trigger. Fielders get
    /// only the detail and the shared fielder trigger, so nType is not used for them. Nothing
    /// happens for an empty slot or other positions.
    /// </summary>
    public void SetDefSituation(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
    {
        Player player = GetPlayer(ePosition);

        if (null == player) return;

        switch(ePosition)
        {
            case E_PLAYER_POSITION.ePP_C:
                player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nType);
                player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
                player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationC.ToString(), true);
                break;
            case E_PLAYER_POSITION.ePP_P:
                player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), nType);
                player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
                player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationP.ToString(), true);
                break;
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDetailType);
                player.parameter.SetParameterTRIGGER(E_PARAMETER_DEFENDER.tSituationD.ToString(), true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Acts only on the catcher: masks, foot parts, the right hand and the pants follow the
    /// camera's catcher-arm flag. Spike foot parts stay on, and the right hand is off for a catcher
    /// that Utility.IsLeftHand treats as left.
    /// </summary>
    public void ExceptActiveParts(E_PLAYER_POSITION ePosition)
    {
        Player player = GetPlayer(ePosition);
        if (player != null && player.parts != null)
        {
            if (ePosition == E_PLAYER_POSITION.ePP_C)
            {
                bool active = gameMgr.gameCamera.isActiveCatcherArm;
                for (int i = 0; i < player.parts.listParts[(int)PartsType.Mask].Count; ++i)
                {
                    player.parts.listParts[(int)PartsType.Mask][i].goParts.SetActive(active);
                }
                for (int i = 0; i < player.parts.listParts[(int)PartsType.Foot].Count; ++i)
                {
                    player.parts.listParts[(int)PartsType.Foot][i].goParts.SetActive(
                        player.parts.listParts[(int)PartsType.Foot][i].eParts == PlayerEquipParts.spike ? true : active); // 발을 추가시키 않도록 수정
                }                
                player.parts.ActiveParts(PartsType.Def, PlayerEquipParts.handR, Utility.IsLeftHand(true, player.playerBase.batterHand) ? false : active);
                for (int i = 0; i < player.parts.pantsObject.Length; ++i)
                {
                    if (player.parts.pantsObject[i] != null)
                    {
                        player.parts.pantsObject[i].goParts.SetActive(active);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Skips ending an effect that was never played; the comment above gives the reason. The
    /// batter and the pitcher are checked separately.
    /// </summary>
    public void ActiveSetItemEffect(bool bActive, bool bPlay = false, bool bEnd = false)
    {
        // The batter's skip test is folded into one negated if, so the pitcher's check below still
        // runs; the pitcher's early return only ends the method. bEnd reaches
        // ActiveSetItemEffectEnd only when bPlay is true.
        if (attackTeam.curBatter != null && attackTeam.curBatter.parts != null)
        {
            // 셋아이템은 붙이지 않을 경우 끝날 때 파티클컨트롤러가 비활성화되어 문제가 될 수 있다.
            // 항상붙는 셋파츠의 경우 해당 체크 하지 않음.
            if (!(attackTeam.curBatter.parts.alwaysActive == false && bEnd == true && attackTeam.curBatter.parts.playSetEffect == false))
            {
                attackTeam.curBatter.parts.playSetEffect = bActive;
                if (bPlay == true)
                {
                    attackTeam.curBatter.parts.ActiveSetItemEffectEnd(bEnd);
                }
            }
        }
        if ( defenseTeam.pitcher != null && defenseTeam.pitcher.parts != null )
        {
            // 셋아이템은 붙이지 않을 경우 끝날 때 파티클컨트롤러가 비활성화되어 문제가 될 수 있다.
            // 항상붙는 셋파츠의 경우 해당 체크 하지 않음.
            if (defenseTeam.pitcher.parts.alwaysActive == false && bEnd == true && defenseTeam.pitcher.parts.playSetEffect == false)
            {
                return;
            }

            defenseTeam.pitcher.parts.playSetEffect = bActive;
            if (bPlay == true)
            {
                defenseTeam.pitcher.parts.ActiveSetItemEffectEnd(bEnd);
            }
        }
    }

    /// <summary>
    /// Builds a character as a batter with ActiveParts_BC parts; unlike CreateBatter it fills no
    /// slot and does not register with runnerMgr.
    /// </summary>
    public void CreateCharater_DEV(Match.Player player)
    {
        _CreatePlayer(player, E_PLAYER_POSITION.ePP_BATTER, Match.Utility.IsLeftHand(false, player.playerBase.batterHand), true);

        player.parts.ActiveParts_BC();
        player.runState = E_RUN_STATE.OnBatterBox;
        player.playerShadowPJ.SetActive(false);
        player.playerShadow.SetActive(true);
    }
}
