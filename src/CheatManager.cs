/*
 * Builds six debug components on its own GameObject in Start and hands each one this manager
 * through Initialize. The typed properties read them back by fixed array index.
 */
using UnityEngine;
using Match;

public class CheatManager : MonoBehaviour
{
	[HideInInspector]
	public cheatBase[]			cheat;
	
	public cheatType		type	{ get; private set; }

	/// <summary>
	/// Each accessor casts a fixed slot, so the AddComponent order in Start must match these
	/// indexes. Reading one before Start has run hits a null array.
	/// </summary>
	public cheat_pitcher	cheatPitcher	{ get { return (cheat_pitcher)cheat[0]; } }
	public cheat_batter		cheatBatter		{ get { return (cheat_batter)cheat[1]; } }
	public cheat_runner		cheatRunner		{ get { return (cheat_runner)cheat[2]; } }
	public cheat_defenser	cheatDefenser	{ get { return (cheat_defenser)cheat[3]; } }
	public cheat_util		cheatUtil		{ get { return (cheat_util)cheat[4]; } }
	public cheat_camera		cheatCamera		{ get { return (cheat_camera)cheat[5]; } }
	
	void Start()
	{	
		cheat = new cheatBase[6];
		cheat[0] = gameObject.AddComponent <cheat_pitcher>();
		cheat[1] = gameObject.AddComponent <cheat_batter>();
		cheat[2] = gameObject.AddComponent <cheat_runner>();
		cheat[3] = gameObject.AddComponent <cheat_defenser>();
		
		cheat[4] = gameObject.AddComponent <cheat_util>();
		cheat[5] = gameObject.AddComponent <cheat_camera>();
		
		Initialize();
	}

	/// <summary>
	/// Must run after Start has filled every slot, because it calls Initialize on each element in
	/// turn.
	/// </summary>
	public void Initialize ()
	{
		for (int i = 0; i < cheat.Length; ++i)
		{
			cheat[i].Initialize(this);
		}
		
		ShowUI(false);
	}

	public void ShowUI (bool showUI)
	{

	}		
}
