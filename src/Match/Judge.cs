/*
 * Drives one umpire model. Initialize attaches the animator, the parameter wrapper and the
 * head-look component. After that, the match code calls SetTurnResult for pitch calls, SetOut for
 * base calls, Reset to clear poses, and Update each frame to follow the ball. The last call and
 * the last out result can be read back even when no animator exists.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 심판 한 명 (주심, 1/2/3루심). 애니메이터 파라미터로 판정 동작(스트라이크/볼 콜, 아웃/세이프)을 낸다.
    /// </summary>
    public class Judge
    {
        public E_PLAYER_POSITION judgeRole { get; private set; }
        public GameObject judgeObject { get; private set; }
        public Animator animator { get; private set; }
        public PlayerAnimatorParameterManager parameter { get; private set; }
        public bool isHomeTeam { get; private set; }

        // 루심이 공을 눈으로 좇는다 (켜져 있을 때)
        public AIHeadLookAt HeadLookComponent { get; private set; }

        // 마지막 판정
        public TurnResult lastCall { get; private set; }
        /// <summary>
        /// lastCall and lastOut are set before the animator check, so they hold the latest decision
        /// even without an animator.
        /// </summary>
        public bool lastOut { get; private set; }

        public void Initialize(E_PLAYER_POSITION role, GameObject go, bool homeTeam)
        {
            judgeRole = role;
            judgeObject = go;
            isHomeTeam = homeTeam;
            // A missing Animator is added, so later parameter calls have a target whenever the
            // object exists.
            animator = (go != null) ? go.GetComponent<Animator>() : null;
            if (animator == null && go != null)
                animator = go.AddComponent<Animator>();
            parameter = new PlayerAnimatorParameterManager(animator);

            if (animator != null)
            {
                // Each judge state behaviour on the controller receives a reference to this judge,
                // so animation states can read it.
                foreach (JudgeStateMachineBase state in animator.GetBehaviours<JudgeStateMachineBase>())
                    state.Initialize(this);
            }

            if (go != null)
            {
                // The object is placed at its role's default spot when it is created.
                go.transform.position = Utility.GetDefaultPosition(role);
                HeadLookComponent = go.GetComponent<AIHeadLookAt>();
                // The head-look component is added if absent, so HeadLookComponent is non-null
                // whenever the object exists.
                if (HeadLookComponent == null)
                    HeadLookComponent = go.AddComponent<AIHeadLookAt>();
            }
            // Reset(true) clears the pose flags and moves the object to its default spot again.
            Reset(true);
        }

        /// <summary>
        /// 제자리에 서서 홈 쪽을 본다
        /// </summary>
        public void SetDefaultPosition()
        {
            if (judgeObject == null)
                return;
            Vector3 pos = Utility.GetDefaultPosition(judgeRole);
            judgeObject.transform.position = pos;
            // Faces the world origin. y is zeroed so the umpire turns only around the vertical
            // axis.
            Vector3 dir = Vector3.zero - pos;
            dir.y = 0.0f;
            // Rotation is skipped when the spot is at or directly above the origin, because
            // LookRotation needs a non-zero direction.
            if (dir.sqrMagnitude > 0.0001f)
                judgeObject.transform.rotation = Quaternion.LookRotation(dir.normalized);
            // A head weight of 0 stops the ball-following look until Update raises it again.
            if (HeadLookComponent != null)
                HeadLookComponent.SetWeight(0.0f);
        }

        /// <summary>
        /// 매 프레임 : 시선이 켜져 있으면 움직이는 공을 본다
        /// </summary>
        public void Update()
        {
            // A disabled component means no following. While it is enabled, the weight is set to 1
            // every frame, which overrides the 0 set by SetDefaultPosition.
            if (HeadLookComponent == null || !HeadLookComponent.enabled)
                return;
            GameManager gameMgr = Instance.gameMgr;
            if (gameMgr == null || gameMgr.ballMgr == null || gameMgr.ballMgr.ballObject == null)
                return;
            // The target is updated every frame so the gaze follows the moving ball.
            HeadLookComponent.TargetPos = gameMgr.ballMgr.ballObject.transform.position;
            HeadLookComponent.SetWeight(1.0f);
        }

        /// <summary>
        /// 판정 자세를 풀고 제자리로 (bForce 면 위치도 처음으로)
        /// </summary>
        public void Reset(bool bForce)
        {
            lastCall = TurnResult.None;
            lastOut = false;
            if (animator == null)
                return;
            // All three flags are cleared so the next call starts from neutral. The parameter
            // names are the enum member names.
            parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bOut.ToString(), 0);
            parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bCompete.ToString(), 0);
            if (bForce && judgeObject != null)
                judgeObject.transform.position = Utility.GetDefaultPosition(judgeRole);
        }

        /// <summary>
        /// 베이스의 아웃/세이프 판정 동작 (접전이면 크게)
        /// </summary>
        public void SetOut(bool bOut, bool isCompete)
        {
            lastOut = bOut;
            if (animator == null)
                return;
            parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bOut.ToString(), bOut ? 1 : 0);
            parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bCompete.ToString(), isCompete ? 1 : 0);
            // bThrow is cleared before the tJudge trigger, so the judgement animation plays with
            // the new out and close-play flags.
            parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), 0);
            parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tJudge.ToString(), true);
        }

        /// <summary>
        /// 투구 판정 콜 (스트라이크, 볼, 삼진, 볼넷...)
        /// </summary>
        public void SetTurnResult(TurnResult result)
        {
            lastCall = result;
            if (animator == null)
                return;
            // The TurnResult value is passed as its integer, so the animator's conditions depend
            // on the enum order.
            parameter.SetParameterINT(E_PARAMETER_JUDGE.nTurnResult.ToString(), (int)result);
            parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tCall.ToString(), true);
        }
    }
}
