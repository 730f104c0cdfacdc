/*
 * Shows the batter's aiming marker over the strike zone, a bat sprite tilted by the marker's
 * height, a contact box sized from the batter's contact stat, and a five-step power gauge. The
 * marker is placed at the zone's projected screen centre plus joystick deltas. MatchBatterUI
 * drives Refresh, Reposition and SetZoneBatting from joystick, bunt and camera events.
 * SetActive(StateType) decides visibility for each pitch state.
 */
using UnityEngine;
using Match;

/// <summary>
/// 타자 포인트
/// </summary>
public class MatchBatterPointUI : UIBase, IGameStateUI
{
	#region Inspector Variable
	[SerializeField] private GameObject			object_Bat;
	[SerializeField] private UISprite			sprite_ContactBox;
	[SerializeField] private UISprite[] 		sprite_PowerPoints;
	#endregion

	#region Local Variable
	/// <summary>
	/// Refresh adds joystick deltas to this anchor, so Reposition must set it before the first
	/// Refresh.
	/// </summary>
	private Vector2					sZoneScreenPos = Vector2.zero;				// 스트라이크 존 스크린 위치
	#endregion

	#region Property
	private GameManager gameMgr
	{ get{ return Match.Instance.gameMgr; } }
	private GameInfo gameInfo
	{ get{ return gameMgr.gameInfo; } }
	private Player batter
	{ get{ return gameMgr.attackTeam.curBatter; } }
	private Player pitcher
	{ get{ return gameMgr.defenseTeam.pitcher; } }
	#endregion

	#region Main
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();
	}
	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// 파워 인디게이터 연출
	/// </summary>
	public void RefreshPowerPoint()
	{
		if( sprite_PowerPoints == null || sprite_PowerPoints.Length <= 0)
			return;

		Color pointColor = Color.white;
		float power = batter.playerStatus.GetStatus( PlayerStatusType.B_Power );

		// 모든 단계 비활성화
		for( int i=0; i<sprite_PowerPoints.Length; ++i )
			UIUtil.SetActive( sprite_PowerPoints[i], false );

		// Only one step is lit, so the array needs five sprites. For example, a power of 75 fails
		// the first test and passes power <= 80, which lights only sprite_PowerPoints[1]; anything
		// above 130 lights the fifth.
		if( power <= 60 )
		{
			UIUtil.SetActive( sprite_PowerPoints[0], true );
		}
		else if( power <= 80 )
		{
			UIUtil.SetActive( sprite_PowerPoints[1], true );
		}
		else if( power <= 100 )
		{
			UIUtil.SetActive( sprite_PowerPoints[2], true );
		}
		else if( power <= 130 )
		{
			UIUtil.SetActive( sprite_PowerPoints[3], true );
		}
		else
		{
			UIUtil.SetActive( sprite_PowerPoints[4], true );
		}
	}

	/// <summary>
	/// 컨텍트 영역 표시
	/// </summary>
	public void RefreshContactBox()
	{
		if( sprite_ContactBox == null )
			return;

		UIUtil.SetActive( sprite_ContactBox, !gameMgr.isHomerun );

		// A left-handed pitcher selects the batter's B_ContactR stat, and a right-handed one
		// selects B_ContactL.
		float statType = batter.playerStatus.GetStatus( (pitcher.isLeftHand)?PlayerStatusType.B_ContactR:PlayerStatusType.B_ContactL );
		float contact = Utility.Ratio( Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, statType ); // 컨텍트 스탯으로 보간( 최소/최대 한계 )

		float contactGame = 0;

		float inOut = 0.5f;
		contactGame  = GameConfigTBL.GetData(GameConfigType.ContactBoxExtMax);

		// 컨텍트 박스 최소 크기
		float contactMin = GameConfigTBL.GetData( GameConfigType.ContactBoxExtMin );
		// Mathf.Lerp clamps its factor to 0..1, so the width always stays between ContactBoxExtMin
		// and ContactBoxExtMax.
		float contactWidth = Mathf.Lerp( contactMin, contactGame, contact );

		// The box is a square centred on the world origin; a width of 0.3 puts its corners at
		// (-0.15,-0.15) and (0.15,0.15).
		Vector2 contactLT = new Vector3( contactWidth * -(inOut), contactWidth *  -(inOut) );
		Vector2 contactRB = new Vector3( contactWidth *  (inOut), contactWidth *  (inOut) );

		Vector2 zoneLT = GameUtil.GameWorldToScreen( contactLT );
		Vector2 zoneRB = GameUtil.GameWorldToScreen( contactRB );
		// Projecting both corners and subtracting them gives the on-screen extent, which
		// resolutionToWorld scales into sprite units; Abs drops the sign of the difference.
		Vector2 deltaLTRB = ( zoneLT - zoneRB ) * GameUtil.resolutionToWorld;

		sprite_ContactBox.width = Mathf.RoundToInt( Mathf.Abs( deltaLTRB.x ) );
		sprite_ContactBox.height = Mathf.RoundToInt( Mathf.Abs( deltaLTRB.y ) );
	}

	/// <summary>
	/// 컨텍트 포인트 표시
	/// </summary>
	/// <param name="deltaPosition">Delta position.</param>
	public void Refresh( Vector2 deltaPosition )
	{
		transform.position = GameUtil.ScreenToNGUIWorld( sZoneScreenPos + deltaPosition * GameUtil.resolutionToNGUI );

		if( object_Bat != null )
		{
			Vector3 worldPos = GameUtil.NGUIWorldToWorld( transform.position );
			if( batter.isLeftHand )
			{
				// The tilt follows the marker's height above or below 0.82, halved. For a
				// left-handed batter the sign is flipped, and the extra (0,0,1,0) factor turns the
				// bat 180 degrees about z to mirror it.
				object_Bat.transform.rotation = new Quaternion( 0f, 0f, (0.82f - worldPos.y) * 0.5f, 1f ) * new Quaternion( 0f, 0f, 1f, 0f );
			}
			else
			{
				object_Bat.transform.rotation = new Quaternion( 0f, 0f, (worldPos.y - 0.82f) * 0.5f, 1f );
			}
		}
	}

	/// <summary>
	/// 존 배팅 처리
	/// </summary>
	/// <param name="bZoneBatting">If set to <c>true</c> b zone batting.</param>
	public void SetZoneBatting( bool bZoneBatting )
	{
		// The marker is hidden during zone batting, and its anchor is recomputed only when it
		// becomes visible again.
		SetActive( !bZoneBatting );
		if( !bZoneBatting )
		Reposition();
	}

	public void Reposition()
	{
		sZoneScreenPos = GameUtil.GameWorldToScreen( Utility.strikeZoneCenter );
	}
	#endregion

	#region IGameStateUI
	public void OnEnter( StateType state )
	{
		SetActive( state );

		if( state == StateType.PitchAndSteal )
		{
			sZoneScreenPos = GameUtil.GameWorldToScreen( Utility.strikeZoneCenter );
			Reposition();
			Refresh( Vector2.zero );
			RefreshPowerPoint();
			RefreshContactBox();
		}
	}
	public void OnUpdate( StateType state ){}

	public void OnExit( StateType state ){}

	public void SetActive( StateType state )
	{
		bool isActive = false;
		switch( state )
		{
		case StateType.PitchAndSteal:
		case StateType.ThrowWait:
			// Without braces, this test governs only the isActive line; the alpha is set in every
			// case of this group.
			if( gameMgr.isAutoTracking == false && gameInfo.hitResult != HitResult.Balls )
			isActive = (gameInfo.isBuntReady) ? false : true;
			sprite_ContactBox.alpha = 1.0f;
			break;
		case StateType.ThrowStart:
		case StateType.Throw:
			if( gameMgr.isAutoTracking == false && gameInfo.hitResult != HitResult.Balls )
			isActive = (gameInfo.isBuntReady) ? false : true;
			sprite_ContactBox.alpha = 0.5f;
			break;
		case StateType.ThrowEnd:
			// After the pitch the marker stays only for a ball or strike result without zone
			// batting, and never in a bunt stance or when no swing was made.
			if( gameInfo.hitResult == HitResult.Ball || gameInfo.hitResult == HitResult.Strike )
			{
				isActive = (gameMgr.isAutoTracking)? false : true;
			}
			if( gameInfo.isBuntReady )
				isActive = false;
			// 스윙하지 않았을경우에도 비활성화
			if( !gameInfo.isSwing )
				isActive = false;
			break;
		case StateType.TurnEnd:
			// TurnEnd keeps whatever visibility the previous state left.
			isActive = this.isActive;
			break;
		}
		SetActive( isActive );
	}
	#endregion
}
