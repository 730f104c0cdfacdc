/*
 * Wraps a PlayerBase record as a match participant that is bound to a scene model, an Animator and
 * an AI. The constructor registers status categories and lineup data. Initialize then does the
 * scene setup: it swaps in an AnimatorOverrideController, finds named child objects and bones,
 * picks a DefenseAI or a PlayerAIAttack by role, builds uniform parts and sets the stamina warning
 * threshold. Each frame, Update keeps shadows, the name card and failure markers under the pelvis
 * bone, ticks the AI and runs a linear test move. SetPosition and RepositionFootStep snap the
 * object onto the Floor layer and fold animated bone offsets back into the object's position. The
 * bTool flag skips status, skill, dug-out and game-mode work.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// 선수 클래스 ( Batter, Pitcher, Runner, Judge )
/// </summary>
/// 
namespace Match
{
    /// <summary>
    /// Stamina, pitch count, lineup slots and records are not stored here; they are read from and
    /// written to the shared PlayerBase, LineupData and PlayerRecorder.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// bTool is stored before the early return, so Initialize and _SetSpecialMotion later see
        /// the same mode that this constructor used.
        /// </summary>
        public Player(PlayerBase playerBase, bool bTool = false)
        {
            this.playerBase = playerBase;

            // These five Add calls change the PlayerBase that was passed in, not a copy held by
            // this Player, so the categories exist on playerBase.playerStatus as soon as
            // construction starts.
            playerBase.playerStatus.Add(PlayerBase.StatusCategory.Deck, true);       // 덱
            playerBase.playerStatus.Add(PlayerBase.StatusCategory.Skill, true);      // 스킬
            playerBase.playerStatus.Add(PlayerBase.StatusCategory.Buff, true);       // 버프
            playerBase.playerStatus.Add(PlayerBase.StatusCategory.Dynamic, true);    // 동적 스테이터스
            playerBase.playerStatus.Add(PlayerBase.StatusCategory.Uniform, true);    // Player Uniform

            StaminaRate = playerBase.staminaRate;

            // Must run before anything reads lineupData. slotIndex, position, isLineupPitcher and
            // the StaminaRate getter all dereference it without a null check.
            ResetLineupData();

            // hitParamID keeps its default of 0 when the player has no playerData.
            if (playerBase.playerData != null)
            {
                hitParamID = playerBase.playerData.hitParamID;
            }

            //!< 선수인지 툴에서 붙었는지 체크
            this.bTool = bTool;
            // In tool mode construction ends here, so playerStatus and skillCaster stay null.
            // realOverall checks for null, and Initialize skips RefreshStatus when bTool is set.
            if (bTool)
                return;



            playerStatus = new PlayerStatus();
            playerStatus.Init(this);
            // A skill is attached only when skillUID is positive; AddSkill applies the same test
            // again.
            if (0 < playerBase.skillUID) AddSkill(playerBase.skillUID, true);
        }

        /// <summary>
        /// Set by Initialize once parts are built. Later Initialize calls reuse the existing parts
        /// and only re-activate the role parts.
        /// </summary>
        public bool isLoadParts;
        public bool bTool;

        /// <summary>
        /// Shared data source for IDs, stamina, pitch count, equipment and status; the setter is
        /// private, so only the constructor assigns it.
        /// </summary>
        public PlayerBase playerBase { get; private set; }

        /// <summary> 
        /// 선발이면 LineupData 선수면 PlayerBase 없으면 Null 
        /// </summary>
        public LineupData lineupData { get; private set; }

        /// <summary> 
        /// 선수시퀀스 아이디
        /// </summary>
        public int uniqueId { get { return playerBase != null ? playerBase.uniqueID : 0; } }

        /// <summary> 
        /// 선수ID
        /// </summary>
        public int playerID { get { return playerBase != null ? playerBase.playerID : 0; } }
        /// <summary>
        /// 팀ID
        /// </summary>
        public int teamID { get { return playerBase != null ? playerBase.teamID : 0; } }
        /// <summary>
        /// 타순(투수인 경우 0)
        /// </summary>
        public int slotIndex { get { return isPitcher || lineupData.IsPitcherPosition() ? lineupData.pitcher_idx : lineupData.batter_idx; } }
        /// <summary>
        /// 라인업에서 선수 포지션
        /// </summary>
        public PlayerPosition position { get { return isPitcher || lineupData.IsPitcherPosition() ? lineupData.pitcher_pos : lineupData.batter_pos; } }

        #region Position Properties

        /// <summary>
        /// These four accessors write straight into lineupData. A change is visible through
        /// slotIndex and position until ResetLineupData replaces the object.
        /// </summary>
        public PlayerPosition batterPos
        {
            get { return lineupData.batter_pos; }
            set { lineupData.batter_pos = value; }
        }

        public int batterIdx
        {
            get { return lineupData.batter_idx; }
            set { lineupData.batter_idx = value; }
        }

        public PlayerPosition pitcherPos
        {
            get { return lineupData.pitcher_pos; }
            set { lineupData.pitcher_pos = value; }
        }

        public int pitcherIdx
        {
            get { return lineupData.pitcher_idx; }
            set { lineupData.pitcher_idx = value; }
        }
        #endregion

        /// <summary>
        /// Builds a new list on every read through GetSetEquipIDs, so isSetEquipEffect evaluates it
        /// twice per call.
        /// </summary>
        public List<int> setEquipIDs
        {
            get
            {
                return GetSetEquipIDs();
            }
        }

        public bool isSetEquipEffect
        {
            get
            {
                // True when GetSetEquipIDs returned a non-empty list, which it does only with
                // exactly one set entry that has an active effect.
                return setEquipIDs == null || setEquipIDs.Count == 0 ? false : true;
            }
        }

        /// <summary> 
        /// 라인업에 투수면 true 아니면 false
        /// </summary>
        public bool isLineupPitcher { get { return lineupData.IsPitcherPosition(); } }

        /// <summary> 
        /// 라인업에 서브(야수)면 true 아니면 false
        /// </summary>
        public bool isLineupSubPlayer { get { return lineupData.IsSubPosition(); } }

        /// <summary>플레이어 오브젝트</summary>
        public GameObject playerObject { get; private set; }
        /// <summary>플레이어 로우 폴리곤 오브젝트</summary>
        public GameObject playerLowModel { get; set; }
        /// <summary>플레이어 투구 실패 연출오브젝트</summary>
        public GameObject pitchBadRoot { get; set; }
        /// <summary>플레이어 수비 실패 연출 오브젝트</summary>
        public GameObject defenderBadRoot { get; set; }
        /// <summary>플레이어 NameCard 오브젝트</summary>
        public GameObject playerNameCard { get; set; }

        #region 플레이어 Relfect Bone

        /// <summary>루트 노드</summary>
        public GameObject playerRootDummy { get; set; }

        /// <summary>발 노드</summary>
        public GameObject playerFootStep { get; set; }

        /// <summary>던지는 손 노드</summary>
        public GameObject playerThrowHand { get; set; }

        /// <summary>몸 노드</summary>
        public GameObject playerBody { get; set; }

        /// <summary>목 노드</summary>
        public GameObject playerNeck { get; set; }

        /// <summary>글러브 노드</summary>
        public GameObject playerGlove { get; set; }

        /// <summary>플레이어 그림자 오브젝트</summary>
        public GameObject playerShadow { get; set; }

        /// <summary>플레이어 그림자(프로젝션) 오브젝트</summary>
        public GameObject playerShadowPJ { get; set; }

        #endregion

        #region 플레이어 기록용 객체

        /// <summary>
        /// While recorder is unset, the record getters below return null and isChangable returns
        /// false.
        /// </summary>
        public PlayerRecorder recorder { get; set; }

        public BatterRecord batterRec
        {
            get { return recorder != null ? recorder.batterRecord : null; }
        }

        public PitcherRecord pitcherRec
        {
            get { return recorder != null ? recorder.pitcherRecord : null; }
        }

        public IRecord sBatterRec
        {
            get { return recorder != null ? recorder.sBatterRecord : null; }
        }

        public IRecord sPitcherRec
        {
            get { return recorder != null ? recorder.sPitcherRecord : null; }
        }

        public TotalRecord totalRec
        {
            get { return recorder != null ? recorder.totalRecord : null; }
        }

        public bool isChangable
        {
            get { return recorder != null ? recorder.isChangable : false; }
        }

        #endregion

        /// <summary>
        /// Created lazily by AddSkill from the first positive skill ID; it stays null when no skill
        /// was ever added.
        /// </summary>
        public SkillCaster skillCaster { get; set; }

        #region 플레이어 애니메이션

        /// <summary>플레이어 애니메이터</summary>
        public Animator animator { get; set; }

        /// <summary>플레이어 스테이트머신</summary>
        public PlayerStateMachineBase[] stateMachine { get; set; }

        /// <summary>애니메이션 오버라이드 컨트롤러 </summary>
        public AnimatorOverrideController myOverrideController { get; set; }

        /// <summary>애니매이터 파라미터 이름 리스트</summary>
        public PlayerAnimatorParameterManager parameter { get; set; }

        /// <summary>
        /// Only one AI exists at a time. aiAttack and aiDefense cast it with 'as', so whichever
        /// type does not match returns null.
        /// </summary>
        private PlayerAI playerAI { get; set; }

        public PlayerAIAttack aiAttack
        {
            get { return playerAI as PlayerAIAttack; }
        }

        public DefenseAI aiDefense
        {
            get { return playerAI as DefenseAI; }
        }
        #endregion

        #region 능력치 변수

        /// <summary>
        /// Created only outside tool mode, in the constructor.
        /// </summary>
        public PlayerStatus playerStatus { get; private set; }

        /// <summary> 게임 능력치 종합 </summary>
        public int gameOverall { get { return isLineupPitcher ? playerBase.playerStatus.GetPitcherOverall(playerBase.playerStatus.statusFlag) : playerBase.playerStatus.GetBatterOverall(playerBase.playerStatus.statusFlag); } }

        /// <summary> 원래 능력치 종합 </summary>
        public int realOverall { get { return playerStatus != null ? playerStatus.GetRealOverall() : 0; } }

        #endregion

        //player 수비 방식   
        public E_PLAYER_POSITION playerRole { get; set; }               //타자, 투수, 수비수, 주루
        /// <summary>
        /// Reads and writes playerBase directly, so the value carries over to any other Player
        /// built on the same PlayerBase.
        /// </summary>
        public float StaminaValue
        {
            get
            {
                return playerBase.staminaValue;
            }
            set
            {
                playerBase.staminaValue = value;
            }
        }
        /// <summary>
        /// The getter reports 1 for anyone not in a lineup pitcher slot. For example, a batter
        /// whose staminaRate is 0.4 still reads 1, so 100 is compared in the warning checks and no
        /// warning is raised. The setter stores the raw value regardless.
        /// </summary>
        public float StaminaRate
        {
            get
            {
                if (!isLineupPitcher) return 1f;
                return playerBase.staminaRate;
            }
            set
            {
                playerBase.staminaRate = value;
            }
        }

        /// <summary>
        /// Percentage threshold for the next stamina warning. Initialize seeds it, and
        /// IsShowPitcherStaminaWarning lowers it by one section each time a warning fires.
        /// </summary>
        public int nextShowStamina { get; set; }
        /// <summary>
        /// startPos and goalPos drive the linear test move in Update. SetPosition also overwrites
        /// startPos unless it is called with bForce.
        /// </summary>
        public Vector3 startPos { get; set; }
        public Vector3 goalPos { get; set; }
        public float reachTime { get; set; }
        public float speed { get; set; }
        public E_RUN_STATE runState { get; set; }
        public PlayerParts parts { get; set; }
        public bool isHomeTeam { get; set; }
        public bool isUseShadowUpdate { get; set; }

        public bool isLeftHand { get; set; }
        public bool isThrowCatch { get; set; }

        public int hitParamID;

        #region Play Info

        /// <summary>
        /// These role predicates read playerRole, which Initialize sets; they describe the current
        /// in-play role, not the lineup slot.
        /// </summary>
        public bool isBatter { get { return playerRole == E_PLAYER_POSITION.ePP_BATTER; } }
        public bool isRunner {
            get
            {
                switch (playerRole)
                {
                    case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        return true;
                    default:
                        return false;
                }
            }
        } 
        public bool isPitcher { get { return playerRole == E_PLAYER_POSITION.ePP_P; } }
        public bool isDefender
        {
            get
            {
                switch (playerRole)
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
                        return true;
                    default:
                        return false;
                }
            }
        }
        public bool isCoach
        {
            get
            {
                switch (playerRole)
                {
                    case E_PLAYER_POSITION.ePP_COACH_1B:
                    case E_PLAYER_POSITION.ePP_COACH_3B:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool isJudge
        { 
            get
            {
                switch (playerRole)
                {
                    case E_PLAYER_POSITION.ePP_JUDGE_H:
                    case E_PLAYER_POSITION.ePP_JUDGE_1B:
                    case E_PLAYER_POSITION.ePP_JUDGE_2B:
                    case E_PLAYER_POSITION.ePP_JUDGE_3B:
                        return true;
                    default:
                        return false;
                }
            }
        }
        #endregion

        public void Update()
        {
            if (null != playerObject)
            {
                // Shadow following runs for the pitcher until gameInfo.isHit becomes true, or for
                // any player whose isUseShadowUpdate is set. The && binds first, so gameMgr is
                // touched only when isPitcher is true.
                if(isPitcher && !Instance.gameMgr.gameInfo.isHit || isUseShadowUpdate)
                {
                    UpdateShadow();
                }
            }
            // The AI is ticked after the shadow step, so anything it moves this frame is picked up
            // by the shadow on the next frame.
            if (playerAI != null)
            {
                playerAI.Update();
            }

            // Linear test move from startPos to goalPos over reachTime seconds. For example, with
            // reachTime 4 and moveTick 1 the player stands a quarter of the way along.
            if (isTestMove)
            {
                moveTick += Time.deltaTime;
                if (moveTick < reachTime )
                {
                    Vector3 vTargetPointch = startPos + (goalPos - startPos) * (moveTick / reachTime);
                    // bForce is true so SetPosition leaves startPos alone. Otherwise each frame
                    // would move the interpolation origin and the lerp would compound.
                    SetPosition(vTargetPointch, true);
                }
                else
                {
                    isTestMove = false;
                    // Random.Range with int bounds excludes the upper bound, so this fires one of
                    // BC_TEST_1, BC_TEST_2 or BC_TEST_3 when the move ends.
                    parameter.SetParameterTRIGGER(string.Format("BC_TEST_{0}", UnityEngine.Random.Range(1, 4)));
                }
            }

        }

        /// <summary>
        /// update 실행 함수
        /// </summary>
        private void UpdateShadow()
        {
            // Every helper follows playerFootStep, which is the pelvis bone. The shadow is dropped
            // to ground height by Utility.GetShadowPos, while the name card and failure markers
            // keep their own height and take only x and z.
            if(playerShadow != null && playerShadow.activeSelf)
            {
                playerShadow.transform.position = Utility.GetShadowPos(GetFootStepPos());
            }
            // The projector shadow stops following once gameInfo.isHit is true; before that it
            // tracks the pelvis like the plain shadow.
            if(Instance.gameMgr != null && playerShadowPJ != null && !Instance.gameMgr.gameInfo.isHit)
            {
                playerShadowPJ.transform.position = Utility.GetShadowPos(GetFootStepPos()); 
            }
            if (playerNameCard != null && playerNameCard.activeSelf)
            {
                Vector3 temp = GetFootStepPos();
                playerNameCard.transform.position = new Vector3(temp.x, playerNameCard.transform.position.y, temp.z);
            }
            if(pitchBadRoot != null && pitchBadRoot.activeSelf)
            {
                Vector3 temp = GetFootStepPos();
                pitchBadRoot.transform.position = new Vector3(temp.x, pitchBadRoot.transform.position.y, temp.z);
            }

            if (defenderBadRoot != null && defenderBadRoot.activeSelf)
            {
                Vector3 temp = GetFootStepPos();
                // The defender failure marker sits 0.7 units toward negative x of the pelvis;
                // RepositionFootStep uses the same offset.
                defenderBadRoot.transform.position = new Vector3(temp.x - 0.7f, defenderBadRoot.transform.position.y, temp.z);
            }
        }

        /// <summary>
        /// 초기화 함수
        /// </summary>
        public void Initialize(GameObject goPlayer, E_PLAYER_POSITION ePosition, bool bLeft, int uniformID = 0)
        {
            // The TOTAL test reads playerRole as it stands before this call, because ePosition is
            // not stored until further down.
            if (null == goPlayer || playerRole == E_PLAYER_POSITION.TOTAL)
            {
                return;
            }


            // Cleared on every Initialize, so only the pitcher follows shadows in Update until a
            // caller sets this again.
            isUseShadowUpdate = false;

            // Handedness is decided from ePosition before playerRole is set. It must come first
            // because _SetSpecialMotion and the throw-hand and glove bone search below both branch
            // on isLeftHand.
            switch (ePosition)
            {
                case E_PLAYER_POSITION.ePP_P:
                    isLeftHand = Utility.IsLeftPitch(playerBase.pitcherHand);
                    break;
                case E_PLAYER_POSITION.ePP_BATTER:

                    // Switch hitters (LTBH or RTBH) bat from the side opposite the defending
                    // pitcher's throwing hand. This reads defenseTeam.pitcher, which therefore
                    // must already exist.
                    if (playerBase.batterHand == PlayerHand.LTBH || playerBase.batterHand == PlayerHand.RTBH)
                    {
                        isLeftHand = !Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand();
                    }
                    else
                    {
                        isLeftHand = Utility.IsLeftHand(false, playerBase.batterHand);
                    }
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    isLeftHand = Utility.IsLeftHand(false, playerBase.batterHand);
                    break;
                default:
                    // Defensive and other roles pass true as the first argument; batters and
                    // runners pass false.
                    isLeftHand = Utility.IsLeftHand(true, playerBase.batterHand);
                    break;
            }

            // From here the object and role are recorded even if the Animator lookup below fails.
            // In that case none of the later setup runs: bones, AI, parts and stamina all stay
            // unset.
            playerObject = goPlayer;
            playerRole = ePosition;
            animator = playerObject.GetComponent<Animator>();
            if (null == animator)
            {
                return;
            }

            //!< 선수 모션 변경 처리
            myOverrideController = new AnimatorOverrideController();
            // Wrapping the existing controller in a new override controller means clip
            // replacements affect only this Animator, not others that share the original
            // controller.
            myOverrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
            animator.runtimeAnimatorController = myOverrideController;

            // _SetSpecialMotion relies on playerRole, isLeftHand and myOverrideController, so it
            // has to run after all three are set.
            if (!bTool)
                _SetSpecialMotion();

            // Collects the Animator's PlayerStateMachineBase behaviours and gives each one this
            // Player.
            _SetStateMachine(false);

            parameter = null;
            // Rebuilt on every Initialize so the parameter manager is bound to the Animator just
            // fetched.
            parameter = new PlayerAnimatorParameterManager(animator);

            // Load Relfect Bone //
            Transform tPlayer = null;

            // Transform.Find matches direct children by name (or by a slash path). Each helper
            // stays null when its child is missing, and the Update and reposition code check each
            // for null.
            tPlayer = playerObject.transform.Find("Root_Dummy");
            if( null != tPlayer)
            {
                playerRootDummy = tPlayer.gameObject;
            }

            #region --- 인게임 캐릭터 오브젝트
            tPlayer = playerObject.transform.Find("NSShadow");
            if (null != tPlayer)
            {
                playerShadow = playerObject.transform.Find("NSShadow").gameObject;
            }

            tPlayer = playerObject.transform.Find("SHProjector");
            if (null != tPlayer)
            {
                playerShadowPJ = playerObject.transform.Find("SHProjector").gameObject;
            }

            tPlayer = playerObject.transform.Find("NameCard");
            if (null != tPlayer)
            {
                playerNameCard = tPlayer.gameObject;
            }

            tPlayer = playerObject.transform.Find("BadSprite");
            if (null != tPlayer)
            {
                pitchBadRoot = tPlayer.gameObject;
            }

            tPlayer = playerObject.transform.Find("BadSprite2");
            if (null != tPlayer)
            {
                defenderBadRoot = tPlayer.gameObject;
            }

            tPlayer = playerObject.transform.Find("low_model");
            if (null != tPlayer)
            {
                playerLowModel = tPlayer.gameObject;
            }
            #endregion
            
            // Searches every descendant of the root dummy. The pelvis bone is stored as both
            // playerFootStep and playerBody, and the neck is taken by name.
            Transform[] listTransform = playerRootDummy.GetComponentsInChildren<Transform>();
            foreach (Transform tempTransform in listTransform)
            {
                if (tempTransform.name.Equals("Bip001 Pelvis"))
                {
                    playerFootStep = tempTransform.gameObject;
                }
                if (tempTransform.name.Equals("Bip001 Neck"))
                {
                    playerNeck = tempTransform.gameObject;
                }
                if(tempTransform.name.Equals("Bip001 Pelvis"))
                {
                    playerBody = tempTransform.gameObject;
                }
                // A left-hander takes L_Hand_throw as the throwing hand and R_Hand_catch as the
                // glove; a right-hander takes the mirror pair.
                if (isLeftHand)
                {
                    if (tempTransform.name.Equals("L_Hand_throw"))
                    {
                        playerThrowHand = tempTransform.gameObject;
                    }
                    else if (tempTransform.name.Equals("R_Hand_catch"))
                    {
                        playerGlove = tempTransform.gameObject;
                    }
                }
                else
                {
                    if (tempTransform.name.Equals("R_Hand_throw"))
                    {
                        playerThrowHand = tempTransform.gameObject;
                    }
                    else if (tempTransform.name.Equals("L_Hand_catch"))
                    {
                        playerGlove = tempTransform.gameObject;
                    }
                }
            }

            // Refreshes status and then parks the model at its own team's dug-out. SetPosition
            // here also records that spot as startPos.
            if (!bTool)
            {
                playerStatus.RefreshStatus();
                SetPosition(Utility.GetDugOutPos(isHomeTeam));
            }


            // Relies on enum order: every value up to ePP_RF counts as a fielder and gets
            // DefenseAI, and any later value (batter, runners, coaches, judges) gets the attack
            // AI, parked in wait.
            if ((int)ePosition <= (int)E_PLAYER_POSITION.ePP_RF)
            {
                playerAI = new DefenseAI();
                playerAI.Init(this);
            }
            else
            {
                playerAI = new PlayerAIAttack();
                playerAI.Init(this);
                aiAttack.SetActionStatus(AttackStatus.wait);
            }

            // Parts are built once per Player; isLoadParts skips this block on later Initialize
            // calls.
            if (!isLoadParts)
            {
                if (!bTool)
                {
                    //!< 게임 모드에 따라 플레이어 파트 생성 필요 처리
                    if (Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby ||
                        Instance.dataMgr.moduleType == PlayModuleType.HomerunMode)
                    {
                        // In the two home-run modes only the batter and pitcher get parts. Any
                        // other role returns here, which skips ActivePlayerRoleParts, the stamina
                        // threshold, the LeftHand parameter and the initial shadow update.
                        if (ePosition != E_PLAYER_POSITION.ePP_BATTER &&
                            ePosition != E_PLAYER_POSITION.ePP_P)
                        {
                            parts = null;
                            return;
                        }
                    }
                }
                if (parts == null)
                {
                    parts = new PlayerParts();
                }

                // In a match the uniform comes from the team side: the home team's home uniform or
                // the away team's away uniform. In tool mode it comes from the uniformID argument.
                int uniform = 0;
                if (!bTool)
                {
                    if (isHomeTeam)
                        uniform = Instance.gameMgr.homeTeam.teamInfo.homeUniformID;
                    else
                        uniform = Instance.gameMgr.awayTeam.teamInfo.awayUniformID;
                }
                else
                {
                    uniform = uniformID;
                }

                parts.player = this;
                parts.Initialize(uniform);
                isLoadParts = true;

            }

            parts.ActivePlayerRoleParts();

            if (!bTool)
            {
                // Starts at StaminaWarning and steps down by StaminaWarningSection. Example:
                // warning 30, section 10, stamina 15%. The test 15 <= 20 lowers the threshold to
                // 20, then 15 <= 10 fails, so 20 is kept. The first check then reports one warning
                // at 20 instead of repeating the bands that were already passed.
                int checkValue = (int)GameRuleTBL.GetData(GameRuleData.StaminaWarningSection);

                nextShowStamina = (int)GameRuleTBL.GetData(GameRuleData.StaminaWarning);
                while (StaminaRate * 100 <= nextShowStamina - checkValue)
                {
                    nextShowStamina -= checkValue;
                }
                if (isDefender)
                {
                    int leftHand = isLeftHand ? 1 : 0;
                    // The catcher always gets LeftHand 0, whatever isLeftHand says.
                    if (playerRole == E_PLAYER_POSITION.ePP_C) leftHand = 0;
                    parameter.SetParameterBOOL("LeftHand", leftHand);
                }

                UpdateShadow();
            }
        }

        /// <summary>
        /// Light version with no GameObject: it sets role, handedness and AI only, and takes
        /// handedness from bLeft instead of deriving it from PlayerBase.
        /// </summary>
        public void Initialize(E_PLAYER_POSITION ePosition, bool bLeft)
        {
            isUseShadowUpdate = false;
            isLeftHand = bLeft;
            playerRole = ePosition;
            // Same ordinal split as the full Initialize. Here the attack AI is not put into the
            // wait status.
            if ((int)ePosition <= (int)E_PLAYER_POSITION.ePP_RF)
            {
                playerAI = new DefenseAI();
            }
            else
            {
                playerAI = new PlayerAIAttack();
            }

            playerAI.Init(this);

            // With no helpers bound, this moves only objects that an earlier full Initialize left
            // assigned.
            UpdateShadow();
        }

        public bool IsInFielder()
        {
            return GameUtil.IsInFielder(playerRole);
        }
        /// <summary>
        /// 오브젝트 삭제
        /// </summary>
        public void ClearObject()
        {
            //!< 게임 오브젝트 비활성화
            if (playerObject != null)
            {
                // Only deactivates the model; the GameObject and its bound references stay in
                // place for reuse.
                SetActive(false);
            }
        }

        /// <summary>
        /// On activation the state machine behaviours are fetched and initialised again with this
        /// Player; deactivation does nothing else.
        /// </summary>
        public void SetActive(bool active)
        {
            if (playerObject != null)
            {
                playerObject.SetActive(active);
                if (active)
                {
                    _SetStateMachine(false);
                }
            }
        }

        /// <summary>
        /// Keeps the object's x and z and changes only its height. It casts straight down from y
        /// 100 over 200 units at the pelvis's x and z. On a Floor hit the height becomes the hit
        /// point plus 0.005; on a miss the height stays as it was.
        /// </summary>
        public void UpdateYPositionByFootStep()
        {
            Vector3 footStepPos = GetFootStepPos();
            if(playerObject != null)
             {
                RaycastHit hit;
                Vector3 sourcePos = new Vector3(footStepPos.x, 100.0f, footStepPos.z);
                Vector3 curPos = playerObject.transform.position;
                int layer = PhysicsUtil.MakeLayer(GameObjectLayer.Floor);
                if (Physics.Raycast(sourcePos, new Vector3(0, -1, 0), out hit, 200f, layer))
                {
                    curPos.y = hit.point.y + 0.005f;
                }
                playerObject.transform.position = curPos;
             }

        }

        /// <summary>
        /// bJump keeps the given height exactly. Otherwise the point is dropped onto the Floor
        /// layer and clamped to at least 0.005: a hit at y -0.2 ends at 0.005, and a miss keeps the
        /// given y under the same clamp. Only x is checked for NaN.
        /// </summary>
        public void SetPosition(Vector3 vPosition, bool bForce = false, bool bJump = false)
        {
            if(float.IsNaN(vPosition.x))
            {
                Debug.LogError("Position Error : {NaN, NaN, NaN}");
                return;
            }
            Vector3 footStepPos = vPosition;
            if(!bJump)
            {
                RaycastHit hit;
                Vector3 sourcePos = new Vector3(vPosition.x, 100.0f, vPosition.z);
                int layer = PhysicsUtil.MakeLayer(GameObjectLayer.Floor);
                if (Physics.Raycast(sourcePos, new Vector3(0, -1, 0), out hit, 200f, layer))
                {
                    footStepPos = hit.point;
                }
                footStepPos.y = footStepPos.y < 0.005f ? 0.005f : footStepPos.y;  
            }
            
            if(playerObject != null)
            {
                playerObject.transform.position = footStepPos;

                // startPos is updated only when bForce is false and a model exists, so forced
                // moves such as the test move keep their original start point.
                if(!bForce)
                {
                    startPos = footStepPos;
                }
            }
        }

        /// <summary>
        /// Returns Vector3.zero before Initialize has bound a model, so callers cannot tell that
        /// case from a player standing at the origin.
        /// </summary>
        public Vector3 GetPosition()
        {
            if(playerObject == null)
            {
                return Vector3.zero;
            }

            return playerObject.transform.position;
        }

        /// <summary>
        /// Only stores the point; nothing moves until the AI or the test move reads goalPos.
        /// </summary>
        public void SetGoalPosition(Vector3 vGoalPos)
        {
            goalPos = vGoalPos;
        }

        public Vector3 GetStartPosition()
        {
            return startPos;
        }

        public Vector3 GetGoalPosition()
        {
            return goalPos;
        }

        public void LookAt(Vector3 vPosition)
        {
            if(playerObject == null)
            {
                return;
            }
            // The target is flattened to the player's own height so LookAt turns only around the
            // vertical axis and the model stays upright.
            vPosition.y = playerObject.transform.position.y;
            playerObject.transform.LookAt(vPosition);
        }

        /// <summary>
        /// Zeroes every defender int and bool parameter. Callers that need a particular wait pose
        /// set it afterwards, as Reset does for the pitcher.
        /// </summary>
        public void ResetDefenderParameter()
        {
            parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonType.ToString(), 0);
            parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 0);
            parameter.SetParameterINT(E_PARAMETER_DEFENDER.nPitcherThrowType.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bSituation.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherThrow.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bHit.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherDefense.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatch.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchCast.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), 0);
        }

        /// <summary>
        /// Resets animation state by role. A defender without a DefenseAI returns before
        /// RepositionFootStep. Coaches and judges match neither branch and get only the footstep
        /// repositioning.
        /// </summary>
        public void Reset()
        {
            if (isDefender == true)
            {
                if (aiDefense == null)
                {
                    return;
                }
                // Clears any pending defensive action before the wait animation is chosen, so the
                // AI does not resume the last play.
                aiDefense.SetAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
                switch (playerRole)
                {
                    case E_PLAYER_POSITION.ePP_P:
                        ResetDefenderParameter();
                        parameter.DefenderResetAllTRIGGER();
                        // The pitcher's throw type becomes 1 when any runner is on base and 2 when
                        // the bases are empty, before the PitcherWait trigger fires.
                        parameter.SetParameterINT(E_PARAMETER_DEFENDER.nPitcherThrowType.ToString(), aiDefense.m_Manager.playerMgr.runnerMgr.GetBaseRunnerCount() > 0 ? 1 : 2);
                        parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.PitcherWait.ToString());
                        break;
                    case E_PLAYER_POSITION.ePP_C:
                        ResetDefenderParameter();
                        parameter.DefenderResetAllTRIGGER();
                        PlayAnimationState("DEFENDER.CATCHER.C_WAIT.HD_wait");
                        break;
                    case E_PLAYER_POSITION.ePP_1B:
                    case E_PLAYER_POSITION.ePP_2B:
                    case E_PLAYER_POSITION.ePP_3B:
                    case E_PLAYER_POSITION.ePP_SS:
                    case E_PLAYER_POSITION.ePP_LF:
                    case E_PLAYER_POSITION.ePP_CF:
                    case E_PLAYER_POSITION.ePP_RF:
                        parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString());
                        break;
                }
            }
            else if (isBatter || isRunner)
            {
                //!< HRDerby용 처리
                bool bIsDerby = Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby
                    || Instance.dataMgr.moduleType == PlayModuleType.HomerunMode;



                // bHRDerby is 1 in either home-run mode; every other attacker flag and int is
                // cleared before the wait state plays.
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHRDerby.ToString(), bIsDerby ? 1 : 0);
                parameter.SetParameterINT(E_PARAMETER_ATTACKER.nSwingType.ToString(), 0);
                parameter.SetParameterINT(E_PARAMETER_ATTACKER.nHitCancelType.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bReady.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSwing.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHit.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bBunt.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bSteal.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bOut.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bStealReady.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHitCancel.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bTagupCancel.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bHitCancel.ToString(), 0);
                parameter.SetParameterBOOL(E_PARAMETER_ATTACKER.bChangeInning.ToString(), 0);
                if (isBatter)
                {
                    PlayAnimationState("ATTACKER.BATTER.B_HIT_WAIT.HIT_WAIT");
                }
                else
                {
                    PlayAnimationState("ATTACKER.RUNNER.R_WAIT.WAIT");
                }
                // aiAttack must be non-null here; Initialize gives batter and runner roles a
                // PlayerAIAttack.
                aiAttack.SetActionStatus(AttackStatus.wait);
            }
            // Runs after the pose change so the pelvis offset left by the old animation is folded
            // into the object position.
            RepositionFootStep();
        }

        public void PlayAnimationState(string szStateName)
        {
            //!< 실제로 모션이 없는 상태일 수 있으여 체크 필요
            if( animator == null)
            {
                Debug.LogError("animator == null");
                return;
            }
            // Jumps straight to the named full-path state on layer 0 without a transition.
            animator.Play(szStateName, 0);
        }

        /// <summary>
        /// 애니메이션 모션 변경시 발 위치가 컨트롤되지 않는 문제점 처리
        /// </summary>
        public void RepositionRootDummy()
        {
            // Moves the object to the root dummy's world position, snapped to the floor and
            // recorded as startPos. It then zeroes the dummy's local offset so the model does not
            // appear to jump.
            if(playerRootDummy == null)
            {
                return;
            }
            SetPosition(playerRootDummy.transform.position);
            playerRootDummy.transform.localPosition = Vector3.zero;

        }

        /// <summary>
        /// Returns Vector3.zero when no pelvis bone was found, so shadows and markers fall back to
        /// the origin.
        /// </summary>
        public Vector3 GetFootStepPos()
        {
            return null == playerFootStep ? Vector3.zero : playerFootStep.transform.position;
        }

        /// <summary>
        /// Same as GetFootStepPos with the height dropped, for ground-plane distance checks.
        /// </summary>
        public Vector3 GetFootStepPos_YZero()
        {
            if (null == playerFootStep) return Vector3.zero;
            Vector3 vTemp = playerFootStep.transform.position;
            vTemp.y = 0f;
            return vTemp;
        }

        public void RepositionFootStep(bool bForce = false)
        {
            if (null == playerFootStep)
            {
                return;
            }

            Vector3 vTemp = playerFootStep.transform.position;
            // Height is dropped to 0 so that SetPosition recomputes it from the floor raycast
            // instead of keeping the pelvis height.
            vTemp.y = 0f;

            // Must run before the local offset is zeroed, because vTemp has to read the pelvis
            // world position while the animation offset is still applied.
            SetPosition(vTemp, bForce);
            playerFootStep.transform.localPosition = Vector3.zero;
            if (playerShadow != null && playerShadow.activeSelf)
            {
                // Both shadows get a fixed height here instead of going through
                // Utility.GetShadowPos as in UpdateShadow. The projector moves whether or not it
                // is active.
                playerShadow.transform.position = new Vector3(playerFootStep.transform.position.x, 0.9228525f, playerFootStep.transform.position.z);
            }
            if (playerShadowPJ != null)
            {
                playerShadowPJ.transform.position = new Vector3(playerFootStep.transform.position.x, 0.9228525f, playerFootStep.transform.position.z);
            }
            if (playerNameCard != null && playerNameCard.activeSelf)
            {
                playerNameCard.transform.position = new Vector3(playerFootStep.transform.position.x, playerNameCard.transform.position.y, playerFootStep.transform.position.z);
            }
            if(pitchBadRoot != null && pitchBadRoot.activeSelf)
            {
                pitchBadRoot.transform.position = new Vector3(playerFootStep.transform.position.x, pitchBadRoot.transform.position.y, playerFootStep.transform.position.z);
            }

            if (defenderBadRoot != null && defenderBadRoot.activeSelf)
            {
                defenderBadRoot.transform.position = new Vector3(playerFootStep.transform.position.x - 0.7f, defenderBadRoot.transform.position.y, playerFootStep.transform.position.z);
            }
        }

        /// <summary>
        /// 선수 타입에 따른 특수 모션으로 애니메이션 클립 교체.
        /// </summary>
        public void _SetSpecialMotion()
        {
            // Chooses a special-motion controller for this player and copies its clips into the
            // override controller. Batters fill the wait, ready and hit slots; pitchers fill the
            // throw, wait, throw_end and return slots. Tool mode also fills tagged slots. Other
            // roles run the key logic but replace no clip.
            string szSpecialMotionKey = string.Empty;

            // Requires playerBase.playerData to be set; the constructor's null check for it does
            // not protect this call.
            PlayerPartsData partsData = PlayerPartsTBL.GetData(playerBase.playerData.partsID);
            if(partsData == null)
            {
                return;
            }
            szSpecialMotionKey = partsData.szMotion;

            // A parts key that contains "P" is dropped for a batter, and one that contains "B" is
            // dropped for anyone else. This lets the fallback choose by handedness or delivery.
            if ((isBatter && szSpecialMotionKey.Contains("P")) || (!isBatter && szSpecialMotionKey.Contains("B")))
            {
                szSpecialMotionKey = string.Empty;
            }

            if (szSpecialMotionKey.Equals(string.Empty))
            {
                if (isBatter)
                {
                    // Only batters whose foreigner flag is 1 get a fallback, picked by isLeftHand;
                    // other batters keep the empty key.
                    if (playerBase.playerData.foreigner == 1)
                    {
                        szSpecialMotionKey = isLeftHand ? "Common/B00000002" : "Common/B00000001";
                    }
                }
                else
                {
                    // Non-batters fall back by pitcherHand. R_Over for players whose foreigner
                    // flag is not 1 leaves the key empty.
                    switch (playerBase.pitcherHand)
                    {
                        case PlayerPitcherHand.L_Side:
                            szSpecialMotionKey = "Common/P11000004";
                            break;
                        case PlayerPitcherHand.L_Under:
                            szSpecialMotionKey = "Common/P11000005";
                            break;
                        case PlayerPitcherHand.R_Side:
                            szSpecialMotionKey = "Common/P11000001";
                            break;
                        case PlayerPitcherHand.R_Under:
                            szSpecialMotionKey = "Common/P11000002";
                            break;
                        case PlayerPitcherHand.L_Over:
                            if (playerBase.playerData.foreigner == 1)
                            {
                                szSpecialMotionKey = "Common/P11000007";
                            }
                            else
                            {
                                szSpecialMotionKey = "Common/P_L";
                            }
                            break;
                        case PlayerPitcherHand.R_Over:
                            if (playerBase.playerData.foreigner == 1)
                            {
                                szSpecialMotionKey = "Common/P11000006";
                            }
                            break;
                    }
                }
            }

            // If the cache has no controller for the key, including the empty key, no clip is
            // replaced and the default motions stay.
            RuntimeAnimatorController rac = Instance.gameMgr.resourceCacheMgr.GetSpecialMotion(szSpecialMotionKey);
            if (null == rac) return;

            // Records which throw clips exist. throw_1 clips alone give 1 and throw_2 clips alone
            // give 2. One throw_1 clip plus one throw_2 clip gives 1 and then 0, so both slot
            // pairs are filled separately.
            int iPitcherMotionType = 0;
            AnimationClip[] acs = rac.animationClips;
            if (isPitcher)
            {
                foreach (AnimationClip ac in acs)
                {
                    if (ac.name.Contains("throw_1"))
                    {
                        iPitcherMotionType = 1;
                    }
                }
                foreach (AnimationClip ac in acs)
                {
                    if (ac.name.Contains("throw_2"))
                    {
                        iPitcherMotionType = iPitcherMotionType == 1 ? 0 : 2;
                    }
                }
            }

            /** 툴에서 모션 변경시 애니메이션 리소스 구분에 활용 */
            string motionTag = string.Empty;
            // The tag is the second underscore-separated part of the first override clip whose
            // second part parses as an integer. For example, a clip named P_7_x gives tag 7. It is
            // used only for tool-mode slot names.
            foreach (var item in myOverrideController.animationClips)
            {
                string[] key = item.name.Split('_');
                int tmp = 0;
                if (int.TryParse(key[1], out tmp))
                {
                    motionTag = key[1];
                    break;
                }
            }

            foreach (AnimationClip ac in acs)
            {
                if (isBatter)
                {
                    if (isLeftHand)
                    {
                        // Left-handed batters use only clips containing _L_, and right-handed
                        // batters skip them. Within a clip the checks run in the order wait,
                        // ready, hit, and the first match wins.
                        if (!ac.name.Contains("_L_")) continue;
                        if (ac.name.Contains("wait"))
                        {
                            Utility.ReplaceAnimationClip(this, animator, "B_L_wait", ac);
                        }
                        else if (ac.name.Contains("ready"))
                        {
                            Utility.ReplaceAnimationClip(this, animator, "B_L_ready", ac);
                        }
                        else if (ac.name.Contains("hit"))
                        {
                            Utility.ReplaceAnimationClip(this, animator, "B_L_hit", ac);
                        }

                        // In tool mode the same clip also fills the tagged slot; with tag 7 that
                        // is B_7_L_wait and so on.
                        if (bTool && !motionTag.Equals(string.Empty))
                        {
                            if (ac.name.Contains("wait"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_L_wait", motionTag), ac);
                            }
                            else if (ac.name.Contains("ready"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_L_ready", motionTag), ac);
                            }
                            else if (ac.name.Contains("hit"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_L_hit", motionTag), ac);
                            }
                        }
                    }
                    else
                    {
                        if (ac.name.Contains("_L_")) continue;
                        if (ac.name.Contains("wait"))
                        {
                            Utility.ReplaceAnimationClip(this, animator, "B_wait", ac);
                        }
                        else if (ac.name.Contains("ready"))
                        {
                            Utility.ReplaceAnimationClip(this, animator, "B_ready", ac);
                        }
                        else if (ac.name.Contains("hit"))
                        {
                            Utility.ReplaceAnimationClip(this, animator, "B_hit", ac);
                        }

                        if (bTool && !motionTag.Equals(string.Empty))
                        {
                            if (ac.name.Contains("wait"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_R_wait", motionTag), ac);
                            }
                            else if (ac.name.Contains("ready"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_R_ready", motionTag), ac);
                            }
                            else if (ac.name.Contains("hit"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, string.Format("B_{0}_R_hit", motionTag), ac);
                            }
                        }
                    }
                }
                else if (isPitcher)
                {
                    // Case 0 maps each throw and wait clip to its own slot. Cases 1 and 2 copy the
                    // single available throw clip and wait clip into both numbered slots.
                    switch(iPitcherMotionType)
                    {
                        case 0:
                            if (ac.name.Contains("throw_1"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, "P_throw_1", ac);
                            }
                            else if (ac.name.Contains("throw_2"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, "P_throw_2", ac);
                            }
                            else if (ac.name.Contains("wait_1"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, "P_wait_1", ac);
                            }
                            else if (ac.name.Contains("wait_2"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, "P_wait_2", ac);
                            }

                            if (bTool && !motionTag.Equals(string.Empty))
                            {
                                if (ac.name.Contains("throw_1"))
                                {
                                    Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_1", motionTag), ac);
                                }
                                else if (ac.name.Contains("throw_2"))
                                {
                                    Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_2", motionTag), ac);
                                }
                                else if (ac.name.Contains("wait_1"))
                                {
                                    Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_1", motionTag), ac);
                                }
                                else if (ac.name.Contains("wait_2"))
                                {
                                    Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_2", motionTag), ac);
                                }
                            }

                            break;
                        // Only throw_1 clips exist, so that clip fills both P_throw_1 and
                        // P_throw_2, and a wait_1 clip fills both wait slots.
                        case 1:
                            if (ac.name.Contains("throw_1"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, "P_throw_1", ac);
                                Utility.ReplaceAnimationClip(this, animator, "P_throw_2", ac);

                                if (bTool && !motionTag.Equals(string.Empty))
                                {
                                    if (ac.name.Contains("throw_1"))
                                    {
                                        Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_1", motionTag), ac);
                                    }
                                    else if (ac.name.Contains("throw_2"))
                                    {
                                        Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_2", motionTag), ac);
                                    }
                                }
                            }
                            else if (ac.name.Contains("wait_1"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, "P_wait_1", ac);
                                Utility.ReplaceAnimationClip(this, animator, "P_wait_2", ac);

                                if (bTool && !motionTag.Equals(string.Empty))
                                {
                                    if (ac.name.Contains("wait_1"))
                                    {
                                        Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_1", motionTag), ac);
                                    }
                                    else if (ac.name.Contains("wait_2"))
                                    {
                                        Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_2", motionTag), ac);
                                    }
                                }
                            }
                            break;
                        // Only throw_2 clips exist, so that clip fills both throw slots, and a
                        // wait_2 clip fills both wait slots.
                        case 2:
                            if (ac.name.Contains("throw_2"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, "P_throw_1", ac);
                                Utility.ReplaceAnimationClip(this, animator, "P_throw_2", ac);

                                if (bTool && !motionTag.Equals(string.Empty))
                                {
                                    if (ac.name.Contains("throw_1"))
                                    {
                                        Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_1", motionTag), ac);
                                    }
                                    else if (ac.name.Contains("throw_2"))
                                    {
                                        Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_2", motionTag), ac);
                                    }
                                }
                            }
                            else if (ac.name.Contains("wait_2"))
                            {
                                Utility.ReplaceAnimationClip(this, animator, "P_wait_1", ac);
                                Utility.ReplaceAnimationClip(this, animator, "P_wait_2", ac);

                                if (bTool && !motionTag.Equals(string.Empty))
                                {
                                    if (ac.name.Contains("wait_1"))
                                    {
                                        Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_1", motionTag), ac);
                                    }
                                    else if (ac.name.Contains("wait_2"))
                                    {
                                        Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_wait_2", motionTag), ac);
                                    }
                                }
                            }
                            break;
                    }


                    // Finishing and return clips are mapped for every pitcher motion type, outside
                    // the switch.
                    if (ac.name.Contains("throw_end"))
                    {
                        Utility.ReplaceAnimationClip(this, animator, "P_throw_end", ac);
                    }
                    else if (ac.name.Contains("return"))
                    {
                        Utility.ReplaceAnimationClip(this, animator, "P_return", ac);
                    }

                    if (bTool && !motionTag.Equals(string.Empty))
                    {
                        if (ac.name.Contains("throw_end"))
                        {
                            Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_throw_end", motionTag), ac);
                        }
                        else if (ac.name.Contains("return"))
                        {
                            Utility.ReplaceAnimationClip(this, animator, string.Format("P_{0}_R_return", motionTag), ac);
                        }
                    }
                }
            }
        }
        private void _SetStateMachine(bool bChangeMotion = false)
        {
            // The behaviour array is replaced on each call, so FindStateMachine sees the
            // behaviours of the current controller.
            stateMachine = animator.GetBehaviours<PlayerStateMachineBase>();
            if (stateMachine != null)
            {
                for (int i = 0; i < stateMachine.Length; ++i)
                {
                    stateMachine[i].Initialize(this);
                }
            }
        }

        /// <summary>
        /// Returns the first behaviour whose hash matches, or null. The cast to T throws
        /// InvalidCastException if that behaviour is another PlayerStateMachineBase type.
        /// </summary>
        public T FindStateMachine<T>(string hashName) where T : PlayerStateMachineBase
        {
            if (stateMachine != null)
            {
                for (int i = 0; i < stateMachine.Length; ++i)
                {
                    if (stateMachine[i].IsEqualHash(hashName))
                    {
                        return (T)stateMachine[i];
                    }
                }
            }
            return null;
        }

        public void IncPitchCount(int count = 1)
        {
            // Adds to playerBase, so the count is kept with the player data rather than with this
            // wrapper.
            playerBase.pitchCount += count;
        }

        public bool IsShowPitcherStaminaWarning(out int stamina)
        {
            stamina = 0;
            // Fires once per band. Continuing the example of 20 with section 10: stamina 15%
            // reports 20 and lowers the threshold to 10, so the next warning needs 10% or less.
            // Non-pitchers read 100% and never reach the test.
            if (StaminaRate * 100 <= nextShowStamina)
            {
                stamina = nextShowStamina;
                nextShowStamina -= (int)GameRuleTBL.GetData(GameRuleData.StaminaWarningSection);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Non-positive IDs are ignored. The first valid skill creates the SkillCaster, and later
        /// ones are appended to it.
        /// </summary>
        public void AddSkill(int skillID, bool isSkill)
        {
            if(0 < skillID)
            {
                if(skillCaster != null)
                {
                    skillCaster.AddSkill(skillID, isSkill); 
                }
                else
                {
                    skillCaster = new SkillCaster(skillID, isSkill);
                }
            }   
        }

        /// <summary> 라인업 데이터 초기화 </summary>
        public void ResetLineupData() { lineupData = new LineupData(playerBase); }


        /// <summary>
        /// Returns null unless the player has exactly one set entry. With that entry it returns a
        /// one-item list when the entry's effect is active, and null instead of an empty list
        /// otherwise.
        /// </summary>
        public List<int> GetSetEquipIDs()
        {
            if (playerBase == null)
                return null;

            //!< 셋트 장비 적용 개수를 체크할 필요가 있더먄 생각 해보자
            if (playerBase.equipment.setEquips.Count != 1)
                return null;

            List<int> lstSetEquip = new List<int>();
            for (int i = 0; i < playerBase.equipment.setEquips.Count; i++)
            {
                if (playerBase.equipment.setEquips[i].isEffect)
                    lstSetEquip.Add(playerBase.equipment.setEquips[i].setID);
            }

            return lstSetEquip != null && 0 < lstSetEquip.Count ? lstSetEquip : null;
        }

        #region TEST SET MOVE //! spot-light 에서 사용하는 타자,주자 타구 움직임 테스트 코드.
        /// <summary>
        /// State for the linear test move run inside Update.
        /// </summary>
        bool isTestMove = false;
        float moveTick = 0f;

        /// <summary>
        /// isEnd stops the move and clears the tick. Otherwise the move starts from srcPos, and the
        /// player turns to face the goal first.
        /// </summary>
        public void SetMove(Vector3 srcPos, Vector3 targetPos, bool isEnd = false)
        {
            if (isEnd)
            {
                isTestMove = false;
                moveTick = 0f;
            }
            else
            {
                startPos = srcPos;
                goalPos = targetPos;
                // reachTime grows with straight-line distance: 25 units gives 25 * 16 / 100 = 4
                // seconds, and 50 units gives 8.
                reachTime = Vector3.Distance(startPos, goalPos) * 16f / 100f;
                LookAt(goalPos);
                isTestMove = true;
            }
        }
        #endregion
    }
}
