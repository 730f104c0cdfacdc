/*
 * Keeps a frame sprite over the strike zone. Refresh projects the zone rectangle's two corners
 * from game world to screen, centres the transform between them and sizes the sprite to their
 * distance in NGUI units. It reruns when the game raises OnResizeStrikeZone, which Init registers,
 * and on every state entry while the UI is active.
 */
using UnityEngine;
using Match;

/// <summary>
/// 스트라이크 존 테두리 : 존(Utility.strikeZoneSize)을 화면으로 옮겨 위치와 크기를 맞춘다.
/// 카메라나 존 크기가 바뀌면 (OnResizeStrikeZone) 다시 맞춘다.
/// </summary>
public class MatchStrikeZoneUI : UIBase, IGameStateUI
{
	[SerializeField] private UISprite sprite_Zone;

	private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public override void Init()
	{
		base.Init();
		// The resize handler is registered only if a game manager already exists when Init runs.
		if (gameMgr != null)
			gameMgr.gameInterface.AttachDelegate("OnResizeStrikeZone", OnResize);
	}

	public void Refresh()
	{
		Rect zone = Utility.strikeZoneSize;
		Vector2 lb = GameUtil.GameWorldToScreen(new Vector3(zone.xMin, zone.yMin, 0f));
		Vector2 rt = GameUtil.GameWorldToScreen(new Vector3(zone.xMax, zone.yMax, 0f));

		transform.position = GameUtil.ScreenToNGUIWorld((lb + rt) * 0.5f);
		if (sprite_Zone != null)
		{
			// Abs keeps the width and height positive even if the projection flips an axis, so the
			// corner order does not matter.
			Vector2 size = (rt - lb) * GameUtil.resolutionToNGUI;
			sprite_Zone.width = Mathf.RoundToInt(Mathf.Abs(size.x));
			sprite_Zone.height = Mathf.RoundToInt(Mathf.Abs(size.y));
		}
	}

	private void OnResize(object[] args)
	{
		Refresh();
	}

	public void OnEnter(StateType state)
	{
		if (isActive)
			Refresh();
	}

	public void OnUpdate(StateType state) { }

	public void OnExit(StateType state) { }
}
