/// <summary>
/// StadiumManager.cs
/// 구장관리 클래스.
/// 야구장, 태양광 설정 
/// </summary>
#region USING
using UnityEngine;
using System.Collections.Generic;
#endregion
/// <summary>
/// Loads a baseball stadium prefab, swaps in its configured materials, skybox and team or
/// advertising textures, and blends the lighting between day and night. Initialize creates the
/// lookup collections and reads the light config. LoadStadium then runs, at once in tool mode and
/// otherwise through the match resource loader. It instantiates the prefab, walks its children into
/// hashStadiumObject, and SetStadiumView applies per-quality materials and blend colors. Inning
/// changes call SetInningDayNight, which picks a state and a start blend; Update raises
/// currBlendValue over time, and each SetDayNight pushes that value into materials, the skybox,
/// ambient colors and the directional light. Low graphics quality pins the blend to 0.
/// </summary>
public class StadiumManager 
{
	#region	PROPERTY
	/// <summary>
	/// Root of the instantiated stadium prefab. Every flag, commercial and dugout call searches
	/// under it, so those calls need a loaded stadium.
	/// </summary>
	public GameObject stadium{get; private set;}
	/// <summary>
	/// Every descendant of the stadium, keyed by object name and filled by CHCallBack. When names
	/// repeat, only the first object met in depth-first order is kept.
	/// </summary>
	public Dictionary<string, GameObject> hashStadiumObject = null;
	/// <summary>
	/// Instantiated skybox materials: three in low quality and six otherwise. SetSkybox finds them
	/// by a substring of their name.
	/// </summary>
	private List<Material> listSkyBoxMtrl = null;
	/// <summary>
	/// Skybox textures keyed as sunnyN_M, with an _l suffix in low quality.
	/// </summary>
	private Dictionary<string, Texture> hashSkyBoxTexture = null;
	/// <summary>
	/// The WORLD_SKY_BOX child, whose materials get the raw blend value rather than the halved one
	/// used for other objects.
	/// </summary>
	private GameObject skybox = null;
	
	/// <summary>
	/// Row for the loaded stadium. It is null until LoadStadium finds one, and SetDayNight and
	/// SetDayNightState do nothing while it is null.
	/// </summary>
	public StadiumData stadiumData = null;
	public StadiumOption stadiumOptionData = null;
	
	/// <summary>
	/// Starts as total. In a versus first inning, SetInningDayNight reads that as no state chosen
	/// yet, so the random pick happens only once.
	/// </summary>
	public StadiumDayNightState daynightType = StadiumDayNightState.total;
	/// <summary>
	/// Progress within the current state, from 0 to 1. calcBlendValue maps it onto the full
	/// day-to-night range.
	/// </summary>
	public float currBlendValue;
	/// <summary>
	/// Amount added to currBlendValue per elapsed second while blendTimer runs. It is replaced by
	/// the config value when a config is loaded.
	/// </summary>
	public float blendSpeed = 0.001f; 
	public CustomTimer blendTimer = new CustomTimer();
	
	/// <summary>
	/// Day, sunset and night colors per object and material, copied from the color table in
	/// SetStadiumView.
	/// </summary>
	public List<BlendColor> listBlendColor = new List<BlendColor>();
	
	public bool isTool;

	public Light directionLight{get;private set;}
	public StadiumConfigData configData{get;private set;}
	/// <summary>
	/// Both return null without a config. SetLightBlend checks isConfig before reading them.
	/// </summary>
	public StadiumLightData dayData { get { return (configData != null)? configData.dayData:null; } }
	public StadiumLightData nightData { get { return (configData != null)? configData.nightData:null; } }
	public bool isConfig {get{return (configData != null)?true:false;}}
	
	private	void LoadStadiumLight()
	{
		// The config is read first so blendSpeed is set before any blending. The light is looked
		// up even when no config exists.
		LoadStadiumConfig();

		LoadDirectionLight();
	}

	private	void LoadStadiumConfig()
	{
		// Without the table instance, configData keeps its previous value (null on first load) and
		// blendSpeed keeps its default.
		if(Singleton<StadiumConfigTBL>.Inst != null)
		{
			configData = Singleton<StadiumConfigTBL>.Inst.configData;
		}

		if( isConfig == false)
		{
			return;
		}

		blendSpeed		= configData.blendSpeed;
	}

	private void LoadDirectionLight()
	{
		// Requires a scene object named "Directional Light" with a Light component; otherwise Find
		// returns null and the GetComponent call throws.
		directionLight = GameObject.Find("Directional Light").GetComponent<Light>();
	}	

	private	void SetLightBlend()
	{
		// Without a light or a config, the ambient colors and the light are left untouched.
		if(null == directionLight || isConfig == false)
		{
			return;
		}

		// Every value uses calcBlendValue, so the day half (0 to 0.5) and the night half (0.5 to
		// 1) together make one lerp from day data to night data. For example, Day state at
		// currBlendValue 1 lands exactly midway.
		RenderSettings.ambientSkyColor 		= Color.Lerp(dayData.skyColor, nightData.skyColor,calcBlendValue);
		RenderSettings.ambientEquatorColor	= Color.Lerp(dayData.equatorColor, nightData.equatorColor,calcBlendValue);
		RenderSettings.ambientGroundColor 	= Color.Lerp(dayData.groundColor, nightData.groundColor,calcBlendValue);

		directionLight.color 				= Color.Lerp(dayData.lightColor, nightData.lightColor,calcBlendValue);
		directionLight.intensity			= Mathf.Lerp(dayData.lightIntensity,nightData.lightIntensity,calcBlendValue);
		directionLight.shadowStrength		= Mathf.Lerp(dayData.shadowStrength,nightData.shadowStrength,calcBlendValue);

		// Euler angles are interpolated component by component before being turned into a
		// rotation, so the path follows the angle numbers, not the shortest arc.
		directionLight.transform.rotation   = Quaternion.Euler( Vector3.Lerp(dayData.vecLightRotation, nightData.vecLightRotation, calcBlendValue));
	}

	/// <summary>
	/// Example: currBlendValue 0.6 gives 0.3 in Day or Sunset and 0.8 in Night.
	/// </summary>
	public float calcBlendValue
	{
		get
		{
			//낮_일몰 밤_일몰 밤블랜드치를 구분
			//낮 0~0.5, 밤:0.5~1.0
			return currBlendValue / 2.0f + ((daynightType == StadiumDayNightState.Night)?0.5f:0.0f);
		}
	}

	/// <summary>
	/// Clears the lookups and destroys the stadium object but keeps the collections, so LoadStadium
	/// can run again without Initialize. The skybox reference and the stadium property are not
	/// cleared here.
	/// </summary>
	public void Reset()
	{
		if(null != hashStadiumObject)	hashStadiumObject.Clear();
		if(null != hashSkyBoxTexture)	hashSkyBoxTexture.Clear();
		if(null != listSkyBoxMtrl) 		listSkyBoxMtrl.Clear();
		if(null != listBlendColor) listBlendColor.Clear();
		
		if(null != stadium)				GameObject.Destroy(stadium);
	}
	
	/// <summary>
	/// Unlike Reset, this sets the collections to null. Initialize must run again before loading,
	/// because LoadSkyBoxResource and SetStadiumView use them without null checks. listBlendColor
	/// is left as it is.
	/// </summary>
	public void Destory()
	{
		if(null != hashStadiumObject)	hashStadiumObject.Clear();
		if(null != listSkyBoxMtrl) 		listSkyBoxMtrl.Clear();
		if(null != hashSkyBoxTexture)	hashSkyBoxTexture.Clear();
		if(null != stadium)				GameObject.Destroy(stadium);

		hashStadiumObject 	= null;
		listSkyBoxMtrl 		= null;
		hashSkyBoxTexture 	= null;
		stadium				= null;
		skybox = null;
	}
	
	public void Update() 
	{
		// The timer is only started by SetInningDayNight, in innings 4 to 6.
		if(blendTimer.Active)
		{
			blendTimer.AddDeltaTime();				
			
			// Time is in seconds. Subtracting one second per step makes the rate blendSpeed per
			// second, with at most one step per frame. With the default 0.001, a full 0 to 1 blend
			// takes about 1000 seconds.
			if(currBlendValue < 1.0f && blendTimer.Time > 1f)
			{
				blendTimer.Time--;
				currBlendValue += blendSpeed;
				SetDayNight(currBlendValue);
				
				// Once the value passes 1, it is clamped and the timer stops.
				if(currBlendValue > 1.0f)
				{
					currBlendValue = 1.0f;
					blendTimer.Active = false;
				}
			}
		}
	}
	#endregion
	
	#region	MAIN
	public void Initialize(bool bTool = false) 
	{
		// Stored so that the parameterless LoadStadium, called later by the resource loader, knows
		// the mode.
		isTool = bTool;
		// Collections are only created when null, so a second Initialize keeps their contents.
		if(null == hashStadiumObject) 	hashStadiumObject 			= new Dictionary<string, GameObject> ();
		if(null == listSkyBoxMtrl) 		listSkyBoxMtrl 				= new List<Material>();
		if(null == hashSkyBoxTexture)	hashSkyBoxTexture 			= new Dictionary<string, Texture> ();

		LoadStadiumLight();
		
		// In a match, the stadium build is queued with the resource loader and runs later; in the
		// tool it is built at once.
		if(!isTool)
		{
			//배경로딩은 크래시 위험해 보임.
			Match.RescLoader.ADD( Match.RescType.Stadium, new Match.dgRescLoad(LoadStadium) );
		}
		else
		{
			LoadStadium(isTool);
		}
	}
	
	/// <summary>
	/// Wrapper with a bool result so it fits the Match.dgRescLoad delegate. It reports true even
	/// when no stadium was found.
	/// </summary>
	bool LoadStadium()
	{
		LoadStadium(isTool);
		return true;
	}
	
	/// <summary>
	/// Stadium loaded in tool mode instead of the match's setInfo value.
	/// </summary>
	public	int devStadiumID = 300001;

	void LoadStadium(bool bTool)
	{
		int nStadiumID = bTool? devStadiumID : Match.Instance.dataMgr.setInfo.stadiumID;
		stadiumData = StadiumTBL.GetData(nStadiumID);
		if(stadiumData != null)
		{
			// The prefab is only built when there is no data manager, when the stadium row is
			// marked as used, or in either home-run module. Otherwise control drops to the
			// fallback below.
			if (   Match.Instance.dataMgr == null
				|| stadiumData.isUsed 
				|| Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunDerby
				|| Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunMode)
			{
				stadium = AssetLoader.LoadAssetWithInstantiate<GameObject>(string.Format("Stadium/{0}",GetStadiumName()),string.Format("Prefab/{0}", stadiumData.resource));
				SetParentStadium();
			}
		}
		
		// Fallback: a fixed stadium ID per project type replaces the requested one. The error is
		// logged whether or not the fallback loads, and it reports the fallback ID.
		if(stadium == null || stadiumData == null)
		{
			if(Config.project == Config.ProjectType.CYVERA) 	{ nStadiumID = 210019; }
			else if(Config.project == Config.ProjectType.SYVIZO)	{ nStadiumID = 200001; }
			else if(Config.project == Config.ProjectType.CPBL)	{ nStadiumID = 220001; }
			
			stadiumData = StadiumTBL.GetData(nStadiumID);
			if(stadiumData != null)
			{
				stadium = AssetLoader.LoadAssetWithInstantiate<GameObject>(string.Format("Stadium/{0}",GetStadiumName()),string.Format("Prefab/{0}", stadiumData.resource));
				SetParentStadium();
			}
			Debug.LogError(string.Format("Not Found Stadium stadium ID ({0}) or Not use Stadium!, Begin Defaualt Stadium!!",nStadiumID));
		}
		
		// Nothing further runs without both a prefab and its data.
		if(null == stadium || stadiumData == null) return;
		
		// Dome stadiums skip skybox loading; SetDayNightState also forces them into the Sunset
		// state.
		if(stadiumData.isDome == false) LoadSkyBoxResource();
		// In a match in HomerunMode, material, flag and commercial setup is skipped. Elsewhere,
		// flags and commercials are only applied when SetStadiumView found option data.
		if(bTool == false && Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunMode)
		{
		}
		else
		{
			if(SetStadiumView(bTool))
			{
				SetFlag(bTool);
				SetCommercial();
			}
		}
		
		// Mode-specific extras are only added in a match, since SetObject reads the match data
		// manager.
		if(bTool == false) SetObject();
		
		stadium.SetActive(true);
	}

	public void SetParentStadium()
	{
		// If no [Stadium] root exists, the stadium stays at the scene root.
		GameObject pGo = GameObject.Find("[Stadium]");
		if (pGo == null)
		{
			return;
		}

		stadium.transform.parent = pGo.transform;
	}

	/// <summary>
	/// In a match, the flags show the real teams. In the tool, fixed textures are applied by
	/// position in objs: indices 0 and 1 are flags, and 2 and 3 are dugouts.
	/// </summary>
	public void SetFlag(bool bTool)
	{
		if(bTool == false)
		{
			SetFlag("FLAG_AWAY_01", Match.Instance.gameMgr.awayTeam.teamInfo.teamID, false);
			SetFlag("FLAG_HOME_01", Match.Instance.gameMgr.homeTeam.teamInfo.teamID, true);
		}
		else
		{
			string[] objs = new string[4]{"FLAG_AWAY_01","FLAG_HOME_01","DUGOUT_HOME","DUGOUT_AWAY"};
			for(int i=0;i<objs.Length;i++)
			{
				// Transform.Find with a plain name only matches direct children, so these objects
				// must sit directly under the stadium root.
				Transform tf = stadium.transform.Find(objs[i]);
				if(null != tf)
				{
					MeshRenderer mr = tf.gameObject.GetComponent<MeshRenderer>();
					if(null != mr)
					{
						if(i >= 2)
						{
							string name = string.Format("Dugout/{0}", (i == 2)?"DUG01002":"DUG08002");
							Texture tex = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, name);
							
							if(null != tex)
							{
								mr.material.mainTexture = tex;
							}
							
						}
						else
						{
							string name = string.Format("Flag/{0}",  (i == 0)?"FLG01002":"FLG10001");
							Texture tex = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, name);
							
							if(null != tex)
							{
								mr.material.mainTexture = tex;
							}
						}
					}
				}
			}
		}		
	}

	public void SetCommercial()
	{
		// Slide boards share one texture whatever the index; see SetCommercial.
		SetCommercial("commercial_01", 1);
		SetCommercial("commercial_02", 2);
		SetCommercial("_led_01", 1);
		SetCommercial("SLIDE_C_01", 1, true);
		SetCommercial("SLIDE_C_02", 2, true);
		SetCommercial("SLIDE_C_03", 3, true);
	}

	public void SetInningDayNight(int nInning)
	{
		// In the first inning of a versus game, the state is picked at random once and no timed
		// blend runs.
		if(Match.Instance.dataMgr.gameMode == Match.GameMode.Versus && Singleton<VersusManager>.Inst.vsCurrent != null && Singleton<VersusManager>.Inst.vsCurrent.inningType == Versus.eInningType.Inning1)
		{
			blendTimer.Active = false;
			
			if(daynightType != StadiumDayNightState.total) return;
			                                                
			// Range(0,100) yields 0 to 99. Values 0 to 33 give plain day (blend 0), 35 to 67 give
			// full sunset (Day at 1), and the rest, including 34, give full night.
			int nTotalRandom = UnityEngine.Random.Range(0, 100);
			if(nTotalRandom <= 33)
			{
				SetDayNightState(StadiumDayNightState.Day);
				SetDayNight(0.0f);
			}
			else if(nTotalRandom > 34 && nTotalRandom <= 67)
			{
				SetDayNightState(StadiumDayNightState.Day);
				SetDayNight(1.0f);
			}
			else
			{
				SetDayNightState(StadiumDayNightState.Night);
				SetDayNight(1.0f);
			}
			
			return;
		}
		
		// Domes always take the fixed night branch below; SetDayNightState then turns that into
		// Sunset.
		if(this.stadiumData.isDome)			nInning = 7;
		
		// Innings outside 1 to 12 match no case and leave the state unchanged.
		switch(nInning)
		{
			case 1:		//낮밤1
			case 2:
			case 3:
				SetDayNightState(StadiumDayNightState.Day);
				SetDayNight(0.0f);
				break;
			case 4://낮밤2
				SetDayNightState(StadiumDayNightState.Day);
				// Only the bottom half of the 4th starts a blend, from 0.5 of the day half.
				// SetDayNightState above has already set currBlendValue to 0, so here a running
				// timer is what stops the start value being reapplied.
				if(!blendTimer.Active && currBlendValue != 1.0f && Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Bottom)
				{
					SetDayNight(0.5f);
					blendTimer.Active = true;
				}
				break;
			case 5:			//밤1
			case 6:
				SetDayNightState(StadiumDayNightState.Night);
				if(!blendTimer.Active && currBlendValue != 1.0f)
				{
					// Start values step by half-inning through the night half: 5th top 0, 5th
					// bottom 0.25, 6th top 0.5, 6th bottom 0.75. Each then rises through Update.
					if(nInning == 5)
					{
						SetDayNight( (Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Top)?0.0f:0.25f);
					}
					else
					{
						SetDayNight( (Match.Instance.gameMgr.gameInfo.inningType == Match.InningType.Top)?0.5f:0.75f);
					}
					
					blendTimer.Active = true;
				}
				break;
			case 7:			//밤2
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			
				// From the 7th inning on, the blend is fixed at full night and any running blend
				// is stopped.
				blendTimer.Active = false;
				SetDayNightState(StadiumDayNightState.Night);
				SetDayNight(1.0f);
				break;
		}
		
		// Low quality overrides whatever was chosen above with an unblended start.
		if(GameSetting.gQuality == GameSetting.GrapicQuality.Low)
		{
			blendTimer.Active = false;
			SetDayNight(0.0f);
		}
	}
	#endregion
	
	#region	COMMON
	/// <summary>
	/// Returns true only when a texture was applied. A missing object, renderer, table row or
	/// texture, or any other project type, returns false. Reading mr.material gives this renderer
	/// its own material instance, so other objects sharing the material are unaffected.
	/// </summary>
	public bool SetFlag(string szObject, int nTeamID, bool bHome)
	{
		Transform tf = stadium.transform.Find(szObject);
		if(null != tf)
		{
			MeshRenderer mr = tf.gameObject.GetComponent<MeshRenderer>();
			if(null != mr)
			{
				// CYVERA and CPBL use one shared flag texture. SYVIZO picks the team's home or away flag
				// by index 1 or 0.
				switch(Config.project)
				{
				case Config.ProjectType.CYVERA:
				case Config.ProjectType.CPBL:
					
					Texture tex = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, "Flag/FLG99001");
					if(null != tex)
					{
						mr.material.mainTexture = tex;
						return true;
					}
					break;
					
				case Config.ProjectType.SYVIZO:
					TeamListData data = TeamListTBL.GetData(nTeamID);
					if(data != null)
					{
						string name = string.Format("Flag/{0}",  data.teamFlag[bHome?1:0]);
						Texture tex1 = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, name);
						
						if(null != tex1)
						{
							mr.material.mainTexture = tex1;
							return true;
						}
					}
					
					break;
				}
			}
		}
		
		return false;
	}
	/// <summary>
	/// Scans only the stadium's direct children, in order, and stops at the first whose name
	/// contains szObject, so only that object changes. Non-slide boards load commercial_0 followed
	/// by the index (index 2 gives commercial_02); slide boards always load slide_c_01.
	/// </summary>
	public bool SetCommercial(string szObject, int nIndex, bool bSlide = false)
	{
		for(int i=0;i<stadium.transform.childCount;i++)
		{
			Transform tf = stadium.transform.GetChild(i);
			if(null != tf)
			{
				if(tf.name.Contains(szObject))
				{
					MeshRenderer mr = tf.gameObject.GetComponent<MeshRenderer>();
					if(null != mr)
					{
						if(null != mr.material)
						{
							Texture tex = null;
							if(bSlide == false)
							{
								tex = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, string.Format("Commercial/commercial_0{0}", nIndex));
							}
							else
							{
								tex = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, string.Format("Commercial/slide_c_01"));
							}
							
							if(null != tex)
							{
								mr.material.mainTexture = tex;
								return true;
							}
						}
					}
					// The loop ends at the first name match even when its texture failed to load,
					// so later matching children are not tried.
					break;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Adds or hides mode-specific objects after the stadium is built.
	/// </summary>
	public void SetObject()
	{
		switch(Match.Instance.dataMgr.moduleType)
		{
		case Match.PlayModuleType.HomerunDerby:

			// Home Run Derby adds its own prefab under the [Stadium] root, placed at the world
			// origin.
			GameObject go = AssetLoader.LoadAsset<GameObject>("Stadium/A_ETC/Prefab/HOMERUN_DERBY");
			if(null == go) return;

			GameObject clone = GameObject.Instantiate(go) as GameObject;
			if(null != clone)
			{
				GameObject pGo = GameObject.Find("[Stadium]");
				if (pGo != null)
				{
					clone.transform.parent		= pGo.transform;
				}
				clone.transform.localScale	= Vector3.one;
				clone.transform.position	= Vector3.zero;
				clone.SetActive(true);
			}
		break;
		case Match.PlayModuleType.HomerunMode:
			//홈런존에서는 이미 만들어져있음
			break;
		// Outside the four post-season series, POST_OBJ_01 is hidden if it was collected; during
		// post-season it stays as the prefab has it.
		default:			
			GameObject postObject;
			//포스트 아닐때만
			if(!(Singleton<SeasonManager>.Inst.seriesType == SeasonSeries.PostSeason_A ||
				Singleton<SeasonManager>.Inst.seriesType == SeasonSeries.PostSeason_B ||
				Singleton<SeasonManager>.Inst.seriesType == SeasonSeries.PostSeason_C ||
				Singleton<SeasonManager>.Inst.seriesType == SeasonSeries.PostSeason_S))
			{
				if(hashStadiumObject.TryGetValue("POST_OBJ_01", out postObject)) 
				{
					postObject.SetActive(false);
				}
			}
			
			break;
		}
	}
	#endregion

	#region	SKYBOX
	/// <summary>
	/// Low quality loads three _l materials and only the sunny1 textures. Otherwise it loads six
	/// materials (SkyBox0_* and SkyBox1_*) and the sunny1 to sunny3 textures, which SetSkybox pairs
	/// for blending. Texture paths are the stadium's skybox folder plus the stadium's szInitial and
	/// the key.
	/// </summary>
	public void LoadSkyBoxResource()
	{
		// Both collections are cleared first, because LoadSkyBoxTexture adds keys with
		// Dictionary.Add, which throws on a key that already exists.
		listSkyBoxMtrl.Clear();
		hashSkyBoxTexture.Clear();
		
		string szPath = string.Format(ResourcePathConfig.g_PathStadium, GetStadiumName(),"SKYBOX");
		
		if(GameSetting.gQuality == GameSetting.GrapicQuality.Low)
		{
			// Instantiate gives the manager its own copies, named with a (Clone) suffix, so _Blend
			// and texture changes do not touch the loaded assets.
			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_0_l")) as Material);
			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_1_l")) as Material);
			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_2_l")) as Material);
			
			LoadSkyBoxTexture("sunny1_1_l",szPath+string.Format("{0}_sunny1_1_l",stadiumData.szInitial));
			LoadSkyBoxTexture("sunny1_2_l",szPath+string.Format("{0}_sunny1_2_l",stadiumData.szInitial));
			LoadSkyBoxTexture("sunny1_3_l",szPath+string.Format("{0}_sunny1_3_l",stadiumData.szInitial));
		}
		else
		{	
			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_0")) as Material);
			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_1")) as Material);
			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_2")) as Material);

			LoadSkyBoxTexture("sunny1_1",szPath+string.Format("{0}_sunny1_1",stadiumData.szInitial));
			LoadSkyBoxTexture("sunny1_2",szPath+string.Format("{0}_sunny1_2",stadiumData.szInitial));
			LoadSkyBoxTexture("sunny1_3",szPath+string.Format("{0}_sunny1_3",stadiumData.szInitial));

			LoadSkyBoxTexture("sunny2_1",szPath+string.Format("{0}_sunny2_1",stadiumData.szInitial));
			LoadSkyBoxTexture("sunny2_2",szPath+string.Format("{0}_sunny2_2",stadiumData.szInitial));
			LoadSkyBoxTexture("sunny2_3",szPath+string.Format("{0}_sunny2_3",stadiumData.szInitial));		

			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_0")) as Material);
			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_1")) as Material);
			listSkyBoxMtrl.Add(MonoBehaviour.Instantiate(AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_2")) as Material);
			
			LoadSkyBoxTexture("sunny3_1",szPath+string.Format("{0}_sunny3_1",stadiumData.szInitial));
			LoadSkyBoxTexture("sunny3_2",szPath+string.Format("{0}_sunny3_2",stadiumData.szInitial));
			LoadSkyBoxTexture("sunny3_3",szPath+string.Format("{0}_sunny3_3",stadiumData.szInitial));
		}		
	}
	
	/// <summary>
	/// GetBundleName splits the texture path into a loader path and a bundle name. Whatever
	/// AssetLoader returns is stored under hashKey.
	/// </summary>
	private	void LoadSkyBoxTexture(string hashKey, string szTexture)
	{
		string path,bundle;
		
		GetBundleName(szTexture,out path, out bundle);
		hashSkyBoxTexture.Add(hashKey, AssetLoader.LoadAsset<Texture>(path, bundle));
	}
	/// <summary>
	/// Returns the first skybox material whose name contains szFlag, after filling its textures. In
	/// normal quality, _FTex1 and _FTex2 get a neighbouring pair: weather 0 pairs sunny1 with
	/// sunny2, and weather 1 pairs sunny2 with sunny3. In low quality only _MainTex is set. Returns
	/// null when no material matches.
	/// </summary>
	public Material SetSkybox(string szFlag)
	{
		Material mat = FindSkiboxMaterial(szFlag);
		if(null != mat)
		{
			Texture tex = null;
			Texture tex1 = null;
			
			// A key missing from the dictionary leaves tex or tex1 null, and that null is then
			// written to the texture slot.
			switch(szFlag)
			{
			case "0_0"://날씨01
				hashSkyBoxTexture.TryGetValue("sunny1_1", out tex);
				hashSkyBoxTexture.TryGetValue("sunny2_1", out tex1);
				break;
			case "0_1":				
				hashSkyBoxTexture.TryGetValue("sunny1_2", out tex);
				hashSkyBoxTexture.TryGetValue("sunny2_2", out tex1);
				break;
			case "0_2":				
				hashSkyBoxTexture.TryGetValue("sunny1_3", out tex);
				hashSkyBoxTexture.TryGetValue("sunny2_3", out tex1);
				break;

			case "1_0"://날씨02
				hashSkyBoxTexture.TryGetValue("sunny2_1", out tex);
				hashSkyBoxTexture.TryGetValue("sunny3_1", out tex1);
				break;
			case "1_1":				
				hashSkyBoxTexture.TryGetValue("sunny2_2", out tex);
				hashSkyBoxTexture.TryGetValue("sunny3_2", out tex1);
				break;
			case "1_2":				
				hashSkyBoxTexture.TryGetValue("sunny2_3", out tex);
				hashSkyBoxTexture.TryGetValue("sunny3_3", out tex1);
				break;

			case "0_0_l":
				hashSkyBoxTexture.TryGetValue("sunny1_1_l", out tex);
				break;
			case "0_1_l":				
				hashSkyBoxTexture.TryGetValue("sunny1_2_l", out tex);
				break;
			case "0_2_l":				
				hashSkyBoxTexture.TryGetValue("sunny1_3_l", out tex);
				break;
			}

			if(GameSetting.gQuality == GameSetting.GrapicQuality.Low)
			{
				mat.SetTexture("_MainTex", tex);
			}
			else
			{
				mat.SetTexture("_FTex1", tex);
				mat.SetTexture("_FTex2", tex1);
			}
		}
		
		return mat;
	}
	#endregion
	
	#region	DUG_OUT
	/// <summary>
	/// Looks up the uniform row and applies its dugout texture to the named direct child. Returns
	/// false when any step in that chain is missing.
	/// </summary>
	public bool SetDugOut(string szName, int nUniformID)
	{
		Transform tf = stadium.transform.Find(szName);
		if(null != tf)
		{
			MeshRenderer mr = tf.gameObject.GetComponent<MeshRenderer>();
			if(null != mr)
			{
				if(null != mr.material)
				{
					TeamUniformData data = TeamUniformTBL.GetData(nUniformID);
					if(data != null)
					{
						Texture tex = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, string.Format("Dugout/{0}", data.szDugOut));
						if(null != tex)
						{
							mr.material.mainTexture = tex;
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	#endregion
	
	#region STADIUM_DAY_NIGHT_CONTROL
	/// <summary>
	/// Writes the blend to every collected object's shared materials, then to the skybox and the
	/// lights. Low quality forces the value to 0, and stadiumData must be loaded.
	/// </summary>
	public void SetDayNight(float _fBlend)
	{
		if(stadiumData == null) return;
		if(GameSetting.gQuality == GameSetting.GrapicQuality.Low)
		{
			_fBlend = 0.0f;
		}
		
		this.currBlendValue = _fBlend;
		
		// Changes go through sharedMaterials, so every renderer using the same material sees them.
		foreach(KeyValuePair<string,GameObject> go in hashStadiumObject)
		{
			MeshRenderer renderer = go.Value.GetComponent<MeshRenderer>();
			if(null != renderer)
			{
				for(int i=0;i<renderer.sharedMaterials.Length;i++)
				{
					// Empty slots come from SetStadiumView, where Default-Material entries become
					// null.
					if(null == renderer.sharedMaterials[i]) continue;
					if(renderer.sharedMaterials[i].name.Equals("Default-Material")) continue;
					
					float blendValue = this.currBlendValue;
					// The skybox object uses the raw value. All other objects use the same
					// halved-and-offset value as calcBlendValue, so Day at 0.6 gives 0.3 and Night
					// at 0.6 gives 0.8.
					if(!go.Value.name.Equals("WORLD_SKY_BOX"))
					{	
						blendValue = currBlendValue / 2.0f + ((daynightType == StadiumDayNightState.Night)?0.5f:0.0f);	
					
						if(go.Value.name.Equals("LIGHT_RAY"))
						{
							// Light rays show only at night or in the second half of the day
							// blend: Day at 0.4 hides them and Day at 0.6 shows them.
							renderer.enabled = (currBlendValue > 0.5f || daynightType == StadiumDayNightState.Night)?true:false;		
						}					
					}
					
					
					ShaderData outs = ShaderTBL.GetData(renderer.sharedMaterials[i].shader.name);
					
					// Only shaders the table marks with useBlendColor get _Blend; others keep
					// their value.
					if(outs != null && outs.useBlendColor)
					{
						renderer.sharedMaterials[i].SetFloat("_Blend",blendValue);			
					}

					#region CachedMaterialLoad_Color
					BlendColor color = FindBlendColor(go.Value.name, renderer.sharedMaterials[i].name);

					if(null != color)
					{
						// Colors lerp with the raw value: day to sunset in Day or Sunset, and
						// sunset to night in Night.
						renderer.sharedMaterials[i].color = (daynightType != StadiumDayNightState.Night) ? 
																(Color)Color32.Lerp(color.day, color.sunset, this.currBlendValue) :
																(Color)Color32.Lerp(color.sunset, color.night, this.currBlendValue);				
					}

					#endregion CachedMaterialLoad_Color
				}
			}
		}
		
		// The skybox materials are the day or night set chosen in SetDayNightState, so they take
		// the raw value within that set.
		if(null != skybox)
		{
			MeshRenderer skyBoxMR = skybox.GetComponent<MeshRenderer>();
			for(int i=0;i<skyBoxMR.sharedMaterials.Length;i++)
			{
				if(null == skyBoxMR.sharedMaterials[i]) continue;
				skyBoxMR.sharedMaterials[i].SetFloat("_Blend",this.currBlendValue);			
			}
			
		}
		SetLightBlend();
	}
	/// <summary>
	/// Sets the day night.
	/// </summary>
	/// <param name="eState">E state.</param>
	public void SetDayNightState(StadiumDayNightState eState, bool isFix = false)
	{
		if(stadiumData == null) return;
		
		this.daynightType = stadiumData.isDome?StadiumDayNightState.Sunset:eState;	
		if(!isFix)	SetDayNight(0.0f);

		if(null != this.skybox)
		{
			MeshRenderer renderer = this.skybox.GetComponent<MeshRenderer>();
			
			if(null != renderer)
			{
				// Three slots, one per skybox material index 0 to 2. In normal quality, a state
				// other than Day, Sunset or Night leaves them null.
				Material[] mats = new Material[3];

   				if(GameSetting.gQuality == GameSetting.GrapicQuality.Low)
				{
					mats[0] = SetSkybox("0_0_l");
					mats[1] = SetSkybox("0_1_l");
					mats[2] = SetSkybox("0_2_l");
					
					this.daynightType = stadiumData.isDome?StadiumDayNightState.Sunset:StadiumDayNightState.Day;
				}
				else
				{
					switch(this.daynightType)
					{
						case StadiumDayNightState.Day:
						case StadiumDayNightState.Sunset:
							mats[0] = SetSkybox("0_0");
							mats[1] = SetSkybox("0_1");
							mats[2] = SetSkybox("0_2");
							break;
						case StadiumDayNightState.Night:
							mats[0] = SetSkybox("1_0");
							mats[1] = SetSkybox("1_1");
							mats[2] = SetSkybox("1_2");
							break;
					}
				}
				
				renderer.sharedMaterials = mats;
			}
		}
		
		// Applied again after the skybox swap so that low quality ends at 0.
		if(GameSetting.gQuality == GameSetting.GrapicQuality.Low)
		{
			SetDayNight(0.0f);
		}
	}
	#endregion

	#region	SET_STADIUM_OBJECT
	/// <summary>
	/// Rebuilds the name lookup, then replaces each listed object's materials for this stadium and
	/// quality, loads the blend colors, and sets the day-night state. Returns false, with materials
	/// untouched, when no option row exists.
	/// </summary>
	public bool SetStadiumView(bool bTool = false)
	{
		listBlendColor.Clear();
		hashStadiumObject.Clear();
		
		IterateChildren(stadium, CHCallBack, true);

		stadiumOptionData = StadiumOptionTBL.GetData(stadiumData.uID, GameSetting.gQuality);
		if(stadiumOptionData != null)
		{
			for(int i=0;i<stadiumOptionData.nObjectCnt;i++)
			{
				GameObject go;
				if(hashStadiumObject.TryGetValue(stadiumOptionData.objects[i].szObject, out go))
				{
					if(go.name.Equals("WORLD_SKY_BOX"))
					{
						skybox = go;									
					}
					else
					{
						MeshRenderer renderer = go.GetComponent<MeshRenderer>();
						if(null != renderer)
						{
							// Objects with a material count of zero keep the prefab's materials.
							if(stadiumOptionData.objects[i].nMaterialCnt == 0) continue;

							// The new array has nMaterialCnt slots, but only indices also present
							// on the renderer are filled. A renderer with 2 materials and a count
							// of 3 leaves slot 2 null; a renderer with 4 and a count of 3 drops
							// the fourth.
							Material[] mats = new Material[stadiumOptionData.objects[i].nMaterialCnt];
							
							for(int j=0;j<renderer.sharedMaterials.Length;j++)
							{
								if(j >= mats.Length) continue;
								
								mats[j] = SetMaterial(stadiumData.uID, stadiumOptionData.objects[i], j);
							}
							renderer.sharedMaterials = mats;							
						}
					}
					
				}
			}

			#region CachedMaterialLoad_Color
			// Colors are read only when the color table has rows at all.
			Dictionary<int, StadiumColor> dic = StadiumOptionColorTBL.GetDicData();
			if(dic != null && dic.Count != 0)
			{
				StadiumColor data = StadiumOptionColorTBL.GetData(stadiumData.uID, (int)GameSetting.gQuality);
				if(data != null)
				{
					foreach(BlendColor bc in data.colorData)
					{
						// Each entry is copied, so clearing or editing listBlendColor does not
						// alter the table's own objects.
						BlendColor add = new BlendColor();
						add.szGo = bc.szGo;
						add.szMtrl = bc.szMtrl;
						add.day = bc.day;
						add.sunset = bc.sunset;
						add.night = bc.night;

						listBlendColor.Add(add);
					}
				}
			}
			#endregion CachedMaterialLoad_Color

			// Tool mode and low quality stop at plain day. A match also applies the team dugouts
			// and the current inning's state.
			if(bTool || GameSetting.gQuality == GameSetting.GrapicQuality.Low)
			{
				SetDayNightState(StadiumDayNightState.Day);
			}
			else
			{
				SetDugOut("DUGOUT_AWAY", Match.Instance.gameMgr.awayTeam.teamInfo.awayUniformID);
				SetDugOut("DUGOUT_HOME", Match.Instance.gameMgr.homeTeam.teamInfo.homeUniformID);
				SetInningDayNight(Match.Instance.gameMgr.gameInfo.inning);
			}
			
			return true;
		}
		
		
		return false;
	}
	/// <summary>
	/// Swaps in a prebuilt stadium object. The old one is hidden, not destroyed, and only the name
	/// lookup and the skybox reference are rebuilt; option materials, blend colors and skybox
	/// resources are not loaded.
	/// </summary>
	public void SetStadiumView_FullPrefab(GameObject _stadium)//event용 불러오기방식
	{
		if(null != stadium)
		{
			stadium.SetActive(false);
		}
		
		stadium = _stadium;
		
		if(null == hashStadiumObject) 	hashStadiumObject 			= new Dictionary<string, GameObject> ();
		hashStadiumObject.Clear();
		
		IterateChildren(stadium, CHCallBack, true);
		
		GameObject go;
		if(hashStadiumObject.TryGetValue("WORLD_SKY_BOX", out go))
		{
			skybox = go;									
		}

		stadium.SetActive(true);
	}
	/// <summary>
	/// Builds one material slot from option data. Default-Material gives null. Otherwise the asset
	/// is loaded and copied, then given its color, its textures with tiling and offset, and its
	/// float values, using property names from the shader table row. If the shader has no row, the
	/// copy keeps the asset's values.
	/// </summary>
	public Material SetMaterial(int nTeamNo, StadiumObject obj, int nMaterialIndex)
	{
		StadiumMaterial mat = obj.materials[nMaterialIndex];
		
		string path = string.Empty;
		string bundle = string.Empty;
		
		if(mat.szMaterial.Equals("Default-Material")) return null;
		
		GetBundleName(mat.szMaterial,out path, out bundle);
		
		UnityEngine.Object asset = AssetLoader.LoadAsset<UnityEngine.Object>(path, bundle);
		if(null == asset)
		{
			return null;
		}
		
		// The copy keeps per-stadium settings from changing the loaded asset.
		Material m = UnityEngine.Object.Instantiate(asset) as Material;
		
		ShaderData outs = ShaderTBL.GetData(m.shader.name);
		if(null != m && outs != null)
		{
			m.SetColor(outs.textureColorName, mat.Color[0]);
			
			// Texture i goes to outs.textureName[i], so the material row and the shader row must
			// agree in order and count.
			for(int i=0;i<mat.nTextureCnt;i++)
			{
				GetBundleName(mat.szTexture[i],out path, out bundle);
				Texture tex = AssetLoader.LoadAsset<Texture>(path, bundle);
				
				m.SetTexture(outs.textureName[i], tex);
				m.SetTextureScale(outs.textureName[i],mat.ptTiling[i]);
				m.SetTextureOffset(outs.textureName[i],mat.ptOffset[i]);
			}
			
			for(int i=0;i<mat.valueCount;i++)
			{
				m.SetFloat(outs.valueName[i], mat.fValue[i]);
			}
		}
		
		return m;
	}
	
	public delegate void ChildHandler(GameObject child);
	
	/// <summary>
	/// Visits descendants depth-first, calling the handler on each child before its own children.
	/// </summary>
	public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
	{
		DoIterate(gameObject,childHandler,recursive);
	}
	
	private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
	{
		if(null == gameObject)
		{
			return;
		}
		
		// Objects whose names contain Display_3DUI or Time_3DUI are not descended into. CHCallBack
		// also skips them, so neither they nor their children reach the lookup.
		if(gameObject.name.Contains("Display_3DUI") || gameObject.name.Contains("Time_3DUI"))
		{
			return;
		}
		
		int cnt = 0;
		Transform child = null;
				
		for(cnt=0; cnt < gameObject.transform.childCount; ++cnt)
		{
			child = gameObject.transform.GetChild(cnt);
			childHandler(child.gameObject);
			
			if(recursive)
			{
				DoIterate(child.gameObject,childHandler,true);
			}
		}
	}
	
	private void CHCallBack(GameObject child)
	{
		if(child.name.Contains("Display_3DUI") || child.name.Contains("Time_3DUI"))	return;
		
		if(!hashStadiumObject.ContainsKey(child.name))
		{
			hashStadiumObject.Add(child.name, child);
		}
	}
	
	/// <summary>
	/// Returns the first material, in load order, whose name contains szName, or null before any
	/// skybox load.
	/// </summary>
	public Material FindSkiboxMaterial(string szName)
	{
		if(null != listSkyBoxMtrl)
		{
			for(int i=0;i<listSkyBoxMtrl.Count;i++)
			{
				if(listSkyBoxMtrl[i].name.Contains(szName))
				{
					return listSkyBoxMtrl[i];
				}
			}
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Removes every occurrence of stadium_ from the resource name, so stadium_abc gives abc.
	/// Returns an empty string when no data is loaded.
	/// </summary>
	public string GetStadiumName()
	{
		if(stadiumData != null)
		{
			return stadiumData.resource.Replace("stadium_",string.Empty);
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Matches exactly on the object name and on the material name with the (Clone) and (Instance)
	/// suffixes removed; for example, Seats(Clone) (Instance) becomes Seats. Returns the first
	/// match or null.
	/// </summary>
	public BlendColor FindBlendColor(string szGo, string szMtrl)
	{
		if(null == listBlendColor || listBlendColor.Count == 0) return null;
		
		foreach(BlendColor bc in listBlendColor)
		{
			string tmp = szMtrl.Replace("(Clone)",string.Empty);
			tmp = tmp.Replace(" (Instance)",string.Empty);
			
			if(bc.szMtrl.Equals(tmp) && szGo.Equals(bc.szGo)) return bc;
		}
		return null;
	}
	/// <summary>
	/// Unlike FindBlendColor, this matches by substring on both names and returns the index of the
	/// first hit, or -1.
	/// </summary>
	public int FindBlendColorIndex(string szGo, string szMtrl)
	{
		if(null == listBlendColor || listBlendColor.Count == 0) return -1;
		
		for(int i=0;i<listBlendColor.Count;i++)
		{
			if(szMtrl.Contains(listBlendColor[i].szMtrl) && szGo.Contains(listBlendColor[i].szGo)) return i;
		}
		return -1;
	}
	
	/// <summary>
	/// Splits on '/' into a loader path made of the first two segments and a bundle name made of
	/// the rest. For example, A/B/C/D gives A/B and C/D, and A/B/C/ gives C because an empty
	/// segment adds no slash. The input needs at least two segments, or split[1] throws.
	/// </summary>
	public void GetBundleName(string szFullPath, out string path, out string bundle)
	{
		path = string.Empty;
		bundle = string.Empty;
		
		string[] split = szFullPath.Split('/');
		if(null != split)
		{
			path = string.Format("{0}/{1}",split[0],split[1]);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			for(int i=2;i<split.Length;i++)
			{
				if(i > 2 && !string.IsNullOrEmpty(split[i]))
				{
					sb.Append("/");
				}
				
				sb.Append(split[i]);
			}
			
			bundle = sb.ToString();
		}
	}
	#endregion
}
