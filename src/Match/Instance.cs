/*
 * Holds the shared managers for one match in static properties and controls their lifetime.
 * Initialize creates them, sets the rule, config and constant tables to the data's game level, and
 * then initializes the game manager. Update and FixedUpdate pass frames on to the game manager
 * only while resource loading is finished. Destroy tears the game manager down and clears every
 * reference.
 */
using UnityEngine;


namespace Match
{
	public static class Instance
	{
		public	static	DataManager			dataMgr			{ get; private set; }
		public	static	GameManager			gameMgr			{ get; private set; }
		/// <summary>
		/// Falls back to GameMode.None when no data manager is set, for example after Destroy.
		/// </summary>
		public	static	GameMode			gameMode		{ get { return (dataMgr != null) ? dataMgr.gameMode : GameMode.None; } }
		public	static	MatchProtocol		matchProtocol	{ get; private set; }
		public	static	MatchSimulator		matchSimulator	{ get; private set; }
		public	static	RescLoader			rescLoader		{ get; private set; }
		/// <summary>
		/// With no loader this is false, so Update and FixedUpdate are not held back.
		/// </summary>
		public	static	bool				isLoading		{ get { return (rescLoader != null) ? !rescLoader.isDone : false; } }
		public	static	bool				isTutorial		{ get { return gameMode == GameMode.Tutorial; } }


		/// <summary>
		/// data must be non-null, because data.setInfo is read. The simulator flag both creates a
		/// MatchSimulator and is passed on to the game manager.
		/// </summary>
		public static bool Initialize(DataManager data, RescLoader loader = null, bool simulator = false)
		{
			dataMgr			= data;
			gameMgr			= new GameManager ();
			matchProtocol	= new MatchProtocol();
			matchSimulator	= !simulator ? null : new MatchSimulator();
			rescLoader		= (loader != null) ? loader : new RescLoader ();

			// 룰, 설정, 상수 테이블 세팅
			var level = data.setInfo.gameLevel;
			// One level value is cast to all three table level enums, and they are set before the
			// game manager is initialized.
			GameRuleTBL.SetLevel	((GameRuleLevel)	level);
			GameConfigTBL.SetLevel	((GameConfigLevel)	level);
			GlobalConstTBL.SetLevel	((GlobalConstLevel)	level);

			// 게임 메니져 초기화
			if (!gameMgr.Initialize (data, simulator))
				return false;

			return true;
		}

		public static bool Loading()
		{
			// 리소스 로딩중이면 true 반환
			if (!rescLoader.Loading ())
				return false;

			return true;
		}

		public static void Destroy()
		{
			// Destroy
			if (gameMgr != null)
				gameMgr.Destroy ();
			
			gameMgr				= null;
			dataMgr				= null;
			matchProtocol		= null;
			matchSimulator		= null;
			rescLoader			= null;
		}

		public static void Update()
		{
			if (gameMgr != null && !isLoading)
				gameMgr.Update ();
		}

		public static void FixedUpdate()
		{
			if (gameMgr != null && !isLoading)
				gameMgr.FixedUpdate ();
		}
	}
}
