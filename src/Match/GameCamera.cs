/*
 * Drives the in-field match camera. CameraSetter loads each camera type's table data at start and
 * applies its pose, field of view, clip planes and animation. GameCamera picks which type is
 * active, cycles the view, batter and pitcher choices and saves them to PlayerPrefs. On every
 * fixed step, unless locked, it aims, moves and zooms the camera for tracing action types and runs
 * the zoom shake. Initialize must succeed first, because the camera getter and most methods use
 * goCamera and cameraSetter directly.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace Match
{
	public class GameCamera
	{
		/// <summary>
		/// Seconds of shake left. Shake sets two cycles (0.3 s) and UpdateSkake counts it down.
		/// </summary>
		private float		shakeTime;

		protected GameObject goCamera { get; set; }
		protected GameObject goTarget { get; set; }
		public Camera camera { 
			get { return goCamera.GetComponent<Camera>(); } 
		}
		
		public CameraActionType 		actionType 		{ get; protected set; }
		public CameraType 				cameraType 		{ get; protected set; }
		protected CameraSetter 			cameraSetter 	{ get; set; }
		private SmoothLookAt 			_camLookAt 		{ get; set; }
		public bool 					isLock			{ get; private set; }
		/// <summary>
		/// False without a setter, and always false while the ball is a hit ball, whatever the
		/// camera data says.
		/// </summary>
		public bool 					isActiveName	{ get { return cameraSetter != null ? cameraSetter.isActiveName && gameMgr.ballMgr.ballType != BallType.HitBall : false; } }

		/// <summary>
		/// Adds the SmoothLookAt component on first access and reuses it afterwards.
		/// </summary>
		public SmoothLookAt camLookAt {
			get { 
				if (_camLookAt == null)
					_camLookAt = goCamera.AddComponent<SmoothLookAt>();
				return _camLookAt; 
			} 
		}

		//필드 수비 시점에서는 가끔 포수 팔이 보이면 안된다. 드라이브등.
		public bool isActiveCatcherArm{
			get { return cameraSetter != null ? cameraSetter.isActiveCatcherArm : false; }
		}
		private float 					originFov				{ get; set; }
		private Vector3					originPosition			{ get; set; }
		private Quaternion				originRotation			{ get; set; }
		public float					curCamTime				{ get; set; }

		
		private GameManager				gameMgr					{
			get {
				return Match.Instance.gameMgr;
			}
		}
		
		protected bool 					isTraceBall				{ get; set; }
		protected bool 					isAfterError 			{ get; set; }
		
		/// <summary>
		/// Look point kept between fixed steps. UpdateTraceCamera eases from it toward the new
		/// point, and SetAfterError snapshots it.
		/// </summary>
		private Vector3 				targetPos 				= Vector3.zero;
		/// <summary>
		/// Zero means no scripted move. SetMove fills it and ActiveCamera clears it.
		/// </summary>
		private Vector3 				movePos 				= Vector3.zero;
		public CameraType				curViewCamera			{ get; private set; }
		public CameraType				curBatterCamera			{ get; private set; }
		public CameraType				curPitcherCamera		{ get; private set; }
		public int						curCameraNO				{ get; private set; }
		
		/// <summary>
		/// Base zoom and move speed, re-rolled between GameGlobal's fovSpeedMin and fovSpeedMax
		/// each time SetTraceBall runs.
		/// </summary>
		private float 					fovSpeed 				= 5.0f;
		private float					shaKeCycletime			= 0.15f;
		
		private float					shake_intensity			= 20;
		private Vector3					targetAfterError		= Vector3.zero;
		// 기존 타겟에 15센치 정도 높였던 값을 여기에 명시해둬서, 이후 Lock 걸려있는 상황에서 Zoom 시연한 Start 버튼은 타겟 위치가 0,0,0 으로 나감
		// 이로 간이 참조 제한하여 방어 이 수치 정도를 디폴트 타겟으로 활용함
		const float						defaultTargetY			= 0.9f;

		/// <summary>
		/// Returns false if the InFieldCamera object or its Camera component is missing. Saved
		/// choices are cast back from PlayerPrefs as they are; the Active methods clamp them when
		/// they are used.
		/// </summary>
		public bool Initialize()
		{
			goCamera = GameObject.Find("InFieldCamera");
			if (null == goCamera)
			{
				Debug.LogError("[CAMERA] object find failed!");
				return false;
			}

			if (null == goCamera.GetComponent<Camera>())
			{
				Debug.LogError("[CAMERA] camera find failed!");
				return false;
			}

			isLock = false;
			cameraType = CameraType.None;

			cameraSetter = new CameraSetter();
			cameraSetter.Initialize(goCamera, CameraLevel._02 );

			curCamTime		= 0;
			
			curViewCamera = CameraType.AutoPlayCamera_01;
			curBatterCamera = CameraType.Batter_View_01;
			curPitcherCamera =CameraType.Pitcher_View_01;
			
			if (PlayerPrefs.HasKey("ViewCameraNumber"))
				curViewCamera = (CameraType)PlayerPrefs.GetInt("ViewCameraNumber");
			if (PlayerPrefs.HasKey("BatterCameraNumber"))
				curBatterCamera = (CameraType)PlayerPrefs.GetInt("BatterCameraNumber");
			if (PlayerPrefs.HasKey("PitcherCameraNumber"))
				curPitcherCamera = (CameraType)PlayerPrefs.GetInt("PitcherCameraNumber");
			
			return true;
		}

		public void Destroy()
		{
			goCamera = null;
			goTarget = null;

			if (cameraSetter != null)
			{
				cameraSetter.Destroy();
				cameraSetter = null;
			}
		}

		public GameObject GetCameraObj()
		{
			return goCamera;
		}


		public void SetLock(bool bLock)
		{
			isLock = bLock;
		}

		/// <summary>
		/// Each new target also resets the trace timer, re-rolls fovSpeed and leaves after-error
		/// mode.
		/// </summary>
		public void SetTarget(GameObject go, bool trace = false)
		{
			goTarget = go;

			SetTraceBall(trace);
			SetAfterError(false);
		}

		public void SetTraceBall(bool trace)
		{
			isTraceBall = trace;

			traceTime = 0;
			fovSpeed = UnityEngine.Random.Range(GameGlobal.Inst.fovSpeedMin, GameGlobal.Inst.fovSpeedMax);
		}

		/// <summary>
		/// Entering after-error mode snapshots the current look point, so the camera swings from it
		/// to the new target instead of snapping.
		/// </summary>
		public void SetAfterError(bool afterError)
		{
			isAfterError = afterError;

			if (isAfterError)
				targetAfterError = targetPos;
		}
		/// <summary>
		/// Needs goTarget set when unlocked. For a hit ball the camera does not trace, the height
		/// becomes half of moveCameraY, falling back to 0.9 if that would put the point above the
		/// camera.
		/// </summary>
		public void SetTargetPos()
		{
			if (!isLock)
			{
				targetPos = goTarget.transform.position;

				if (isTraceBall==false && gameMgr.ballMgr.ballType == BallType.HitBall) 
				{
					//노말카메라라면
					targetPos.y = GameGlobal.Inst.moveCameraY*0.5f;

					//카메라보다 높이 올라가는 경우가 발생하니 예외처리
					if(camera.transform.position.y < targetPos.y)targetPos.y = defaultTargetY;
				}

				goCamera.transform.LookAt(targetPos);
			}
		}
		/// <summary>
		/// Does nothing without current camera data. Passing null clears the SmoothLookAt target,
		/// which hands aiming back to UpdateTraceCamera.
		/// </summary>
		public void SetLookAt(GameObject go)
		{
			CameraData curCameraData = cameraSetter.curCameraData;
			if (curCameraData == null)
				return;

			camLookAt.camNo = curCameraData.no;
			camLookAt.SetTarget(go);
			camLookAt.SetOffset(curCameraData.offset);
			camLookAt.SetDamping(curCameraData.damping);
		}

		/// <summary>
		/// Keeps the camera's current x and takes y and z from the camera data as the move
		/// destination.
		/// </summary>
		public void SetMove() {
			CameraData curCameraData = cameraSetter.curCameraData;
			if (curCameraData == null)
				return;
			
			movePos = new Vector3( camera.transform.position.x, curCameraData.position.y, curCameraData.position.z );
		}
		public void Shake()
		{
			shakeTime = shaKeCycletime * 2;

			originFov = camera.fieldOfView;
			originPosition = goCamera.transform.position;
			originRotation = goCamera.transform.rotation;
		}

		/// <summary>
		/// Ignored while locked or when the type is already active, so calling again with the same
		/// type neither reapplies data nor changes the target. With a TraceTarget action, except on
		/// TraceCamera_02, SmoothLookAt follows the target; otherwise FixedUpdate traces it here.
		/// </summary>
		public void ActiveCamera(CameraType type, bool mirror = false, GameObject target = null)
		{
			if (isLock)
				return;

			if (cameraType == type)
				return;

			gameMgr.gameInfo.nextDirectionType = IngameDirectionType.Max; //setter쪽의 유휴카메라 실행 방지
				
			curCamTime			= 0;
			
			cameraType = type;
			actionType = cameraSetter.ApplyCamera(camera, cameraType, mirror);
			
			SetTarget(null);
			if (cameraType != CameraType.TraceCamera_02 && actionType == CameraActionType.TraceTarget) 
			{
				SetLookAt(target);
			}
			else {
				SetLookAt(null);
				SetTarget(target);
			}
			
			SetAfterError(false);
			movePos = Vector3.zero;
			
			gameMgr.playerMgr.ExceptActiveParts (E_PLAYER_POSITION.ePP_C);
		}
		
		/// <summary>
		/// Clamps the choice. Below the first auto camera it becomes AutoPlayCamera_01; at or past
		/// the last loaded one it becomes AutoPlayCamera_End, which GetCameraData maps to the last
		/// list entry. With 3 loaded auto cameras, AutoPlayCamera_01 + 2 and higher turn into End.
		/// </summary>
		public void ActiveViewCamera() 
		{			
			if (CameraType.AutoPlayCamera_01 > curViewCamera )
			{
				curViewCamera = CameraType.AutoPlayCamera_01;
			}
			else if( (CameraType.AutoPlayCamera_01 + cameraSetter.autoCamCount - 1) <= curViewCamera )
			{
				curViewCamera = CameraType.AutoPlayCamera_End;
			}
			
			ActiveCamera(curViewCamera);
			
			curCameraNO = (int)curViewCamera - (int)CameraType.AutoPlayCamera_01;

			PlayerPrefs.SetInt("ViewCameraNumber", (int)curViewCamera);
		}

		/// <summary>
		/// Wraps from End back to AutoPlayCamera_01. A step past the last loaded camera is turned
		/// into End by ActiveViewCamera.
		/// </summary>
		public CameraType NextViewCamera() {

			if (curViewCamera != CameraType.AutoPlayCamera_End)
			{
				++curViewCamera;
			}		
			else
			{
				curViewCamera = CameraType.AutoPlayCamera_01;
			}

			ActiveViewCamera();

			return curViewCamera;
		}

		/// <summary>
		/// Any value outside Batter_View_01 to Batter_View_03, including the step past _03 from
		/// NextBatterCamera, is reset to _01, so the views cycle. The pitcher views work the same
		/// way.
		/// </summary>
		public void ActiveBatterCamera(bool mirror) {

			if (CameraType.Batter_View_01 > curBatterCamera || CameraType.Batter_View_03 < curBatterCamera) {				
				curBatterCamera = CameraType.Batter_View_01;
			}

			ActiveCamera(curBatterCamera, mirror);

			curCameraNO = (int)curBatterCamera - (int)CameraType.Batter_View_01;

			PlayerPrefs.SetInt("BatterCameraNumber", (int)curBatterCamera);
		}

		public CameraType NextBatterCamera(bool mirror) {
			
			++curBatterCamera;
			
			ActiveBatterCamera(mirror);
			
			return curBatterCamera;
		}
				
		public void ActivePitcherCamera() {
			
			if (CameraType.Pitcher_View_01 > curPitcherCamera || CameraType.Pitcher_View_03 < curPitcherCamera) {				
				curPitcherCamera = CameraType.Pitcher_View_01;
			}
			ActiveCamera(curPitcherCamera);
			
			curCameraNO = (int)curPitcherCamera - (int)CameraType.Pitcher_View_01;
			
			PlayerPrefs.SetInt("PitcherCameraNumber", (int)curPitcherCamera);
		}
		
		public CameraType NextPitcherCamera() 
		{			
			++curPitcherCamera;
			
			ActivePitcherCamera();
			
			return curPitcherCamera;
		}
		
		/// <summary>
		/// Swaps in the type's data without moving the camera or checking the lock or current type,
		/// and forces names and the catcher arm visible. It requires data for the type, because
		/// curCameraData.action is read directly.
		/// </summary>
		public void OnHitCamera(CameraType type)
		{
			cameraType = type;
			
			cameraSetter.ApplyCamera(cameraType);
			cameraSetter.isActiveName 		= true;
			cameraSetter.isActiveCatcherArm = true;
			actionType = cameraSetter.curCameraData.action;
			
			
			gameMgr.playerMgr.ExceptActiveParts (E_PLAYER_POSITION.ePP_C);
		}
		
		
		/// <summary>
		/// In every other case, switches to TraceCamera_02 on the ball and aims at it at once.
		/// </summary>
		public void CheckDefenderCamera( bool overrun)
		{
			// 이미 주자 추적시점이면 true
			if (cameraType == CameraType.TraceCamera_01 || cameraType == CameraType.TraceCamera_02)
				return;
			
			// 타자만 추적할 경우  true
			if( overrun == false && actionType == CameraActionType.BatterLink )
				return;
			
			ActiveCamera(CameraType.TraceCamera_02);
			SetTarget( gameMgr.ballMgr.ballObject, false);
			SetTargetPos();
		}
		
		
		public void Update()
		{
		}

		float traceTime;
		/// <summary>
		/// curCamTime keeps counting while locked; tracing and shake run only when unlocked.
		/// </summary>
		public void FixedUpdate()
		{			
			curCamTime += Time.fixedDeltaTime;
			
			if (!isLock )
			{
				switch (actionType) {
				case CameraActionType.TraceTarget:
				case CameraActionType.TraceHit:
				case CameraActionType.TraceHomerun:
				case CameraActionType.BatterLink:
					UpdateTraceCamera();
					break;
				} //switch
				
				UpdateSkake();
			} //if
		} //fixedupate

		/// <summary>
		/// Triangle wave over the time left: val rises from 0 to 0.075 and back each 0.15 s cycle,
		/// adding up to 1.5 degrees. At 0.225 s left, 0.225 % 0.15 is 0.075, so the FOV is origin +
		/// 1.5. Inside FixedUpdate, Time.deltaTime reports the fixed step.
		/// </summary>
		public void UpdateSkake()
		{
			if (shakeTime <= 0)
				return;
			
			shakeTime -= Time.deltaTime;
			
			float val = shaKeCycletime* 0.5f - Mathf.Abs(shakeTime % shaKeCycletime - (shaKeCycletime * 0.5f));
			camera.fieldOfView = originFov + val * shake_intensity;
		}
		
		/// <summary>
		/// Zooms in as the target moves away from the field origin on the ground plane. tDelta maps
		/// 8 to 100 m onto 0 to 1, and the goal FOV runs from maxFov down to minFov, so 54 m gives
		/// the midpoint. TraceCamera_01 uses the attack range and 3 extra speed.
		/// </summary>
		void UpdateFOV()
		{	
			if (isTraceBall)
				return;

			float minDist = 8.0f;

			Vector3 tempTargetPos = targetPos;
			tempTargetPos.y = 0.0f;

			float tDelta = (tempTargetPos.magnitude - minDist) / 92.0f;
			if (tDelta < 0.0f) tDelta = 0.0f;
			if (tDelta > 1.0f) tDelta = 1.0f;

			float distance = Vector3.Distance( camera.transform.position, tempTargetPos );

			float extraSpeed = cameraType == CameraType.TraceCamera_01 ? 3.0f : 0.0f;

			// 추가 줌인
			float minFov = cameraType == CameraType.TraceCamera_01 ? GameGlobal.Inst.fovAttackMin : GameGlobal.Inst.fovDefenseMin;
			float maxFov = cameraType == CameraType.TraceCamera_01 ? GameGlobal.Inst.fovAttackMax : GameGlobal.Inst.fovDefenseMax;

			float maxDistanceDelta = Time.fixedDeltaTime * (fovSpeed + extraSpeed) + distance * 0.0002f;					
			camera.fieldOfView = Mathf.MoveTowards ( camera.fieldOfView, maxFov - (maxFov - minFov) * tDelta , maxDistanceDelta );
		}		
				
		/// <summary>
		/// Builds the new look point in tempTargetPos by target kind, may move the camera, then
		/// stores and looks at the point and adjusts the FOV. When SmoothLookAt has a target it
		/// does the aiming, so only targetPos is recorded.
		/// </summary>
		void UpdateTraceCamera()
		{
			if (camLookAt.target != null) {
				targetPos = camLookAt.target.position + camLookAt.offset;
				return;
			}

			if (goTarget == null)
				return;
			
			traceTime+=Time.fixedDeltaTime;

			Vector3 tempTargetPos = targetPos;
			
			if (gameMgr.ballMgr.ballObject == goTarget) 
			{
				if( actionType == CameraActionType.TraceHomerun )
				{
					tempTargetPos = goTarget.transform.position;
				}
				else if( actionType == CameraActionType.BatterLink )
				{
					Vector3 batterPos = goTarget.transform.position;
					// Height is scaled to 70% with 0.9 as the floor, then changed by at most 0.5
					// per step from the last look height.
					batterPos.y = Mathf.Max(batterPos.y*0.7f, defaultTargetY);
					
					batterPos.y = Mathf.MoveTowards(tempTargetPos.y, batterPos.y, 0.5f );
					
					tempTargetPos = batterPos;
					
					batterPos -= goCamera.transform.position;
					batterPos.y = 0;
					
					float distance = batterPos.magnitude;
					float limitAngleX = Singleton<GameGlobal>.Inst.limitAngleX;
					// Caps the height so the camera looks up no more than limitAngleX. At 20 m and
					// 30 degrees from a camera at y 2, that allows about 13.5.
					float maxTargetPosY = distance * Mathf.Tan(limitAngleX * Mathf.Deg2Rad) + goCamera.transform.position.y;
					
					if( maxTargetPosY < tempTargetPos.y )
						tempTargetPos.y = maxTargetPosY;
				}
				else if (isTraceBall)
				{
					Vector3 ballPos = goTarget.transform.position;
					ballPos.y = Mathf.Max(ballPos.y*0.7f, defaultTargetY);
					
					ballPos.y = Mathf.MoveTowards(tempTargetPos.y, ballPos.y, 0.5f );
					
					tempTargetPos = ballPos;
					
					ballPos -= goCamera.transform.position;
					ballPos.y = 0;
					
					float distance = ballPos.magnitude;
					float limitAngleX = Singleton<GameGlobal>.Inst.limitAngleX;
					float maxTargetPosY = distance * Mathf.Tan(limitAngleX * Mathf.Deg2Rad) + goCamera.transform.position.y;
					
					if( maxTargetPosY < tempTargetPos.y )
						tempTargetPos.y = maxTargetPosY;
				}
				else if (gameMgr.ballMgr.ballType == BallType.HitBall)
				{
					// This local shadows the field; below it, targetPos again means the previous
					// step's look point.
					Vector3 targetPos = Vector3.zero;

					// 홈런일 경우, 포수 1.5미터 근방에서 카메라 흔들림이 있어 코드 수정 ( 21.02.26 )
					if(gameMgr.gameInfo.hitResult == HitResult.Homerun || gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
					{
						targetPos = gameMgr.ballMgr.ballPhysics.GetImpactPosition(0);
					}
					else
					{
						targetPos = gameMgr.defenseAIMgr.CatcherTarget_For_Camera;	
					}

					if( actionType == CameraActionType.TraceHit)
					{
						targetPos.y = Mathf.Max(targetPos.y*0.7f, defaultTargetY);
						// The allowed step grows with traceTime relative to the ball's impact
						// time, so the look point catches up faster as the flight goes on.
						tempTargetPos = Vector3.MoveTowards(tempTargetPos, targetPos, traceTime*1.4f/gameMgr.ballMgr.ballPhysics.GetImpactTime(0));
					}
					else		// 일반 시점일 경우
					{
						targetPos.y = Mathf.Max(targetPos.y, defaultTargetY);
						tempTargetPos = targetPos;
					}
				} 
				else 
				{
					// Any other ball state follows the ball at 0.9 height, up to 0.7 per step. A
					// target that is not the ball moves up to 0.3 per step.
					Vector3 ballPos = goTarget.transform.position;
					ballPos.y = defaultTargetY;
					tempTargetPos = Vector3.MoveTowards(tempTargetPos, ballPos, 0.7f);
				}
			}
			else 
			{
				Vector3 pos = goTarget.transform.position;
				pos.y = Mathf.Max(pos.y, defaultTargetY);
				tempTargetPos = Vector3.MoveTowards(tempTargetPos, pos, 0.3f);
			}
			
			// Rotates the camera data offset so its forward axis points from the batter toward the
			// previous look point, then places it around the batter with y at least 1 and moves up
			// to 0.15 per step.
			if( actionType == CameraActionType.BatterLink )
			{
				//링크일 경우에만 타자의 시점을 따른다.
				Vector3 batterPivot = gameMgr.attackTeam.curBatter.GetPosition();
				batterPivot.y = cameraSetter.curCameraData.position.y;
				
				Vector3 tempPosition = Quaternion.FromToRotation(Vector3.forward, targetPos - batterPivot ) * cameraSetter.curCameraData.position;
				
				if( tempPosition.y < 1.0f)
					tempPosition.y = 1.0f;
				
				tempPosition.x += gameMgr.attackTeam.curBatter.GetPosition().x;
				tempPosition.z += gameMgr.attackTeam.curBatter.GetPosition().z;
				
				camera.transform.position = Vector3.MoveTowards( camera.transform.position, tempPosition, 0.15f);
			}
			else if( isTraceBall == false
			         && movePos != Vector3.zero ) {
				Vector3 tempTarget = targetPos;
				tempTarget.y = 0.0f;

				float distance = Vector3.Distance( camera.transform.position, tempTarget);
				float extraSpeed = cameraType == CameraType.TraceCamera_01 ? 3.0f : 0.0f;
				float maxDistanceDelta = Time.fixedDeltaTime * (fovSpeed + extraSpeed) + distance * 0.0002f;	
				
				camera.transform.position = Vector3.MoveTowards(camera.transform.position, movePos, maxDistanceDelta );
			}
			
			
			targetPos = tempTargetPos;
			
			if (isAfterError) {			
				// Each step is fixedDeltaTime times the remaining gap, so it covers that fraction
				// of the gap, 2% at 0.02 s, easing in from the snapshot.
				targetAfterError = Vector3.MoveTowards(targetAfterError, targetPos, Time.fixedDeltaTime * Vector3.Distance( targetAfterError, targetPos));
				goCamera.transform.LookAt(targetAfterError);
			} 
			else {
				goCamera.transform.LookAt(targetPos);
			}			
			
			if( actionType != CameraActionType.BatterLink )
			{
				UpdateFOV();
			}
		}		
		
		/// <summary>
		/// Holds each camera type's table data and applies it to the Unity camera. Auto-play
		/// cameras live in an ordered list, the others in an array indexed by type.
		/// </summary>
		public class CameraSetter
		{
			private ICameraData[]				camData;
			private List<ICameraData>			autoCamData;
			private CameraLevel					camLevel	= CameraLevel._02;
			
			public CameraData curCameraData		{ get; private set; }

			public bool isActiveName			{ get; set; }
			public bool isActiveCatcherArm		{ get; set; }
			public int autoCamCount				{ get { return autoCamData.Count; } }

			/// <summary>
			/// Types with several rows are wrapped in CameraDataEx; single rows are stored as they
			/// are. Auto types 01 to 11 are appended only when they have rows, and GetCameraData
			/// assumes list order matches the enum offset. Each named clip is loaded once from
			/// Resources/Camera into the Animation component, which is added if absent.
			/// </summary>
			public void Initialize(GameObject camera, CameraLevel level)
			{
				camData		= new ICameraData[(int)CameraType.Max];
				autoCamData	= new List<ICameraData>();
				camLevel	= level;

				Animation animation = camera.GetComponent<Animation>();
				if (null == animation)
					animation = camera.AddComponent<Animation>();
				
				List<CameraData> list = new List<CameraData>();				
				for (int i = 0; i < (int)CameraType.Max; ++i) {
					if (!CameraDataTBL.GatherFromTBL((CameraType)i, camLevel, list ))
						continue;
										
					if ((int)CameraType.AutoPlayCamera_01 <= i && i <= (int)CameraType.AutoPlayCamera_11 ) {
						if (1 < list.Count) {
							autoCamData.Add(new CameraDataEx(list));
						}
						else {
							autoCamData.Add(list[0]);
						}
					}
					else {
						if (1 < list.Count) {						
							camData[i] = new CameraDataEx(list);						
						}
						else {						
							camData[i] = list[0];						
						}
					}

					foreach (CameraData camData in list) 
					{
						if (!string.IsNullOrEmpty(camData.animationClip) && null == animation.GetClip(camData.animationClip) )
						{
							AnimationClip clip = Resources.Load(string.Format("Camera/{0}", camData.animationClip)) as AnimationClip;
							if (null != clip)
								animation.AddClip(clip, camData.animationClip);
						}
					}
				}
			}

			public void Destroy()
			{
				camData = null;
			}

			public void ApplyCamera(CameraType camType)
			{
				curCameraData = GetCameraData(camType);
			}

			/// <summary>
			/// Mirroring negates the x position and the y rotation to flip the view left to right.
			/// Without data the camera is left untouched and None is returned.
			/// </summary>
			public CameraActionType ApplyCamera(Camera camera, CameraType camType, bool mirror)
			{
				curCameraData = GetCameraData(camType);
				if (curCameraData == null)
					return CameraActionType.None;

				if (mirror) {
					camera.transform.localPosition = new Vector3(-curCameraData.position.x, curCameraData.position.y, curCameraData.position.z);
					camera.transform.localEulerAngles = new Vector3(curCameraData.rotation.x, -curCameraData.rotation.y, curCameraData.rotation.z);
				}
				else {
					camera.transform.localPosition = curCameraData.position;
					camera.transform.localEulerAngles = curCameraData.rotation;
				}
				
				camera.fieldOfView = curCameraData.fov;
				camera.nearClipPlane = curCameraData.near;
				camera.farClipPlane = curCameraData.far;
				
				isActiveName = curCameraData.activeName;
				isActiveCatcherArm = curCameraData.activeCatcherArm;
				
				if (!string.IsNullOrEmpty(curCameraData.animationClip)) {
					camera.gameObject.GetComponent<Animation>().Play(curCameraData.animationClip);
				} else {
					camera.gameObject.GetComponent<Animation>().Stop();
				}
				
				return curCameraData.action;
			}

			/// <summary>
			/// AutoPlayCamera_End maps to the last loaded auto camera. Other auto types index by
			/// their offset from AutoPlayCamera_01; all other types read the array, whose empty
			/// slots give null.
			/// </summary>
			private CameraData GetCameraData(CameraType camType)
			{
				ICameraData data = null;
				if (CameraType.AutoPlayCamera_01 <= camType && camType < CameraType.AutoPlayCamera_End) {
					data = autoCamData[(int)camType - (int)CameraType.AutoPlayCamera_01];
				}
				else if(camType == CameraType.AutoPlayCamera_End) 
				{
					data = autoCamData[autoCamData.Count-1];
				}
				else {
					data = camData[(int)camType];
				}

				if (data == null)
					return null;

				return data.getData;
			}

			private void OnActiveName(bool active)
			{
			}

		} //class CameraSetter
	} //class GameCamera
}
