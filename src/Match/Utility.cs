/*
 * Static helpers for the match simulation cover several areas: strike-zone and field geometry
 * (base, fielder, umpire, coach and dugout positions), and ray and sphere casts against the
 * VisCollision layer that judge floor, fence and ball contact. They also provide stat-to-value
 * interpolation through CalcStatus, throw-time estimates, and random picks of inning-end motions.
 * The strike-zone rect is shared static state: CalcStrikeZone overwrites it from game config, and
 * GetPitchCourse and CheckStrikeZone read it, so they see the built-in defaults until it runs.
 * Most helpers read table classes and the global Instance or GameGlobal managers at call time, so
 * those must be loaded first. GetInningEndEmotionType produces the emotion type that the motion
 * pickers turn into candidate lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Match
{
	public static class Utility
	{
		// 게임 오브젝트 지우기 (없으면 그냥 둔다)
		static public void Destroy(UnityEngine.Object obj)
		{
			// The null test lets callers pass missing references without guarding; Unity's
			// overloaded != also treats an already destroyed object as null, so destroying the
			// same object twice is harmless.
			if (obj != null) UnityEngine.Object.Destroy(obj);
		}

		static public void DestroyImmediate(UnityEngine.Object obj)
		{
			// Same guard as Destroy, but Unity removes the object at once instead of at the end of
			// the frame.
			if (obj != null) UnityEngine.Object.DestroyImmediate(obj);
		}

		static public void Swap<T>(ref T lhs, ref T rhs)
		{
			// Both arguments are passed by ref, so this works for value and reference types alike;
			// swapping a variable with itself leaves it unchanged.
			T temp = lhs;
			lhs = rhs;
			rhs = temp;
		}
		//------------------------------------------------------------------------
		// 스트라이크 존 계산
		//------------------------------------------------------------------------
		public static Vector3 strikeZoneCenter = new Vector3(0, 0.72f, 0);
		/// <summary>
		/// In field units x runs from -0.275 to 0.275 and y from 0.42 to 1.02; strikeZoneCenter's
		/// 0.72 is the midpoint 0.42 + 0.6 / 2, and both stay at these values until CalcStrikeZone
		/// replaces them.
		/// </summary>
		public static Rect strikeZoneSize = new Rect(-0.275f, 0.42f, 0.55f, 0.6f);

		/// <summary>
		/// Rebuilds both shared zone values from config; it must run before GetPitchCourse or
		/// CheckStrikeZone if they are to use the configured size.
		/// </summary>
		public static void CalcStrikeZone()
		{
			float width = GameConfigTBL.GetData(GameConfigType.StrikeZoneWidth);
			float height = GameConfigTBL.GetData(GameConfigType.StrikeZoneHeight);
			float baseHeight = GameConfigTBL.GetData(GameConfigType.StrikeZonePosY);

			// Example: baseHeight 0.42, height 0.6 and width 0.55 give centre y 0.72 and a rect
			// spanning x -0.275 to 0.275 and y 0.42 to 1.02, always centred on x = 0.
			strikeZoneCenter = new Vector3(0, baseHeight+height * 0.5f, 0);
			strikeZoneSize = new Rect( -width * 0.5f, baseHeight, width, height);
		}

		/// <summary>
		/// Splits the zone into a 3x3 grid and returns the cell holding pos; every test has an else
		/// branch, so points outside the zone land in the nearest edge cell, e.g. a very high pitch
		/// still reads as one of the Up courses.
		/// </summary>
		public static PitchCourse GetPitchCourse( Vector2 pos )
		{
			// x :
			float x1 = strikeZoneSize.xMin + ( strikeZoneSize.xMax - strikeZoneSize.xMin ) / 3;
			// x1 and x2 are the one-third and two-thirds lines; with the default rect of width
			// 0.55 they are about -0.0917 and 0.0917.
			float x2 = strikeZoneSize.xMax - ( strikeZoneSize.xMax - strikeZoneSize.xMin ) / 3;

			// y :
			float y1 = strikeZoneSize.yMax - ( strikeZoneSize.yMax - strikeZoneSize.yMin ) / 3;
			// y1 is the upper third line and y2 the lower; the default y range 0.42 to 1.02 gives
			// y1 = 0.82 and y2 = 0.62.
			float y2 = strikeZoneSize.yMin + ( strikeZoneSize.yMax - strikeZoneSize.yMin ) / 3;

			// The comparisons are strict, so a point exactly on a line goes to the lower row or
			// the column to its right; pos.y = 0.82 with the defaults is Middle, and pos.x = x1 is
			// the centre column.
			if( y1  < pos.y ) { // UP
				if( pos.x < x1 ) {
					return PitchCourse.LeftUp;
				} else if( pos.x < x2 ) {
					return PitchCourse.Up;
				} else {
					return PitchCourse.RightUp;
				}
			} else if( y2  < pos.y ) { // Middle
				if( pos.x < x1 ) {
					return PitchCourse.Left;
				} else if( pos.x < x2 ) {
					return PitchCourse.Center;
				} else {
					return PitchCourse.Right;
				}
			} else { // Bottom
				if( pos.x < x1 ) {
					return PitchCourse.LeftDown;
				} else if( pos.x < x2 ) {
					return PitchCourse.Down;
				} else {
					return PitchCourse.RightDown;
				}
			}
		}
		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		public static Vector3 GetDefaultPosition(E_PLAYER_POSITION ePosition, bool bLeft = false)
		{
			// Positions not listed in the switch fall to the default branch and return the origin.
			Vector3 v3Pos = Vector3.zero;

			switch (ePosition)
			{
			case E_PLAYER_POSITION.ePP_BATTER:
				// The batter stands 0.75 to the negative-x side of home unless bLeft, which
				// mirrors the spot to +0.75.
				if( bLeft == false )
					v3Pos = new Vector3(-0.75f, 0f, 0.0f);
				else
					v3Pos = new Vector3(0.75f, 0f, 0.0f);
				break;
			case E_PLAYER_POSITION.ePP_P:
			{
				// The formation comes from the stadium id and the default formation id in the AI
				// defense constants; the table must hold an entry for that pair, because data is
				// dereferenced directly.
				FormationData data = DefenseFormationTBL.GetFormationData_ByGroupID(Instance.dataMgr.setInfo.stadiumID, (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID));
				// The position array is indexed by enum value minus one, so the fielder enum
				// values must start at 1 and follow the array's order.
				v3Pos = data.position[(int)ePosition-1];
				// The pitcher keeps the formation's x and z, but its height is fixed at 0.23,
				// while the other fielders keep the table's y.
				v3Pos.y = 0.23f;
				break;
			}
			case E_PLAYER_POSITION.ePP_C:
			case E_PLAYER_POSITION.ePP_1B:
			case E_PLAYER_POSITION.ePP_2B:
			case E_PLAYER_POSITION.ePP_3B:
			case E_PLAYER_POSITION.ePP_SS:
			case E_PLAYER_POSITION.ePP_LF:
			case E_PLAYER_POSITION.ePP_CF:
			case E_PLAYER_POSITION.ePP_RF:
			{
				FormationData data = DefenseFormationTBL.GetFormationData_ByGroupID(Instance.dataMgr.setInfo.stadiumID, (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID));
				v3Pos = data.position[(int)ePosition-1];
				break;
			}
			// Runners start exactly on their base, taken from GetBasePos.
			case E_PLAYER_POSITION.ePP_RUNNER_1B:
				v3Pos = GetBasePos(BaseType.Base_1);
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_2B:
				v3Pos = GetBasePos(BaseType.Base_2);
				break;
			case E_PLAYER_POSITION.ePP_RUNNER_3B:
				v3Pos = GetBasePos(BaseType.Base_3);
				break;
				
			// Umpires and base coaches use fixed world spots; the first- and third-side entries
			// are mirror images in x.
			case E_PLAYER_POSITION.ePP_JUDGE_H:
				v3Pos = new Vector3(0, 0, -2.6f);
				break;
				
			case E_PLAYER_POSITION.ePP_JUDGE_1B:
				v3Pos = new Vector3(23.5f,0f,20.5f);
				break;
				
			case E_PLAYER_POSITION.ePP_JUDGE_2B:
				v3Pos = new Vector3(6f,0f,42f);
				break;
				
			case E_PLAYER_POSITION.ePP_JUDGE_3B:
				v3Pos = new Vector3(-23.5f,0f,20.5f);
				break;
				
			case E_PLAYER_POSITION.ePP_COACH_1B:
				v3Pos = new Vector3(20.0f,0f,15f);
				break;
				
			case E_PLAYER_POSITION.ePP_COACH_3B:
				v3Pos = new Vector3(-20.0f,0f,15f);
				break;
			default:
				break;
			}
			return v3Pos;

		}
		/// <summary>
		/// The result is true when the stadium record's home value is 0, false for any other value,
		/// and also true when no record is found, so the 1B side is the fallback.
		/// </summary>
		public static bool IsHomeDugOut1B()	//	홈팀이 1루 더그아웃
		{
			StadiumData data = StadiumTBL.GetData(Instance.dataMgr.setInfo.stadiumID);
			if(data != null)
			{
				if(data.home == 0)
					return true;
				return false;
			}
			return true;

		}

		/// <summary>
		/// Keeps x and z and swaps in a fixed height, so the shadow tracks the object over the
		/// ground but never rises with it.
		/// </summary>
		public static Vector3 GetShadowPos(Vector3 pos)
		{
			return new Vector3(pos.x, 0.9228525f, pos.z);
		}

		/// <summary>
		/// With home == 0 the home dugout is at x = +22 and the visitors' at -22, any other home
		/// value swaps them, and a missing stadium record acts like home == 0, matching
		/// IsHomeDugOut1B.
		/// </summary>
		public static Vector3 GetDugOutPos(bool bHome)
		{
			StadiumData data = StadiumTBL.GetData(Instance.dataMgr.setInfo.stadiumID);
			if(data != null){
				if(data.home == 0)
				{
					if(bHome == true)
					{
						return new Vector3(22f, 0.3f, -3f);
					}
					else
					{
						return new Vector3(-22f, 0.3f, -3f);
					}
				}
				else
				{
					if(bHome == true)
					{
						return new Vector3(-22f, 0.3f, -3f);
					}
					else
					{
						return new Vector3(22f, 0.3f, -3f);
					}
				}
			}else{
				if(bHome == true) {
					return new Vector3(22f, 0.3f, -3f);
				} else {
					return new Vector3(-22f, 0.3f, -3f);
				}
			}
		}

		//------------------------------------------------------------------------
		// 인필더 체크
		//------------------------------------------------------------------------
		public static bool IsInFielder(E_PLAYER_POSITION ePosition)
		{
			// Catcher, pitcher, the three basemen and shortstop return true; outfielders, runners,
			// umpires, coaches and any other value return false.
			switch( ePosition )
			{
			case E_PLAYER_POSITION.ePP_C:
			case E_PLAYER_POSITION.ePP_1B:
			case E_PLAYER_POSITION.ePP_2B:
			case E_PLAYER_POSITION.ePP_3B:
			case E_PLAYER_POSITION.ePP_P:
			case E_PLAYER_POSITION.ePP_SS:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// Edits the player's existing override controller in place and returns quietly when the
		/// player or its controller is missing; Rebind makes the animator bind to the replaced
		/// clip.
		/// </summary>
		public static void ReplaceAnimationClip(Player player, Animator animator, string szSrcClip, AnimationClip aniReplaceClip)
		{
			if (player == null) return;
			if (null == player.myOverrideController) return;

			player.myOverrideController[szSrcClip] = aniReplaceClip;
			animator.Rebind();
		}

		/// <summary>
		/// Each call wraps the animator's current controller in a new AnimatorOverrideController,
		/// so repeated calls stack overrides; a null clip leaves the animator as it was.
		/// </summary>
		public static void ReplaceAnimationClip(bool bBatter, Animator animator, string szSrcClip, AnimationClip aniReplaceClip)
		{
			if (null != aniReplaceClip)
			{
				RuntimeAnimatorController cur_controller = animator.runtimeAnimatorController;
				AnimatorOverrideController newController = new AnimatorOverrideController();
				newController.runtimeAnimatorController = cur_controller;

				newController[szSrcClip] = aniReplaceClip;
				animator.runtimeAnimatorController = newController;
			}
		}
		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		public static float Vector2Angle(Vector2 pos1, Vector2 pos2)
		{
			Vector2 dirA;
			Vector2 dirB;
			dirA = pos2 - pos1;
			dirB = new Vector2(1f,0f);

			// Vector2.Angle only covers 0 to 180, so the sign of the cross product's z extends it
			// to 0 to 360 counterclockwise from +x: direction (0,1) gives 90, and (0,-1) has
			// cross.z = 1 and gives 270.
			float absAngle = Vector2.Angle(dirA, dirB);
			var cross = Vector3.Cross(dirA, dirB);
			if (cross.z > 0) absAngle = 360 - absAngle;

			return absAngle;
		}
		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		public static float Ratio(float min, float max, float pos)
		{
			// The result is not clamped: pos outside min..max gives a value below 0 or above 1,
			// and min == max divides by zero. Example: min 0, max 100, pos 75 gives 0.75.
			float distance = max - min;
			float ratio = (pos - min) / distance;
			return ratio;
		}
		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		public static bool CheckRandomPer100(float fValue)
		{
			// fValue is a percent chance. 0 or anything negative never passes, and 100 or more
			// always passes, because the draw in [0,100] is inclusive; 30 passes about 30% of the
			// time.
			if (fValue == 0 || UnityEngine.Random.Range(0f, 100f) > fValue)
				return false;
			return true;
		}
		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		public static bool CheckStrikeZone(Vector2 hitPos)
		{
			// The box is rebuilt around x = 0 from the rect's width, height and yMin; with the
			// defaults it spans x -0.275 to 0.275 and y 0.42 to 1.02, and the strict comparisons
			// leave points on an edge outside.
			float width = strikeZoneSize.width;
			float height = strikeZoneSize.height;
			float downY = strikeZoneSize.yMin;

			float x = width * -0.5f;
			float y = height + downY;

			Vector2 topLeft = new Vector2(x, y);
			Vector2 botRight = new Vector2(topLeft.x + width, downY		);

			if (topLeft.x < hitPos.x && topLeft.y > hitPos.y && botRight.x > hitPos.x && botRight.y < hitPos.y)
				return true;
			return false;
		}

		/// <summary>
		/// Tests a point pushed Out_Side_Check_Range beyond pos along the move direction; if that
		/// point is not floor the player stays put, otherwise it moves to pos, and in both cases
		/// the player's current height is kept.
		/// </summary>
		public static void Move_PlayerPos_Check_Outside(Vector3 pos, Player player)
		{
			Vector3 toPos = pos;
			Vector3 collPos;
			if(!IsFloor(Utility.ExtendVector(player.GetPosition(), toPos, DefenseConst_No_TBL.Out_Side_Check_Range), out collPos))
				toPos = player.GetPosition();
			toPos.y = player.GetPosition().y;		//예외 처리에 들어갔을때는 Y는 원래대로
			player.SetPosition(toPos, true, false);
		}


		/// <summary>
		/// Overload for callers that do not need the collision point.
		/// </summary>
		static public bool IsFloor_NotCheckFromSky(Vector3 pos)
		{
			Vector3 a;
			return IsFloor_NotCheckFromSky(pos, out a);
		}
		//---------------------------------------------------------------------------
		// 발 걸림 체크 ( 일단 공중에서만 체크 한다 )
		//---------------------------------------------------------------------------
		static public bool IsFloor_NotCheckFromSky( Vector3 pos, out Vector3 collisionPos )
		{
			collisionPos = Vector3.zero;
			// The ray starts from a fixed point at (0, 0.2, 65) in field coordinates.
			return IsFloor_NotCheckFromSky(new Vector3(0, 0.2f, 65f), pos, out collisionPos);
		}
		/// <summary>
		/// Unlike the three-argument IsFloor, this casts only the horizontal ray, so nothing is
		/// probed from above; a VisCollision hit between startPos and pos returns false with the
		/// hit point dropped to y = 0.
		/// </summary>
		static public bool IsFloor_NotCheckFromSky( Vector3 startPos, Vector3 pos, out Vector3 collisionPos )
		{
			// 펜스나 안쪽 물체와 충돌하면.. false
			collisionPos = Vector3.zero;
			pos.y = 0.2f;	//0.2f 로 해야 부딪힘

			RaycastHit hInfo;
			int mask = PhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);
			if( Physics.Raycast(startPos, pos - startPos, out hInfo,
			                    Vector3.Distance(startPos, pos), mask) )
			{
				collisionPos = hInfo.point;
				collisionPos.y = 0f;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Overload for callers that do not need the collision point; it starts from the same fixed
		/// point as IsFloor_NotCheckFromSky.
		/// </summary>
		static public bool IsFloor(Vector3 pos)
		{
			Vector3 a;
			return IsFloor(pos, out a);
		}
		static public bool IsFloor(Vector3 pos, out Vector3 collisionPos)
		{
			// 펜스나 안쪽 물체와 충돌하면.. false
			collisionPos = Vector3.zero;
			return IsFloor(new Vector3(0, 0.2f, 65f), pos, out collisionPos);
		}
		//---------------------------------------------------------------------------
		// 발 걸림 체크 ( 일단 공중에서만 체크 한다 )
		//---------------------------------------------------------------------------
		static public bool IsFloor( Vector3 startPos, Vector3 pos, out Vector3 collisionPos )
		{
			// 펜스나 안쪽 물체와 충돌하면.. false
			collisionPos = Vector3.zero;
			pos.y = 0.2f;	//0.2f 로 해야 부딪힘

			
			// First pass: a ray from startPos to pos at height 0.2. Any VisCollision hit means the
			// path is blocked, so the hit is reported at ground level and the method returns false
			// without the second pass.
			RaycastHit hInfo;
			int mask = PhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);
			if( Physics.Raycast(startPos, pos - startPos, out hInfo,
			                    Vector3.Distance(startPos, pos), mask) )
			{
				collisionPos = hInfo.point;
				collisionPos.y = 0f;
				return false;
			}

			//////////////////////////////////////////////////////////////////////////
			// 찾지못하면 일단 공중에서 체크한다..
			pos.y = -10f;
			// Second pass: a ray cast straight down from y = 10 at pos's x and z; any VisCollision
			// hit returns false with collisionPos left at zero, and only a miss on both passes
			// returns true.
			Vector3 far = pos;
			far.y = 10f;

			mask = PhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);

			if (Physics.Raycast(far, pos - far, out hInfo,
			                    Vector3.Distance(startPos, pos), mask))
			{
				return false;
			}

			return true;
		}
		//---------------------------------------------------------------------------
		//
		//---------------------------------------------------------------------------
		static public bool BallOutSide( Vector3 endPos )
		{
			// Casts straight down from one unit above the given point to y = 0 and returns true
			// when VisCollision geometry lies on that segment.
			Vector3 startPos = endPos;
			startPos.y += 1;
			endPos.y = 0f;

			RaycastHit hInfo;
			int mask = PhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);

			if( Physics.Raycast(startPos, endPos - startPos, out hInfo,
				Vector3.Distance(startPos, endPos), mask) )
			{
				return true;
			}
			return false;
		}
		//---------------------------------------------------------------------------
		// 두 점(Vector3) 사이에 물체가 있는지 충돌 체크 하여 충돌 한 정보를 넘겨준다...
		//---------------------------------------------------------------------------
		static public bool IsBallCollideToObject(int ObjectMask, Vector3 startPos, Vector3 endPos, 
		                                         out Vector3 collisionPos, out Attribute pickAttr, out Vector3 v3PickedNormal, bool CheckSphere = false)
		{
			//충돌할경우와 안할경우는 중복된 코드가 너무 많아지므로.. 부분적으로 처리함

			if(CheckSphere == true)
			{
				// With CheckSphere the whole test is delegated to the sphere-cast version, which
				// fills the same out values.
				return IsBallCollideToObject_Sphere(ObjectMask, startPos, endPos, out collisionPos , out pickAttr, out v3PickedNormal) ;	
			}


			// 충돌 체크를 시작한 시간
			collisionPos = Vector3.zero;

			RaycastHit hInfo;
			// The cast runs against the caller's mask over exactly the startPos to endPos
			// distance; pickAttr comes from the hit object's GameObject and is null if it has no
			// Attribute component.
			if(Physics.Raycast(startPos, endPos - startPos, out hInfo,
				Vector3.Distance(startPos, endPos), ObjectMask) )
			{
				collisionPos = hInfo.point;
				pickAttr = hInfo.transform.gameObject.GetComponent<Attribute>();
				v3PickedNormal = hInfo.normal;
				return true;
			}

			// C# requires every out value to be assigned, so a miss reports zero vectors and a
			// null attribute.
			collisionPos = Vector3.zero;
			pickAttr = null;
			v3PickedNormal = Vector3.zero;
			return false;
		}

		static public bool IsBallCollideToObject_Sphere(int ObjectMask, Vector3 startPos, Vector3 endPos, 
		                                                out Vector3 collisionPos, out Attribute pickAttr, out Vector3 v3PickedNormal)
		{
			// 충돌 체크를 시작한 시간
			collisionPos = Vector3.zero;

			RaycastHit hInfo;
			// Sweeps a sphere of radius 0.077 instead of a ray, so gaps narrower than the sphere
			// count as hits; hInfo.point is the contact on the surface, not the sphere's centre at
			// impact.
			if(Physics.SphereCast(startPos, 0.077f, endPos - startPos, out hInfo,
			                    Vector3.Distance(startPos, endPos), ObjectMask) )
			{
				collisionPos = hInfo.point;
				pickAttr = hInfo.transform.gameObject.GetComponent<Attribute>();
				v3PickedNormal = hInfo.normal;
				return true;
			}
			
			collisionPos = Vector3.zero;
			pickAttr = null;
			v3PickedNormal = Vector3.zero;
			return false;
		}
		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		static public float GetFenseDistance(Vector3 pos)
		{
			// floor stays at the origin unless the ray hits something, and its height is then set
			// to 1 while pos is flattened to 0, so the distance is measured between those two
			// points.
			Vector3 floor = Vector3.zero;
			pos.y = 0f;

			RaycastHit hInfo;
			int mask = PhysicsUtil.MakeLayer( GameObjectLayer.VisCollision );
			if (Physics.Raycast(Vector3.up, pos, out hInfo, 150f, mask))
			{
				floor = hInfo.point;
			}
			floor.y = 1;

			float dist = Vector3.Distance(pos, floor);
			return dist;
		}

		/// <summary>
		/// Both 0 and 4 map to home, so an index that wraps past third reaches home plate; any
		/// other value becomes BaseType.Max, which GetBasePos turns into the origin.
		/// </summary>
		static public Vector3 GetBasePos(int nBase)
		{
			BaseType eType = BaseType.Max;

			switch(nBase)
			{
			case 0: eType = BaseType.Base_H; break;
			case 1: eType = BaseType.Base_1; break;
			case 2: eType = BaseType.Base_2; break;
			case 3: eType = BaseType.Base_3; break;
			case 4: eType = BaseType.Base_H; break;
			default: break;
			}

			return GetBasePos(eType);
		}

		static public Vector3 GetBasePos(BaseType eBase)
		{
			switch (eBase)
			{
			// Home plate is the origin, first and third are mirror images in x at z = 19.4, and
			// second lies straight out along +z at 38.5.
			case BaseType.Base_H: return Vector3.zero;
			case BaseType.Base_1: return new Vector3(19.1f, 0.0f, 19.4f);
			case BaseType.Base_2: return new Vector3(0.0f, 0.0f, 38.5f);
			case BaseType.Base_3: return new Vector3(-19.1f, 0.0f, 19.4f);
			default: return Vector3.zero;
			}
		}

		/// <summary>
		/// Spots offset from each base: home is moved 1.5 along z, first and third are moved 3.1
		/// inward in x and 0.6 outward in z, and second is moved 2.5 further out; unknown values
		/// give the origin.
		/// </summary>
		static public Vector3 GetNearBasePos(int nBase)
		{
			switch (nBase)
			{
			case 0:
			case 4: return new Vector3(0.0f, 0.0f, 1.5f);
			case 1: return new Vector3(16.0f, 0.0f, 20.0f);
			case 2: return new Vector3(0.0f, 0.0f, 41.0f);
			case 3: return new Vector3(-16.0f, 0.0f, 20.0f);
			default: return Vector3.zero;
			}
		}
		//---------------------------------------------------------------------------
		//  다음 진행 베이스 가져오기
		//---------------------------------------------------------------------------
		static public Vector3 GetNextBasePos(E_RUN_STATE eState)
		{
			// Running toward a base and returning to it give the same target; states not listed,
			// such as OnBatterBox, return the origin.
			switch (eState)
			{
			case E_RUN_STATE.RunTo1B:
				return GetBasePos(BaseType.Base_1);
			case E_RUN_STATE.RunTo2B:
				return GetBasePos(BaseType.Base_2);
			case E_RUN_STATE.RunTo3B:
				return GetBasePos(BaseType.Base_3);
			case E_RUN_STATE.RunToH:
				return GetBasePos(BaseType.Base_H);

			case E_RUN_STATE.Return1B:
				return GetBasePos(BaseType.Base_1);
			case E_RUN_STATE.Return2B:
				return GetBasePos(BaseType.Base_2);
			case E_RUN_STATE.Return3B:
				return GetBasePos(BaseType.Base_3);
			default: 
				return Vector3.zero;
			}
		}
		//---------------------------------------------------------------------------
		// 다음 베이스 진행 방향
		//---------------------------------------------------------------------------
		static public E_RUN_STATE GetNextRunState(E_RUN_STATE eState, bool bReturn = false) {
			// Without bReturn the cycle is batter box, 1B, 2B, 3B, home, batter box, and a Return
			// state resumes toward that same base. With bReturn, running toward base n turns back
			// to base n-1 and a Return state advances to the next base. RunTo1B and OnBatterBox
			// ignore bReturn, and unlisted states return themselves.
			switch (eState)
			{
			// To base
			case E_RUN_STATE.OnBatterBox:
				return E_RUN_STATE.RunTo1B;
			case E_RUN_STATE.RunTo1B:
				return E_RUN_STATE.RunTo2B;
			case E_RUN_STATE.RunTo2B:
				return bReturn ? E_RUN_STATE.Return1B : E_RUN_STATE.RunTo3B;
			case E_RUN_STATE.RunTo3B:
				return bReturn ? E_RUN_STATE.Return2B : E_RUN_STATE.RunToH;
			case E_RUN_STATE.RunToH:
				return bReturn ? E_RUN_STATE.Return3B : E_RUN_STATE.OnBatterBox;
			// Return base
			case E_RUN_STATE.Return1B:
				return bReturn ? E_RUN_STATE.RunTo2B : E_RUN_STATE.RunTo1B;
			case E_RUN_STATE.Return2B:
				return bReturn ? E_RUN_STATE.RunTo3B : E_RUN_STATE.RunTo2B;
			case E_RUN_STATE.Return3B:
				return bReturn ? E_RUN_STATE.RunToH : E_RUN_STATE.RunTo3B;
			default: return eState;
			}
		}
		//---------------------------------------------------------------------------
		//  두 베이스의 각도 구하기
		//---------------------------------------------------------------------------
		static public float GetBaseAngle(Vector3 vSrc, Vector3 vDst)
		{
			// Atan2 takes x first, so the heading is measured clockwise from +z: home to first
			// base (19.1, 0, 19.4) gives about 44.6 degrees, home to third about -44.6, and home
			// to second 0.
			float dx = vDst.x - vSrc.x;
			float dy = vDst.z - vSrc.z;
			float angle = Mathf.Atan2(dx, dy);
			float degree = (angle * 180) / Mathf.PI;

			return degree;
		}
		//---------------------------------------------------------------------------
		//---------------------------------------------------------------------------
		static public Vector3 GetBaseMidPosition(Vector3 vSrc, Vector3 vDst, float fAngle, float fDist)
		{
			// Turns the vSrc-to-vDst heading by -fAngle degrees and steps fDist from vSrc in the
			// XZ plane. Example: home toward second (heading 0) with fAngle 10 and fDist 10 gives
			// heading -10 and roughly (-1.74, 0, 9.85).
			float fFrmAngle = -fAngle;

			float angle = GetBaseAngle(vSrc, vDst);

			float fDstAngle = angle + fFrmAngle;

			float degree = (fDstAngle * Mathf.PI) / 180;

			return new Vector3( vSrc.x + fDist * Mathf.Sin(degree), 0, vSrc.z + fDist * Mathf.Cos(degree) );
		}

		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		static public float CalcStatus(float best, float worst, float statValue)
		{
			// Places statValue between the global min and max status limits, then blends from
			// worst to best. Mathf.Lerp clamps the ratio, so stats past either limit return
			// exactly best or worst. Example: limits 0 to 100, worst 2, best 1, stat 75 gives
			// 1.25.
			float ratio = Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, statValue);
			float value = Mathf.Lerp(worst, best, ratio);
			return value;
		}

		/// <summary>
		/// These overloads only fetch best and worst from their tables, then use the global-limit
		/// version.
		/// </summary>
		static public float CalcStatus(GlobalConstType best, GlobalConstType worst, float statValue)
		{
			return CalcStatus(GlobalConstTBL.GetValue(best), GlobalConstTBL.GetValue(worst), statValue);
		}
		static public float CalcStatus(GameConfigType best, GameConfigType worst, float statValue)
		{
			return CalcStatus(GameConfigTBL.GetData(best), GameConfigTBL.GetData(worst), statValue);
		}

		static public float CalcStatus(GameRuleData best, GameRuleData worst, float statValue)
		{
			return CalcStatus(GameRuleTBL.GetData(best), GameRuleTBL.GetData(worst), statValue);
		}
		static public float CalcStatus(float best, float worst, float statValue, float min, float max)
		{
			// Same mapping, but with a caller-supplied stat range instead of the global limits;
			// Lerp still clamps the ends.
			float ratio = Ratio(min, max, statValue);
			float value = Mathf.Lerp(worst, best, ratio);
			return value;
		}
		
		static public float CalcStatus(GlobalConstType best, GlobalConstType worst, float statValue, float min, float max)
		{
			return CalcStatus(GlobalConstTBL.GetValue(best), GlobalConstTBL.GetValue(worst), statValue, min, max);
		}

		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		static public Vector3 SetVectorDist(Vector3 from, Vector3 to, float fDist)
		{
			// Both points are flattened to y = 0, and the result lies fDist from 'from' toward
			// 'to' whatever their real separation; e.g. from the origin to (10,0,0) with fDist 3
			// gives (3,0,0). Equal points normalize to zero, so 'from' is returned.
			from.y = 0f;
			to.y = 0f;
			return from + (Vector3.Normalize(to - from) * fDist);
		}

		static public Vector3 ExtendVector(Vector3 from, Vector3 to, float fExtendDist)
		{
			// Continues the from-to-to direction fDist past 'to' at ground level; from the origin
			// to (10,0,0) extended by 2 gives (12,0,0), and a negative distance pulls the point
			// back toward 'from'.
			from.y = 0f;
			to.y = 0f;
			return to + (Vector3.Normalize(to - from) * fExtendDist);
		}

		//------------------------------------------------------------------------
		//
		//------------------------------------------------------------------------
		static public bool IsLeftHand(bool bThrow, PlayerHand hand)
		{
			// With bThrow, RTRH, RTLH and RTBH give false and LTRH, LTLH and LTBH give true;
			// without it only RTLH and LTLH give true, and every other value, both BH kinds
			// included, reaches the final false.
			if(bThrow == true)
			{
				switch(hand)
				{
				case PlayerHand.RTRH:
				case PlayerHand.RTLH:
				case PlayerHand.RTBH:
					return false;
				case PlayerHand.LTRH:
				case PlayerHand.LTLH:
				case PlayerHand.LTBH:
					return true;
				default:
					break;
				}
			}
			else
			{
				switch(hand)
				{
				case PlayerHand.RTRH:
				case PlayerHand.LTRH:
					return false;
				case PlayerHand.RTLH:
				case PlayerHand.LTLH:
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// The three L_ styles give true; the R_ styles and any unlisted value give false.
		/// </summary>
		static public bool IsLeftPitch(PlayerPitcherHand hand)
		{
			switch(hand)
			{
			case PlayerPitcherHand.R_Over:
			case PlayerPitcherHand.R_Side:
			case PlayerPitcherHand.R_Under:
				return false;
			case PlayerPitcherHand.L_Over:
			case PlayerPitcherHand.L_Side:
			case PlayerPitcherHand.L_Under:
				return true;
			default:
				break;
			}
			return false;
		}

		/// <summary>
		/// All three pitcher roles map to the single pitcher position; any unlisted value becomes
		/// ePP_NONE.
		/// </summary>
		static public E_PLAYER_POSITION ConvertPositionType(PlayerPosition type)
		{
			switch(type)
			{
			case PlayerPosition.C:
				return E_PLAYER_POSITION.ePP_C;
			case PlayerPosition.FB:
				return E_PLAYER_POSITION.ePP_1B;
			case PlayerPosition.SB:
				return E_PLAYER_POSITION.ePP_2B;
			case PlayerPosition.TB:
				return E_PLAYER_POSITION.ePP_3B;
			case PlayerPosition.SS:
				return E_PLAYER_POSITION.ePP_SS;
			case PlayerPosition.LF:
				return E_PLAYER_POSITION.ePP_LF;
			case PlayerPosition.CF:
				return E_PLAYER_POSITION.ePP_CF;
			case PlayerPosition.RF:
				return E_PLAYER_POSITION.ePP_RF;
			case PlayerPosition.SP:
				return E_PLAYER_POSITION.ePP_P;
			case PlayerPosition.RP:
				return E_PLAYER_POSITION.ePP_P;
			case PlayerPosition.CP:
				return E_PLAYER_POSITION.ePP_P;
				
			default:
				return E_PLAYER_POSITION.ePP_NONE;
			}
		}

		//긴박감 계산..
		static public bool IsTense()
		{
			// A runner counts only when its recorder's opponentPitcher is the current defensive
			// pitcher's recorder. The result is true when such a runner is on second or third, or
			// when one on first meets the Mental_Tension_Runner_Speed threshold and second base is
			// empty.
			GameManager gameMgr = Instance.gameMgr;
			Player player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
			if( player != null &&
			    player.recorder.opponentPitcher == gameMgr.defenseTeam.pitcher.recorder &&
				GameRuleTBL.GetData(GameRuleData.Mental_Tension_Runner_Speed) <= player.playerStatus.GetStatus(PlayerStatusType.C_Speed) )
			{//1루주자가 있다면
				player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
				if (player == null) return true;
			}
			player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
			if (player != null && player.recorder.opponentPitcher == gameMgr.defenseTeam.pitcher.recorder) return true;
			
			player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
			if (player != null && player.recorder.opponentPitcher == gameMgr.defenseTeam.pitcher.recorder) return true;

			return false;
		}
		
		//----------------------------------
		static public float GetExpectedThrowTime(Vector3 startPos, Vector3 targetPos, float fThrowSpeed, float fThrowDelay = -1f)
		{
			// A negative fThrowDelay selects the default of action time plus throw delay minus the
			// delay difference from DefenseConst_No_TBL; zero or more is used as given.
			if( fThrowDelay < 0) {
				fThrowDelay = DefenseConst_No_TBL.Normal_Throw_Action_Time + 
								DefenseConst_No_TBL.Default_Throw_Delay -
								DefenseConst_No_TBL.Normal_Throw_Delay_Diff;
			}

			// Heights are zeroed so only ground distance counts, and Base_Catch_Dist_for_Calculate
			// is subtracted from it.
			startPos.y = targetPos.y = 0f;
			float dist = Vector3.Distance(startPos, targetPos) - DefenseConst_No_TBL.Base_Catch_Dist_for_Calculate;

			// 수평 : dist = V * sin(2theta)  / g      theta는 발사 각도
			//        다르게  V^2 * sin(2theta) = g f
			//          sin2theta = (g / (V^2)) * dist
			//          theta = sin2theta 의 역 / 2의 라디안
			float a = ((4.905f * dist) / (2 * fThrowSpeed * fThrowSpeed) );
			// Mathf.Asin of a value above 1 returns NaN, so long distances or low speeds make the
			// angle NaN and it flows into the result.
			float angle = Mathf.Asin(a) * Mathf.Rad2Deg;
			// Start and end heights of 1.8 are passed to CalcImpactTime, and the delay is added to
			// its result.
			return PhysicsUtil.CalcImpactTime(fThrowSpeed, angle, 1.8f, 1.8f) + fThrowDelay;
		}
		
		static public float GetExpectedThrowTimeNew(Vector3 startPos, Vector3 targetPos,
			float fThrowSpeed, float fThrowDelay = -1f, bool bNoMotionTimeCheck = false)
		{
			startPos.y = targetPos.y = 0f;


			// This variant subtracts Base_Catch_Dist rather than the _for_Calculate value used by
			// GetExpectedThrowTime.
			float dist = Vector3.Distance(startPos, targetPos) - DefenseConst_No_TBL.Base_Catch_Dist;

			if (fThrowDelay < 0f)
			{
				// The negative-delay default here is the catch motion delay minus the delay
				// difference; the throw action time is added separately below.
				fThrowDelay = DefenseConst_No_TBL.Default_Catch_Delay_Motion-DefenseConst_No_TBL.Normal_Throw_Delay_Diff; 
			}

			if(bNoMotionTimeCheck == false)
			{
				// Unless bNoMotionTimeCheck is set, an action time is added: the long-throw one
				// from Long_Throw_Dist upward (inclusive), the normal one below it.
				if(dist >= DefenseConst_No_TBL.Long_Throw_Dist)
					fThrowDelay += DefenseConst_No_TBL.Long_Dist_Throw_Action_Time;		//거리에 따른 스텝 지원 시간차
				else
					fThrowDelay += DefenseConst_No_TBL.Normal_Throw_Action_Time;
			}
	
			//캐치후 빠르게 일어나서 던진다는 가정
			float angle = Mathf.Asin(((4.905f * dist) / (2 * fThrowSpeed * fThrowSpeed))) * Mathf.Rad2Deg;
			float cos = Mathf.Cos(angle * Mathf.Deg2Rad);
			// t is the flight time if the ball kept its horizontal speed v times cos(angle) over
			// the whole distance.
			float t = (dist/(fThrowSpeed * cos));


			float time = t;
			float a = fThrowSpeed * cos;
			float a2 = 3.0F;
			float b2 = -2.0F * a;
			float c2 = 2.0f * dist;
			// t2 is the smaller root of 3t^2 - 2at + 2dist = 0; e.g. horizontal speed 30 and dist
			// 20 give t of about 0.667 and t2 of about 0.69.
			float t2 = (-b2 - Mathf.Sqrt( b2 * b2 - 4 *a2 * c2 ) ) / (2.0f*a2);


			// t2 replaces t only when it is finite and not negative, so a negative discriminant
			// (NaN) keeps the constant-speed estimate.
			if( float.IsNaN(t2) || float.IsInfinity(t2) || t2 < 0f )
			{
			}
			else
			{
				time = t2;
			}

			return time + fThrowDelay;
		}
		//----------------------------------
		static public float GetRandomStealDelayTime(bool bAI, float stat)
		{
			float maxtime;
			float mintime;

			// AI and player-controlled runners read separate config rows; each bound is mapped
			// from stat through CalcStatus, then a uniform value between the two is drawn.
			if(bAI == true)
			{
				maxtime = CalcStatus(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MAX_AI), 
					GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MAX_AI), stat);
				mintime = CalcStatus(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MIN_AI), 
					GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MIN_AI), stat);
			}
			else
			{
				maxtime = CalcStatus(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MAX), 
					GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MAX), stat);
				mintime = CalcStatus(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MIN), 
					GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MIN), stat);
			}
			return UnityEngine.Random.Range(mintime, maxtime);
		}
		//----------------------------------
		static public float GetRandomLeadBackDelayTime()
		{
			// A fresh uniform draw between the table's min and max on every call; the stat does
			// not affect it.
			float maxtime = AIRunnerConstTBL.GetData( AIRunnerConstType.LeadOff_Return_Delay_Time_Max );
			float mintime = AIRunnerConstTBL.GetData( AIRunnerConstType.LeadOff_Return_Delay_Time_Min );
			return UnityEngine.Random.Range(mintime, maxtime);
		}
		//----------------------------------
		static public bool CalcCatcherLead(out PitchType pitchType, out Vector3 pitchPos)
		{
			// Both picks come from the current defensive pitcher's status; the return value only
			// reports whether a type other than Max was chosen, and pitchPos is filled either way.
			Player player = Instance.gameMgr.defenseTeam.pitcher;
			pitchType = player.playerStatus.GetRandomPitchType();
			pitchPos = player.playerStatus.GetRandomPitchPos();
			return pitchType != PitchType.Max ? true : false;
		}

		//플레이어별 특정 애니메이션 클립의 길이를 리턴합니다. 못찾으면 -1을 리턴합니다.
		static public float GetPlayerAnimationPlayTime(E_PLAYER_POSITION position, string aniclip)
		{
			// The override controller is indexed by clip name, and length is that clip's duration
			// in seconds.
			Player player = Instance.gameMgr.playerMgr.GetPlayer(position);

		 	if( player != null && 
			    null != player.myOverrideController &&
			    null != player.myOverrideController[aniclip] )
			{
				return player.myOverrideController[aniclip].length;
			}
			return -1.0f;
		}

		static public bool Is1BDugOut(bool isHomeTeam)
		{
			// True when team and stadium agree, that is home team with a 1B home dugout, or away
			// team when the home dugout is elsewhere; this equals isHomeTeam == check.
			bool check = IsHomeDugOut1B();

			bool result = false;
			if(isHomeTeam && check) result = true;
			if(isHomeTeam == false && check == false) result = true;

			return result;
		}

		//0 : none , 1 : common 2: pitcher 3: common detail
		//player position이 어디인지.. 
		static public void GetPSOMotionType( INNING_END_EMOTION_TYPE emotionType, int homeScore, int awayScore, bool isHomeTeam, out int commonType, out int commonDetailType )
		{
			// Scores are seen from the caller's side: player is its own score and foe the other's.
			int player = isHomeTeam ? homeScore : awayScore;
			int foe = isHomeTeam ? awayScore : homeScore;
			commonType = 0;
			commonDetailType = 0;

			float rate = 0f;
			List<int> list = new List < int >();
			// When level or ahead, the first three emotion types offer details 1 and 2 and the
			// lead-change and big types offer only 1; when behind, only 1 is offered whatever the
			// emotion type.
			if(player >= foe)
			{
				switch(emotionType)
				{
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO:
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD:
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD:
					list.Add(1);
					list.Add(2);
					break;
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE:
				case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG:
					list.Add (1);
					break;
				default:
					break;
				}
			}
			else
			{
				list.Add (1);
			}

			if(list.Count > 0)
			{
				// rate is drawn in [0, Count], and the first entry whose index + 1 exceeds it is
				// kept, giving each entry about equal odds; e.g. two entries and a draw of 1.3
				// pick the second. A draw of exactly Count matches nothing and leaves both outputs
				// at 0.
				rate = UnityEngine.Random.Range(0f, list.Count);
				for(int i = 0 ; i < list.Count; i ++)
				{
					if(commonDetailType != 0)
						break;

					if(i + 1 > rate)
					{
						commonDetailType = list[i];
					}
				}
			}
			// commonType becomes 3 only when a detail id was chosen; otherwise both outputs stay
			// 0.
			if(commonDetailType != 0)
				commonType = 3;

		}
		
		static public void GetPSOEndMotionType(INNING_END_EMOTION_TYPE emotionType , out E_DEF_ANIMATOR_TRIGGER defTrigger, out int triggerType, out E_PARAMETER_DEFENDER PitcherSituationTrigger, out int commonType, out int commonDetailType)
		{
			// These defaults are what callers get for emotion types with no lists, such as None.
			defTrigger = E_DEF_ANIMATOR_TRIGGER.Max;
			PitcherSituationTrigger = E_PARAMETER_DEFENDER.TOTAL;
			triggerType = 0;
			commonType = 0;
			commonDetailType = 0;
			float rate = 0f;
			List<int> basicList = new List < int >();
			List<int> detailList = new List < int >();
			// Each emotion type fills basicList with trigger ids 12 and 13, detailList with detail
			// ids, or both; ON_FINAL_WIN_LOSE_POINT_ZERO fills only the detail list.
			switch(emotionType)
			{//공통인덱스 중복적용입니다.. 
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (3);
				detailList.Add (4);
				detailList.Add (5);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (3);
				detailList.Add (4);
				detailList.Add (5);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (3);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE:
				basicList.Add (12);
				basicList.Add (13);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG:
				basicList.Add (12);
				basicList.Add (13);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (3);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				break;
			case INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT:
				basicList.Add (12);
				basicList.Add (13);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO:
				detailList.Add (6);
				detailList.Add (7);
				break;
			case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (3);
				break;
			default:
				break;
			}

			// When both lists have entries, one is dropped: a draw at or above SPECIALMOTION_RATE
			// keeps the basic list, below it the detail list, so a rate of 0.3 picks the detail
			// path about 30% of the time.
			if(detailList.Count > 0 && basicList.Count > 0)
			{
				rate = UnityEngine.Random.Range(0f, 1f);
				if(rate >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.SPECIALMOTION_RATE))
				{
					detailList.Clear();
				}
				else
				{
					basicList.Clear();
				}
			}

			if(detailList.Count > 0)
			{
				// On the detail path the pitcher situation trigger is set before drawing, and
				// commonType becomes 3 only if a detail id is chosen; defTrigger stays Max.
				PitcherSituationTrigger = E_PARAMETER_DEFENDER.tSituationP;
				rate = UnityEngine.Random.Range(0f, detailList.Count);
				for(int i = 0 ; i < detailList.Count; i ++)
				{
					if(commonDetailType != 0)
						break;
					if(i + 1 > rate)
					{
						commonDetailType = detailList[i];
					}
				}
				if(commonDetailType != 0)
				{
					PitcherSituationTrigger = E_PARAMETER_DEFENDER.tSituationP;
					commonType = 3;
				}

			}
			else
			{
				if(basicList.Count > 0)
				{
					// Same equal-odds draw as the detail path, using triggerType as the stop flag.
					rate = UnityEngine.Random.Range(0f, basicList.Count);
					for(int i = 0 ; i < basicList.Count; i ++)
					{
						if(triggerType != 0)
							break;
						if(i + 1 > rate)
						{
							triggerType = basicList[i];
						}
					}
					// If the draw landed exactly on Count and nothing was picked, a coin flip
					// between 12 and 13 follows, so the basic path always yields a trigger type.
					if(triggerType == 0)
					{
						rate = UnityEngine.Random.Range(0f, 2f);
						if(rate > 1)
							triggerType = 12;
						else
							triggerType = 13;
					}
					// defTrigger is set only on the basic path.
					defTrigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
				}
			}
		}

		/// <summary>
		/// Uses the same list-and-draw scheme as GetPSOEndMotionType with its own detail ids and a
		/// single type output. trigger is always SituationEnd, even when type stays 0.
		/// </summary>
		static public void GetDEndMotionType(INNING_END_EMOTION_TYPE emotionType, out E_DEF_ANIMATOR_TRIGGER trigger, out int type)
		{
			type = 0;
			float rate = 0f;
			List<int> basicList = new List < int >();
			List<int> detailList = new List < int >();
			switch(emotionType)
			{//공통인덱스 중복적용입니다.. 
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (5);
				detailList.Add (6);
				detailList.Add (7);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (5);
				detailList.Add (6);
				detailList.Add (7);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (5);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE:
				basicList.Add (12);
				basicList.Add (13);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG:
				basicList.Add (12);
				basicList.Add (13);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (5);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				break;
			case INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT:
				basicList.Add (12);
				basicList.Add (13);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO:
				detailList.Add (8);
				detailList.Add (9);
				break;
			case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (5);
				break;
			default:
				break;
			}

			
			// Same split as above, using SPECIALMOTION_RATE as the chance of keeping the detail
			// list.
			if(detailList.Count > 0 && basicList.Count > 0)
			{
				rate = UnityEngine.Random.Range(0f, 1f);
				if(rate >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.SPECIALMOTION_RATE))
				{
					detailList.Clear();
				}
				else
				{
					basicList.Clear();
				}
			}

			if(detailList.Count > 0)
			{
				rate = UnityEngine.Random.Range(0f, detailList.Count);
				for(int i = 0 ; i < detailList.Count; i ++)
				{
					if(type != 0)
						break;
					if(i + 1 > rate)
					{
						type = detailList[i];
					}
				}
			}
			else
			{
				if(basicList.Count > 0)
				{
					// The basic path has no coin-flip fallback here, so a draw of exactly Count
					// leaves type at 0.
					rate = UnityEngine.Random.Range(0f, basicList.Count);
					for(int i = 0 ; i < basicList.Count; i ++)
					{
						if(type != 0)
							break;
						if(i + 1 > rate)
						{
							type = basicList[i];
						}
					}
				}
			}
			trigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
		}

		/// <summary>
		/// Same scheme as GetDEndMotionType, with detail ids 2 to 4; trigger is always
		/// SituationEnd.
		/// </summary>
		static public void Get1BEndMotionType(INNING_END_EMOTION_TYPE emotionType, out E_DEF_ANIMATOR_TRIGGER trigger, out int type)
		{
			type = 0;
			float rate = 0f;
			List<int> basicList = new List < int >();
			List<int> detailList = new List < int >();
			switch(emotionType)
			{//공통인덱스 중복적용입니다.. 
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (2);
				detailList.Add (3);
				detailList.Add (4);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (2);
				detailList.Add (3);
				detailList.Add (4);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (2);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE:
				basicList.Add (12);
				basicList.Add (13);
				break;
			case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG:
				basicList.Add (12);
				basicList.Add (13);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (2);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO:
				basicList.Add (12);
				basicList.Add (13);
				break;
			case INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT:
				basicList.Add (12);
				basicList.Add (13);
				break;
				
			case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO:
				detailList.Add (3);
				detailList.Add (4);
				break;
			case INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT:
				basicList.Add (12);
				basicList.Add (13);
				detailList.Add (2);
				break;
			default:
				break;
			}

			
			// When both lists have entries, SPECIALMOTION_RATE decides which one survives, as in
			// the other pickers.
			if(detailList.Count > 0 && basicList.Count > 0)
			{
				rate = UnityEngine.Random.Range(0f, 1f);
				if(rate >= AIDefenseConstTBL.GetData(AIDefenseConstantsType.SPECIALMOTION_RATE))
				{
					detailList.Clear();
				}
				else
				{
					basicList.Clear();
				}
			}

			if(detailList.Count > 0)
			{
				rate = UnityEngine.Random.Range(0f, detailList.Count);
				for(int i = 0 ; i < detailList.Count; i ++)
				{
					if(type != 0)
						break;
					if(i + 1 > rate)
					{
						type = detailList[i];
					}
				}
			}
			else
			{
				if(basicList.Count > 0)
				{
					// As in GetDEndMotionType, a draw of exactly Count leaves type at 0.
					rate = UnityEngine.Random.Range(0f, basicList.Count);
					for(int i = 0 ; i < basicList.Count; i ++)
					{
						if(type != 0)
							break;
						if(i + 1 > rate)
						{
							type = basicList[i];
						}
					}
				}
			}
			trigger = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
		}

		static public INNING_END_EMOTION_TYPE GetInningEndEmotionType(int homeScore, int awayScore, int inningScore, bool isHomeTeam, int inning)
		{
			int player = isHomeTeam ? homeScore : awayScore;
			int foe = isHomeTeam ? awayScore : homeScore;
			int beforeFoe = foe - inningScore;	//이닝 끝난이후 공격당시의 상대 점수

			// Branches are tried in order: a lead from inning 9 on always gives a FINAL type,
			// before any other test.
			if(player > foe && inning >= 9 )
			{
				if(inningScore <= 0) 
				{
					return INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO;
				}
				else 
				{
					return INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT;
				}
			}
			else if(player >= beforeFoe)
			{
				// At or above beforeFoe the result is graded by inningScore: 0 or less, 1 to 2, or
				// 3 and up.
				if(inningScore <= 0) 
				{
					return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO;
				}
				else if(inningScore <= 2) 
				{
					// Example: player 3, foe 4, inningScore 2 gives beforeFoe 2, so 3 >= 2; with a
					// small inningScore and player <= foe the result is SMALL_LEAD_CHANGE.
					if(player <= foe)
					{
						return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE;
					}
					else if(player - foe <= 2)
					{
						return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD;
					}
					else
					{
						return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD;
					}	
				}
				else 
				{
					return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG;
				}
			}
			else if(player < beforeFoe)
			{
				if(inningScore <= 0)
				{
					// With no inning runs, a deficit of 1 or 2 is small and 3 or more is big; any
					// other difference falls through to None.
					if(player - foe <= -1 && player - foe >= -2)
					{
						return INNING_END_EMOTION_TYPE.ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO;
					}
					else if(player - foe <= -3)
					{
						return INNING_END_EMOTION_TYPE.ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO;
					}
				}
				else
				{
					return INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT;
				}
			}
			// Reached only when a losing side with no inning runs has a difference of zero or
			// more.
			return INNING_END_EMOTION_TYPE.None;
		}

		
		/// <summary>
		/// Compares the team's error count with a ceiling built from the average defense stat of
		/// the first nine batters.
		/// </summary>
		static public bool IsErrorMaxCount(bool isHomeTeam)
		{
			float OverrollTotal = 0f;
			int ErrorCount = 0;
			float maxErrorCount = 0f;
			
			if (isHomeTeam)
			{
				ErrorCount = Singleton<GameGlobal>.Inst.gameMgr.gameInfo.gameScore.homeRecord.errors;
				float total = 0f;
				if(Singleton<GameGlobal>.Inst.gameMgr.homeTeam.batters.Length >= 9)
				{
					// Null batters add 0 but the sum is still divided by 9; a lineup shorter than
					// nine leaves the average at 0.
					for(int i=0; i<9; i ++)
					{
						if(Singleton<GameGlobal>.Inst.gameMgr.homeTeam.batters[i] != null)
							total += Singleton<GameGlobal>.Inst.gameMgr.homeTeam.batters[i].playerStatus.GetStatus(PlayerStatusType.C_Defense);
					}
					OverrollTotal = total/9f;
				}
				
				// LIMIT_MIN is passed as best and LIMIT_MAX as worst, so a higher team average
				// moves the ceiling toward LIMIT_MIN.
				maxErrorCount = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_TEAMOVERROLE_LIMIT_MIN),
				                                   AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_TEAMOVERROLE_LIMIT_MAX),
				                                   OverrollTotal);
				
				string debuglog = string.Format("팀 수비 오버롤 : {0}, 에러 최대 수 : {1}, 현재 에러 수 : {2}", OverrollTotal, maxErrorCount, ErrorCount);
				Debug.LogFormat(debuglog);
				
			}
			else
			{
				ErrorCount = Singleton<GameGlobal>.Inst.gameMgr.gameInfo.gameScore.awayRecord.errors;
				
				float total = 0f;
				if(Singleton<GameGlobal>.Inst.gameMgr.awayTeam.batters.Length >= 9)
				{
					for(int i=0; i<9; i ++)
					{
						if(Singleton<GameGlobal>.Inst.gameMgr.awayTeam.batters[i] != null)
							total += Singleton<GameGlobal>.Inst.gameMgr.awayTeam.batters[i].playerStatus.GetStatus(PlayerStatusType.C_Defense);
					}
					OverrollTotal = total/9f;
				}
				
				// Same ceiling as the home branch, built from the away lineup.
				maxErrorCount = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_TEAMOVERROLE_LIMIT_MIN),
				                                   AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_TEAMOVERROLE_LIMIT_MAX),
				                                   OverrollTotal);
				
				string debuglog = string.Format("팀 수비 오버롤 : {0}, 에러 최대 수 : {1}, 현재 에러 수 : {2}", OverrollTotal, maxErrorCount, ErrorCount);
				Debug.LogFormat(debuglog);
			}
			
			
			// The test is inclusive, so true means the error count has already reached the
			// ceiling, not just passed it.
			if (ErrorCount >= maxErrorCount)
			{
				string debuglog = string.Format("더 이상 에러발생하면 안됩니다.");
				Debug.LogFormat(debuglog);
				return true;
			}
			return false;
		}
	}

}
