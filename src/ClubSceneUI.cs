/*
 * Scene UI manager for the club screens. It maps each UIType to a prefab path under Club/ and
 * activates or deactivates the screen by its enum index.
 */
using UnityEngine;

public class ClubSceneUI : UIManager 
{
	public enum UIType
	{
		Main = 0,
		Search,
		OccupyMain,
		OccupyField,
		OccupyMatchStart,
		OccupyMatchResult,
		Max
	}

	public override void Init()
	{
		// Slots are reserved for every UIType before base.Init, so the index of each enum value
		// below Max is a valid slot.
		this.NewBases((int)UIType.Max);
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public T ActiveClubSceneUI<T>(UIType type) where T : UIBase
	{
		UIResc res = GetResc(type);
		
		T activeUI = Active<T>((int)type, res);
		if (activeUI == null)
		{
			Debug.LogErrorFormat("[CLUB] UI Active is failed! ( {0} )",
		                     type.ToString());
		}
		
		return activeUI;
	}
	
	public T InactiveClubSceneUI<T>(UIType type) where T : UIBase
	{
		return Inactive<T>((int)type);
	}
	
	UIResc GetResc(UIType type)
	{
		switch (type)
		{
		case UIType.Search: return new UIResc("Club/ClubSearchSceneUI");
		case UIType.Main: return new UIResc("Club/ClubMainSceneUI");
		case UIType.OccupyMain: return new UIResc("Club/ClubOccupyMainSceneUI");
		case UIType.OccupyField: return new UIResc("Club/ClubOccupyFieldSceneUI");
		case UIType.OccupyMatchStart: return new UIResc("Club/ClubOccupyMatchStartSceneUI");
		case UIType.OccupyMatchResult: return new UIResc("Club/ClubOccupyMatchResultSceneUI");
		}
		
		// Max and any unlisted type get an empty UIResc. ActiveClubSceneUI logs an error if
		// activation then returns null.
		return new UIResc();
	}
}
