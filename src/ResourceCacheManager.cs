/*
 * Caches player-model assets (mesh prefabs, materials, textures, animator controllers) in
 * name-keyed dictionaries and builds equipment parts from them. Loading runs in two phases. First,
 * preload methods walk teams, uniforms, players and equipment and collect part ids into
 * listUseParts. Then LoadParts turns each id into calls to LoadMesh, LoadMaterial and LoadTexture,
 * which fetch from AssetLoader only when the asset is not already cached. The Get methods read
 * only what is cached, and GetPartsObject combines them into a part bound to a base skeleton.
 * Initialize or Initialize_Viewer must run first, since they create the dictionaries; isTool and
 * isViewer switch several preload paths.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


using Match;

public class ResourceCacheManager
{
	/// <summary>
	/// Part ids collected by the preload methods and consumed by LoadParts; throughout, a negative
	/// BinarySearch result is taken to mean the id is not yet listed.
	/// </summary>
	private List<int>	listUseParts;
	/// <summary>
	/// Mesh prefabs keyed by AssetLoader.GetAssetName of the name passed to LoadMesh; GetMesh and
	/// GetPartsObject only look entries up by key.
	/// </summary>
	private Dictionary<string, GameObject> hashMesh;
	/// <summary>
	/// Materials keyed by the bare name passed to LoadMaterial; GetMaterial hands out copies, never
	/// these instances.
	/// </summary>
	private Dictionary<string, Material> hashMtrl;
	/// <summary>
	/// Textures keyed by GetAssetName of the load name, except back numbers (folder, font type and
	/// name) and tool-mode name textures (asset name).
	/// </summary>
	private Dictionary<string, Texture> hashTexture;
	/// <summary>
	/// Animator controllers keyed by the full motion string, and this includes cached fallbacks and
	/// null results.
	/// </summary>
	private Dictionary<string, RuntimeAnimatorController> hashSpecialMotion;
	private Dictionary<string, Animation> hashAnimation;
	/// <summary>
	/// Set-item effect rows keyed by part id; GetPartsObject reads them to tint the edge and plasma
	/// materials.
	/// </summary>
	private Dictionary<int, EquipSetEffectData> setItemEffData;
	/// <summary>
	/// Clips loaded by LoadForceResource; GetPartsObject instantiates each one again for every set
	/// part.
	/// </summary>
	private AnimationClip setItemEffAnimation;
	private AnimationClip setItemEffAnimation2;
	
	/// <summary>
	/// isTool and isViewer choose between the in-game, tool and viewer paths for name textures,
	/// back numbers and set-item preloading.
	/// </summary>
	bool	isTool;
	bool	isViewer;
	
	public ResourceCacheManager() { }
	
	/// <summary>
	/// Allocates every cache. For a game it then queues the loaders with RescLoader; for a tool it
	/// runs the force and parts loads at once, with no team preload to fill listUseParts.
	/// </summary>
	public void Initialize(bool bTool = false)
	{
		isTool = bTool;
		isViewer = false;
		
		listUseParts = new List<int>();
		hashMesh = new Dictionary<string, GameObject>();
		hashMtrl = new Dictionary<string, Material>();
		hashTexture = new Dictionary<string, Texture>();
		hashSpecialMotion = new Dictionary<string, RuntimeAnimatorController>();
		hashAnimation = new Dictionary<string, Animation>();
		setItemEffData = new Dictionary<int, EquipSetEffectData>();
		
		if (isTool == false)
		{
			RescLoader.ADD(RescType.Cache, new dgRescLoad(LoadForceResources));	//선수 교체메뉴에서 접근하기 때문에 보이는 팀에 관계없이 강제로 정의된 기본 모델파츠는 모두 로드해 둔다.
 			
			RescLoader.ADD(RescType.Cache, new dgRescLoad(LoadHomeTeamResources));
			RescLoader.ADD(RescType.Cache, new dgRescLoad(LoadAwayTeamResources));
			// LoadParts only loads ids already in listUseParts, which the force and team loaders
			// fill, so it is queued after them.
			RescLoader.ADD(RescType.Cache, new dgRescLoad(LoadPartsResources));
		}
		else
		{
			// In tool mode listUseParts holds only the ids LoadForceResource added, so LoadParts
			// loads just those.
			LoadForceResources();
			LoadPartsResources();
		}
	}
	
	/// <summary>
	/// Viewer entry point. It keeps caches that already exist, creates the checked ones that are
	/// null, and runs the forced loads immediately; it queues nothing and does not call LoadParts.
	/// </summary>
	public void	Initialize_Viewer()
	{
		isTool = false;
		isViewer = true;
		
		if( listUseParts == null )
			listUseParts = new List<int>();
		
		if( hashMesh == null )
			hashMesh = new Dictionary<string, GameObject>();
		
		if( hashMtrl == null )
			hashMtrl = new Dictionary<string, Material>();
		
		if( hashTexture == null )
			hashTexture = new Dictionary<string, Texture>();
		
		if( hashSpecialMotion == null )
			hashSpecialMotion = new Dictionary<string, RuntimeAnimatorController>();
		
		LoadForceResource();
	}
	
	/// <summary>
	/// Adapter for RescLoader's dgRescLoad delegate; like the three below, it reports true whatever
	/// the load did.
	/// </summary>
	private bool LoadForceResources()
	{
		LoadForceResource();
		return true;
	}
	
	/// <summary>
	/// The home and away teams are read from Match.Instance.gameMgr when RescLoader invokes the
	/// delegate, not when Initialize queues it.
	/// </summary>
	private	bool	LoadHomeTeamResources()	{ PreLoadTeamResource(Match.Instance.gameMgr.homeTeam, true); return true; }
	private	bool	LoadAwayTeamResources()	{ PreLoadTeamResource(Match.Instance.gameMgr.awayTeam, false); return true; }
	private	bool	LoadPartsResources()	{ LoadParts(); return true; }
	
	/// <summary>
	/// Empties the mesh, material, texture and motion caches and the part list but keeps the
	/// dictionary objects; the null checks let it run even before Initialize.
	/// </summary>
	public void Destroy()	
	{
		if( hashMesh != null)
		{
			hashMesh.Clear();
		}
		
		if( hashMtrl != null)
		{
			hashMtrl.Clear();
		}

		if( hashTexture != null)
		{
			hashTexture.Clear();
		}
		
		if( hashSpecialMotion != null)
		{
			hashSpecialMotion.Clear();
		}

		if( listUseParts != null )
		{
			listUseParts.Clear();
		}
	}
	
	/// <summary>
	/// Second loading phase: each collected part id becomes asset loads, and ids with no
	/// PlayerDefinePartsItemTBL row are skipped in LoadParts_PartsID.
	/// </summary>
	public void	LoadParts()
	{
		foreach(int partsId in listUseParts )
		{
			LoadParts_PartsID(partsId);
		}
	}
	
	/// <summary>
	/// Loads the part's mesh plus the material and texture entries of the option slot for the
	/// current GameSetting.gQuality, so the quality must be set before preloading.
	/// </summary>
	public void LoadParts_PartsID(int partsId)
	{
		PartsItemData partsItem = PlayerDefinePartsItemTBL.GetData(partsId);
		
		if( partsItem != null )
		{
			LoadPartsMesh(partsItem);
			LoadPartsMaterial(partsItem, (int)GameSetting.gQuality);
			LoadPartsTexture(partsItem, (int)GameSetting.gQuality);
		}
	}
	
	/// <summary>
	/// A mesh name of "0" marks a part with no mesh. Otherwise GetPathParts gives the relative
	/// name, e.g. a glass part "X" becomes "Parts/X" and a type outside the parts list becomes
	/// "Team/X", and GetPathPartsType gives the mesh folder.
	/// </summary>
	public void LoadPartsMesh(PartsItemData item)
	{
		if( item.szMesh != "0" )
		{
			string szName = GetPathParts(item.eType, item.szMesh, PlayerResourceType.Mesh );
			
			LoadMesh(GetPathPartsType(item, PlayerResourceType.Mesh), szName);
		}
		else
		{
			//없는 게 디폴트 일 수 있음
		}
	}
	
	/// <summary>
	/// Materials load by bare name from one folder, so their cache keys equal the szMaterial1 and
	/// szMaterial2 values that GetPartsObject looks up later.
	/// </summary>
	public void LoadPartsMaterial(PartsItemData item, int nGraphicIndex)
	{
		if(item.option[nGraphicIndex].szMaterial1 != "0")
		{
			LoadMaterial(ResourcePathConfig.g_PathPlayerMaterial, item.option[nGraphicIndex].szMaterial1);
		}
		
		if(item.option[nGraphicIndex].szMaterial2 != "0")
		{
			LoadMaterial(ResourcePathConfig.g_PathPlayerMaterial, item.option[nGraphicIndex].szMaterial2);
		}
	}
	
	/// <summary>
	/// Loads up to six textures for one option slot, skipping any named "0". Normal and cube maps
	/// resolve to the normal folders, and plain textures use their own detail path. For example, at
	/// quality index 1 a handL part's szTexture1 "T" with path "P" loads from
	/// g_PathPlayerTextureParts as "P/02_M/T". A team part instead loads from
	/// g_PathPlayerTextureTeam plus "P" as "02_M/T".
	/// </summary>
	public void LoadPartsTexture(PartsItemData item, int nGraphicIndex)
	{
		if( item.option[nGraphicIndex].szNormal1 != "0" )
		{
			LoadTexture(GetPathPartsType(item,PlayerResourceType.Texture,true),	GetPathParts(item.eType, item.option[nGraphicIndex].szNormal1, PlayerResourceType.Texture, true));
		}
		
		if(item.option[nGraphicIndex].szNormal2 != "0")
		{
			LoadTexture(GetPathPartsType(item,PlayerResourceType.Texture,true),	GetPathParts(item.eType, item.option[nGraphicIndex].szNormal2, PlayerResourceType.Texture, true));
		}
		
		if( item.option[nGraphicIndex].szCube1 != "0" )
		{
			LoadTexture(GetPathPartsType(item,PlayerResourceType.Texture,false, true),	GetPathParts(item.eType, item.option[nGraphicIndex].szCube1, PlayerResourceType.Texture,false, true));
		}
		
		if( item.option[nGraphicIndex].szCube2 != "0" )
		{
			LoadTexture(GetPathPartsType(item, PlayerResourceType.Texture, false, true),	GetPathParts(item.eType, item.option[nGraphicIndex].szCube2, PlayerResourceType.Texture, false,true));
		}		
		
		if(item.option[nGraphicIndex].szTexture1 != "0")
		{
			LoadTexture(GetPathPartsType(item, PlayerResourceType.Texture, false, false, item.option[nGraphicIndex].szTexture1Path),	GetPathParts(item.eType, item.option[nGraphicIndex].szTexture1, PlayerResourceType.Texture, false, false, item.option[nGraphicIndex].szTexture1Path));
		}
		
		if(item.option[nGraphicIndex].szTexture2 != "0")
		{
			LoadTexture(GetPathPartsType(item,PlayerResourceType.Texture, false, false, item.option[nGraphicIndex].szTexture2Path),	GetPathParts(item.eType, item.option[nGraphicIndex].szTexture2, PlayerResourceType.Texture, false, false, item.option[nGraphicIndex].szTexture2Path));
		}
	}
	
	/// <summary>
	/// Cache-through load: it returns the cached prefab, or loads and caches it under the key. A
	/// failed load returns null and caches nothing, so the next call tries again.
	/// </summary>
	public	GameObject	LoadMesh(string szPath, string szName)
	{
		string szKey = AssetLoader.GetAssetName(szName);
		
		GameObject meshPrefab = null;
		
		if( hashMesh.TryGetValue(szKey, out meshPrefab) == false )
		{
			meshPrefab = AssetLoader.LoadAsset<GameObject>(szPath,szName);
			
			if( meshPrefab == null)
			{
				return	null;
			}
			
			hashMesh.Add(szKey, meshPrefab);
		}
		
		return meshPrefab;
	}
	
	/// <summary>
	/// Same cache-through rule as LoadMesh, but keyed by the raw name; a failed load is not cached
	/// and is retried on the next call.
	/// </summary>
	public	Material	LoadMaterial(string szPath, string szName)
	{
		Material material = null;
		
		if( hashMtrl.TryGetValue(szName, out material) == false )
		{
			material = AssetLoader.LoadAsset<Material>(szPath,szName);
			
			if( material == null)
			{
				return	null;
			}
			
			
			hashMtrl.Add(szName, material);
		}
		
		return	material;
	}
	
	/// <summary>
	/// Same cache-through rule as LoadMesh, keyed by GetAssetName(szName), so load names that
	/// produce the same key share one entry.
	/// </summary>
	public	Texture	LoadTexture(string szPath, string szName)
	{
		string szKey = AssetLoader.GetAssetName(szName);
		Texture	texture = null;
		
		if( hashTexture.TryGetValue(szKey, out texture) == false )
		{
			texture = AssetLoader.LoadAsset<Texture>(szPath,szName);
			
			if( texture == null)
			{
				return	null;
			}
			
			hashTexture.Add(szKey, texture);
		}
		
		return	texture;
	}
	
	/// <summary>
	/// szMotion has the form "folder/asset": the folder is appended to g_PathAnimatorSpecial and
	/// the asset is loaded from it, so the string needs at least one '/'. If that load fails, a
	/// fixed fallback is chosen from bBatter and hand. Whatever the second load returns, null
	/// included, is cached under the original motion string, so a failed motion is not retried.
	/// </summary>
	public RuntimeAnimatorController LoadAnimator(string szMotion, bool bBatter, int hand = -1)
	{
		string[]	szPath = szMotion.Split('/');
		// For "Common/P11000004" the folder is g_PathAnimatorSpecial followed by "Common" and the
		// asset is P11000004.
		string		szDire = string.Format("{0}{1}", ResourcePathConfig.g_PathAnimatorSpecial, szPath[0]);
		RuntimeAnimatorController	specialMotion = null;
		
		//Motion에 따른 Path값으로 캐시의 유무를 판단.
		if( hashSpecialMotion.TryGetValue(szMotion, out specialMotion) == false )
		{
			specialMotion = AssetLoader.LoadAsset<RuntimeAnimatorController>(szDire, szPath[1]);
			
			if( specialMotion == null)
			{
				//Special Motion Load Fail
				if( bBatter == true )
				{
					// Batter fallback under B_1: RTRH, LTRH and RTBH take B00000001, RTLH, LTLH
					// and LTBH take B00000002, and any other value keeps the original asset name.
					szPath[0] = "B_1";	//경로는 고정
					switch( hand )
					{
					case (int)PlayerHand.RTRH:
					case (int)PlayerHand.LTRH:
					case (int)PlayerHand.RTBH:
						szPath[1]	= "B00000001";
						break;
						
					case (int)PlayerHand.RTLH:
					case (int)PlayerHand.LTLH:
					case (int)PlayerHand.LTBH:
						szPath[1]	= "B00000002";
						break;
					}
				}
				else
				{
					//우리는 일단 디폴트 Motion은 좌투1로 한다.
					szPath[0] = "P_1";	//경로는 고정
					
					// Pitcher fallback under P_1 by PlayerPitcherHand; R_Over and any unlisted
					// value keep the original asset name.
					switch( hand )
					{
					case (int)PlayerPitcherHand.L_Over:
						szPath[1] = "P_L";
						break;
						
					case (int)PlayerPitcherHand.L_Under:
						szPath[1] = "P11000005";	//외인 언더스로우는 "좌투1"(AI언더스로우)를 사용
						break;
						
					case (int)PlayerPitcherHand.L_Side:
						szPath[1] = "P11000004";
						break;
						
					case (int)PlayerPitcherHand.R_Under:
						szPath[1] = "P11000002";
						break;
						
					case (int)PlayerPitcherHand.R_Side:
						szPath[1] = "P11000001";
						break;
					}
				}
				
				// The folder is rebuilt because szPath[0] was replaced above.
				szDire = string.Format("{0}{1}", ResourcePathConfig.g_PathAnimatorSpecial, szPath[0]);
				specialMotion = AssetLoader.LoadAsset<RuntimeAnimatorController>(szDire, szPath[1]);
			}
			
			hashSpecialMotion.Add(szMotion, specialMotion);
		}
		
		return specialMotion;
	}
	
	public void LoadAnimation(string path, string name)
	{
		
	}
	
	/// <summary>
	/// Loads assets any roster may need, whichever teams are shown: the name and number materials,
	/// SHD_01 to SHD_06, fourteen fixed uniform and pants meshes, the two set-effect materials and
	/// clips, both teams' back numbers when a game manager exists, name textures and four fixed
	/// part ids. Because the loads are cache-through, repeated calls only add what is missing, but
	/// the two clip fields are reloaded every time.
	/// </summary>
	public void LoadForceResource()
	{
		//마테리얼
		LoadMaterial(ResourcePathConfig.g_PathPlayerMaterial, "SHD_00_NAME");
		LoadMaterial(ResourcePathConfig.g_PathPlayerMaterial, "SHD_00_NUMBER");
		
		// i runs from 1 to 6, giving SHD_01 through SHD_06.
		for( int i = 1 ; i <= 6 ; ++i )
		{
			LoadMaterial(ResourcePathConfig.g_PathPlayerMaterial, string.Format("SHD_0{0}", i));
		}
		
		//서포터 그룹의 파츠로 사용하지 않고 코드에서 직접 할당된 팀 의상은 모두 강제로 가져온다. (Atk, Def의상은 모두 있다고 본다.)
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_F_A");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_F_B");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_F_C");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_F_D");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_F_E");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_N_A");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_N_B");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_N_C");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_N_D");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_uniform_N_E");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_pants_F_A");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_pants_F_B");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_pants_N_A");
		LoadMesh(	ResourcePathConfig.g_PathPlayerMeshItem, "Team/IT_pants_N_B");
		
		//장비 EDGE Amplify 전용 Material.
		LoadMaterial(ResourcePathConfig.g_PathPlayerMaterial, "Eff_SetItem_Edge");
		//장비 Plasma Amplify 전용 Material.
		LoadMaterial(ResourcePathConfig.g_PathPlayerMaterial, "Eff_SetItem_Plasma");
		
		// The clips are not stored in any dictionary, only in these two fields, and GetPartsObject
		// copies them from here.
		setItemEffAnimation = AssetLoader.LoadAssetWithInstantiate<AnimationClip>(ResourcePathConfig.g_PathPlayerCommon, "Eff_SetItem_Ani_01");
		if(setItemEffAnimation == null)
		{
			Debug.LogError("Animation Load Error : -Eff_SetItem_Ani_01- is not found Material");
		}
		
		setItemEffAnimation2 = AssetLoader.LoadAssetWithInstantiate<AnimationClip>(ResourcePathConfig.g_PathPlayerCommon, "Eff_SetItem_Ani_02");
		if(setItemEffAnimation2 == null)
		{
			Debug.LogError("Animation Load Error : -Eff_SetItem_Ani_01- is not found Material");
		}
		
		// Back numbers use the ids currently in teamInfo; if PreLoadTeamResource later replaces a
		// missing uniform, it loads the replacement's back numbers itself.
		if(Match.Instance.gameMgr!=null)
		{
			PreLoadBackNumber(Match.Instance.gameMgr.awayTeam.teamInfo.awayUniformID);
			PreLoadBackNumber(Match.Instance.gameMgr.homeTeam.teamInfo.homeUniformID);
		}
		
		//디폴트 텍스쳐(선수 이름)
		PreLoadNameTexture(null,string.Empty);
		
		PreLoadExceptResource();
		
		//Tool 및 Viewer에서 세트 아이템 체크.
		if(isTool == true || isViewer == true)
		{
			// Passing nulls sends PreLoadPlayerSetItemCheck down its tool/viewer branch, which
			// loads the whole effect table.
			PreLoadPlayerSetItemCheck(null, null);
		}
	}
	
	//예외적으로 사용되는 리소스 가지고 오기
	public void	PreLoadExceptResource()
	{
		// Four fixed part ids are queued for LoadParts whatever teams play; AddListUseParts
		// repeats the same lookup before adding.
		if(0 > listUseParts.BinarySearch(30700001))	AddListUseParts(30700001);
		if(0 > listUseParts.BinarySearch(30700002))	AddListUseParts(30700002);
		if(0 > listUseParts.BinarySearch(30700003))	AddListUseParts(30700003);
		if(0 > listUseParts.BinarySearch(30700004))	AddListUseParts(30700004);
	}
	
	//이름 텍스쳐 Load 및 TBL 정보 가져오기
	public bool PreLoadNameTexture(TeamUniformData uniform, string nameTexture)
	{
		// In a tool that is not a viewer, every texture under the back-name folder is cached by
		// its asset name. In game, the uniform's name texture is loaded instead, and every path
		// returns false.
		if(isTool == true)
		{
			//Tool에서만
			if(isViewer == false)
			{
				// Resources.LoadAll reads the Resources folder directly, not through AssetLoader.
				UnityEngine.Object[] tmpTexture = Resources.LoadAll(ResourcePathConfig.g_PathPlayerTextureBackName);
				
				if( null != tmpTexture )
				{
					for(int i=0;i<tmpTexture.Length;++i)
					{
						Texture tmpPlayerNameTexture = tmpTexture[i] as Texture;
						
						if( null == tmpPlayerNameTexture)
							continue;
						
						hashTexture.Add(tmpPlayerNameTexture.name, tmpPlayerNameTexture);
					}
				}
			}
		}
		else if(uniform!=null)
		{
			// For example, a uniform with useNameTexture false loads "NONAME" even when the
			// player's part row names a texture.
			string nametexture = (uniform.useNameTexture==true)?nameTexture:"NONAME";
			LoadTexture(ResourcePathConfig.g_PathPlayerTextureBackName, nametexture);
		}
		
		return	false;
	}
	
	//뒷번호 Load 및 TBL 정보 가져오기
	public bool PreLoadBackNumber(int nUniformID)
	{
		//Tool에서만
		if(isTool == false && isViewer == false)
		{
			//사용하는 같은 뒷번호는 Load 안하게 체크해야됨.
			LoadBackNumber(nUniformID);
			// Back numbers load only in game, not in tool or viewer, and true reports that the
			// load ran.
			return true;
		}
		
		return	false;
	}
	
	/// <summary>
	/// Players are gathered after the uniform id is resolved; a missing server uniform is replaced
	/// by the team table's default, and that default is written back into teamInfo.
	/// </summary>
	public void PreLoadTeamResource(Match.Team team, bool bHome)	//팀 단위 사용 리소스 로드
	{
		// The home side reads teamInfo.homeUniformID and the away side teamInfo.awayUniformID.
		int uniformid = bHome ? team.teamInfo.homeUniformID : team.teamInfo.awayUniformID;
		
		TeamUniformData	uniform = TeamUniformTBL.GetData(uniformid);
		
		// 서버에 세팅된 정보가 없을 경우는 teamTBL의 정보를 가져온다
		if (uniform == null)
		{
			// Fallback: the team table's teamUniform[1] becomes the home id and teamUniform[0] the
			// away id, and both are written back. If the team row is missing too, the lookup
			// repeats with the unchanged id, uniform can stay null, and PreLoadUniform then adds
			// nothing.
			TeamListData team_data = TeamListTBL.GetData(team.teamInfo.teamID);
			if (team_data != null)
			{
				team.teamInfo.homeUniformID = team_data.teamUniform[1];
				team.teamInfo.awayUniformID = team_data.teamUniform[0];
			}
			uniform = TeamUniformTBL.GetData(bHome ? team.teamInfo.homeUniformID : team.teamInfo.awayUniformID);
			PreLoadBackNumber(bHome ? team.teamInfo.homeUniformID : team.teamInfo.awayUniformID);
		}
		
		// The write-back has to come before the players load: LoadPlayerResource reads the uniform
		// id again from Match.Instance.gameMgr's teams, which are the teams the queued loaders
		// pass in here.
		PreLoadPlayerResource(team, true, bHome);
		PreLoadPlayerResource(team, false, bHome);
		
		// Uniform parts are queued after both batters and pitchers; none of these ids reach the
		// asset loads until LoadParts runs.
		PreLoadUniform(uniform);
	}
	
	public bool PreLoadUniform(TeamUniformData uniform)	//팀 단위 사용 리소스 로드
	{
		// A slot holding -1 is unused and skipped, and every other id is queued; the method
		// returns false only for a null uniform.
		if( uniform != null )
		{
			//Under Shirts Texture
			if( uniform.nUnderShirtLongL != -1 ) AddListUseParts(uniform.nUnderShirtLongL);
			if( uniform.nUnderShirtLongR != -1 ) AddListUseParts(uniform.nUnderShirtLongR);
			if( uniform.nUnderShirtHalf != -1  ) AddListUseParts(uniform.nUnderShirtHalf);
			
			//Cap Texture
			if( uniform.nCap1 != -1 )		     AddListUseParts(uniform.nCap1);
			if( uniform.nCap2 != -1 )		     AddListUseParts(uniform.nCap2);
			
			//Helmet Texture
			if( uniform.nHelmetR != -1 )		 AddListUseParts(uniform.nHelmetR);
			if( uniform.nHelmetL != -1 )		 AddListUseParts(uniform.nHelmetL);
			
			//Body Texture
			if( uniform.nBody != -1 )			 AddListUseParts(uniform.nBody);
			if( uniform.nBodyFat != -1 )		 AddListUseParts(uniform.nBodyFat);
			
			//Pants Texture
			if( uniform.nPants != -1 )			 AddListUseParts(uniform.nPants);
			if( uniform.nPantsFat != -1 )		 AddListUseParts(uniform.nPantsFat);
			
			//Pants Short Texture
			if( uniform.nPantsShort != -1 )		 AddListUseParts(uniform.nPantsShort);
			if( uniform.nPantsShortFat != -1 )   AddListUseParts(uniform.nPantsShortFat);
			
			//Shoes Texture
			if( uniform.nShoes != -1 )			 AddListUseParts(uniform.nShoes);
			
			//Catcher Texture
			if( uniform.nCBody != -1 )			 AddListUseParts(uniform.nCBody);
			if( uniform.nCFoot != -1 )			 AddListUseParts(uniform.nCFoot);
			if( uniform.nCHelmet != -1 )		 AddListUseParts(uniform.nCHelmet);
			if( uniform.nCGlove != -1 )		 	 AddListUseParts(uniform.nCGlove);
			
			return true;
		}
		
		return	false;
	}
	
	public void PreLoadPlayerResource(Match.Team team, bool bBatter, bool bHome)
	{
		// Batters and pitchers are preloaded in separate calls, and null roster slots are skipped.
		Match.Player[]	player = bBatter ? team.batters : team.pitchers;
		int	nHRDerbyPlayerID = GetHomerunDerbyPlayerID(bBatter);
		for( int i = 0 ; i < player.Length ; ++i )
		{
			if( player[i] == null)	continue;
			
			// Module filters: HomerunDerby keeps only the derby players and HomerunMode only the
			// user's batter and first pitcher; any other module loads the whole roster.
			switch(Instance.dataMgr.moduleType)
			{
				case PlayModuleType.HomerunDerby:
				{
					if( IsHomerunDerbyPlayer(bHome, bBatter, player[i].playerID, nHRDerbyPlayerID) == false )
						continue;
					break;
				}
				case PlayModuleType.HomerunMode:
				{
					if( IsHomerunModePlayer(bBatter, player[i].playerID, i) == false )
						continue;
					break;
				}
			}
			
			// For a season AI team, CheckEquipParts also hides equipment whose AIshowing flag is
			// 0.
			bool isSeasonAITeam = ((Instance.gameMgr != null) &&
				(Instance.dataMgr.gameMode == GameMode.Season) && 
				(team.isMyTeam == false));
			LoadPlayerResource(player[i], bBatter, bHome, nHRDerbyPlayerID, isSeasonAITeam );
		}
	}
	
	/// <summary>
	/// The derby player id for the side is the user-controlled batter from the season derby
	/// manager, or the table pitcher for PitcherUID; outside HomerunDerby it is -1.
	/// </summary>
	private int GetHomerunDerbyPlayerID(bool bBatter)
	{
		if( Instance.dataMgr.moduleType == PlayModuleType.HomerunDerby )
		{
			return (bBatter ? Singleton<SeasonManager>.Inst.hrDerbyMgr.players.FindUserControlPlayerID() : SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PitcherUID) );
		}
		
		return -1;
	}
	
	//뒷번호 Preload 시킴
	public void LoadBackNumber(int uniformID)
	{
		TeamUniformData uniformdata = TeamUniformTBL.GetData(uniformID);
		if(uniformdata!=null)
		{
			UnityEngine.Object[] tmpObjects = AssetLoader.LoadAllAssets(string.Format("{0}{1}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniformdata.fontType),false);
			
			if( null != tmpObjects )
			{
				for(int i=0;i<tmpObjects.Length;++i)
				{
					Texture tmpBackNumberTexture = tmpObjects[i] as Texture;
					
					if( null == tmpBackNumberTexture)
						continue;
					
					//로드시 문제가 없도록 추가적으로 Path 명을 붙임. ex) 톤스타일/BNM01
					string szName = string.Format("{0}{1}/{2}",ResourcePathConfig.g_PathPlayerTextureBackNumber, uniformdata.fontType, tmpBackNumberTexture.name);
					if(!hashTexture.ContainsKey(szName))
					{
						if(tmpBackNumberTexture.name.Contains("BNM")==true)
							hashTexture.Add(szName, tmpBackNumberTexture);
					}
				}
			}
		}
	}
	
	//Player Resource 의 로드 체크
	bool IsHomerunDerbyPlayer(bool bHome, bool bBatter, int playerID, int hrDerbyPlayerID)
	{
		// In a derby, home batters never load, away batters load only when their id matches, and
		// pitchers of either team load only when their id matches; e.g. an away batter with id 7
		// loads only when the derby id is 7.
		if( bBatter == true )
		{
			if( bHome == false )
			{
				if(  playerID != hrDerbyPlayerID )	return false;
			}
			else
			{
				return false;
			}
		}
		else
		{
			if(  playerID != hrDerbyPlayerID )	return false;
		}
		
		return true;
	}
	
	bool IsHomerunModePlayer(bool bBatter, int playerID, int pitcherIndex)
	{
		// Batters are limited to the user's player only when both the round and its user player
		// exist; otherwise every batter loads. Pitchers load only at array index 0.
		if( bBatter == true )
		{
			HRDerbyRound round = Instance.dataMgr.hrDerby.GetPlayerRound();
			
			if( round != null)
			{
				HRDerbyPlayerEx sel_player = round.GetUserPlayer();
				
				if( sel_player != null && playerID != sel_player.player.playerID)	return false;
			}
		}
		else
		{
			if( pitcherIndex > 0 ) return false;	//대결 선수가 아니면 리소스를 로드하지 않는다.
		}
		
		return true;
	}

	/// <summary>
	/// Queues every part a player needs and loads its animator now. CheckEquipParts maps equipment
	/// into attack and defence slots, the player's part row supplies the motion, name texture and
	/// default parts, and then the mapped equipment and set effects follow. A player with no
	/// PlayerPartsTBL row gets nothing queued, equipment included.
	/// </summary>
	public void LoadPlayerResource(Match.Player player, bool bBatter, bool bHome, int HRDerbyplayerID = 0, bool isSeasonAITeam = false)
	{
		if( player != null )
		{
			//장착파츠를 체크해서 등록시킨다.
			Dictionary<PlayerEquipParts,int> hashAtk;
			Dictionary<PlayerEquipParts,int> hashDef;
			
			List<int> setUnSetList = new List<int>();
			List<int> setSetList = new List<int>();
			
			Dictionary<int, List<int> > hashSetEquips;
			// isSetEquip is true whenever either slot map holds an entry, not only for set items.
			bool isSetEquip = CheckEquipParts(player.playerBase, !bBatter, player.setEquipIDs, isSeasonAITeam, out hashAtk, out hashDef, out hashSetEquips);
			//파츠 데이터를 체크한다.
			PlayerPartsData part = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
			
			if(part != null)
			{
				//모션이 있다면 가져온다
				LoadPlayerAnimator(part, bBatter, player.playerBase.playerData.foreigner == 1, player.playerBase.playerData.hand, player.playerBase.playerData.handPitch );
				
				//해당 선수는 롱기준의 유니폼을 가져와서 나머지는 팀 유니폼을 등록키신다.
				TeamUniformData uniform = TeamUniformTBL.GetData(bHome ? Match.Instance.gameMgr.homeTeam.teamInfo.homeUniformID:Match.Instance.gameMgr.awayTeam.teamInfo.awayUniformID);
				
				//Player Name Texture Load
				PreLoadNameTexture(uniform, part.szNameTexture);
				
				//선수 모델 파츠를 설정한다.
				bool useUnderShirts = (part.nBodyType == 0);
				
				//장비 외에 기본적으로 장착 미리 로드 처리.
				PreLoadPlayerDefaultParts(useUnderShirts, part.nAtkEquip);
				// useUnderShirts (body type 0) makes PreLoadPlayerDefaultParts skip indices 6 and
				// 7 in both the attack and defence default arrays.
				PreLoadPlayerDefaultParts(useUnderShirts, part.nDefEquip);
				
				if(isSetEquip == true)
				{
					//장비 아이템 미리 로드처리
					PreLoadPlayerEquipItemParts(hashAtk);
					PreLoadPlayerEquipItemParts(hashDef);
					
					//Player의 세트 아이템 장착 Check
					//이 경우 View 모드라면 같이 Load가 필요
					PreLoadPlayerSetItemCheck(hashSetEquips, player);
				}
			}
		}
	}
	
	/// <summary>
	/// Queues every part id in the map; a null or empty map does nothing, and the slot keys are not
	/// used here.
	/// </summary>
	public void PreLoadPlayerEquipItemParts(Dictionary<PlayerEquipParts,int> equipList)
	{
		if( null != equipList && equipList.Count > 0 )
		{
			foreach( KeyValuePair<PlayerEquipParts, int> itempair in equipList )
			{//itempair.Key는 장비 종류, itempair.Value는 파츠ID
				if(0 > listUseParts.BinarySearch(itempair.Value) ) AddListUseParts(itempair.Value);
			}
		}
	}
	
	//기본적으로 장착시켜줘야 하는 것들을 체크하는 함수임
	public void PreLoadPlayerDefaultParts(bool useUnderShirts, int[] equipList)
	{
		// Indices 6 and 7 are skipped when useUnderShirts is set, and -1 marks an empty slot. For
		// example, with useUnderShirts and {5, -1, 9, 0, 3, 4, 8, 11}, ids 5, 9, 3 and 4 are
		// queued, and 0 is dropped by AddListUseParts.
		for(int i=0; i<equipList.Length; ++i)
		{
			if( useUnderShirts && (i == 6 || i == 7) )
				continue;
			
			if (equipList[i] != -1)
			{
				AddListUseParts(equipList[i]);
			}
		}
	}
	
	/// <summary>
	/// Fills setItemEffData by part id and loads each effect texture once. In game it needs the
	/// player and its set list, and it reads effect rows for the part ids grouped under each of the
	/// player's set ids. In tool or viewer it clears the map and loads every row of the effect
	/// table, so the arguments may be null. In both paths the first row found for a part id wins.
	/// </summary>
	public void PreLoadPlayerSetItemCheck(Dictionary<int, List<int> > setList, Match.Player player)
	{
		if(isTool == false && isViewer == false)
		{
			// In game, setList must be non-null once player passes this check; LoadPlayerResource
			// always passes the map built by CheckEquipParts.
			if(player == null || player.setEquipIDs == null) return;
		}
		
		if(isTool == false && isViewer == false)
		{
			foreach( int setItemid in player.setEquipIDs )
			{
				List<int> setItemList;
				
				if(setList.TryGetValue(setItemid, out setItemList))
				{
					foreach(int setitem in setItemList)
					{
						//hashSetEquip에 데이터를 datatable에 있는 데이터와 연동 시켜서 데이터를 받아낸다.
						EquipSetEffectData setItemEffectData = EquipSetEffectTBL.GetData_ItemUID(setItemid, setitem);
						
						if( setItemEffectData != null )
						{
							if(setItemEffData.ContainsKey(setitem) == false)
							{
								LoadTexture(ResourcePathConfig.g_Eff_SetItemTexture, setItemEffectData.itemEffectTexture);
								setItemEffData.Add(setitem, setItemEffectData);
							}
						}
					}
				}
			}
		}
		else
		{
			if(setItemEffData == null) return;

			setItemEffData.Clear();
			
			Dictionary<int, List<EquipSetEffectData>> hashEquipEff = EquipSetEffectTBL.GetDicData();
			if(hashEquipEff != null)
			{
				foreach( KeyValuePair<int, List<EquipSetEffectData>> setEffect in hashEquipEff )
				{
					foreach( EquipSetEffectData setItemEffectData in setEffect.Value )
					{
						if(setItemEffData.ContainsKey(setItemEffectData.partsUID) == false)
						{
							LoadTexture(ResourcePathConfig.g_Eff_SetItemTexture, setItemEffectData.itemEffectTexture);
							setItemEffData.Add(setItemEffectData.partsUID, setItemEffectData);
						}
					}
				}
			}
		}
	}
	
	//에니메이션 체크
	public void LoadPlayerAnimator(PlayerPartsData parts, bool bBatter, bool bForeigner = false, int hand = -1, int pitchHand = -1)
	{
		// A fixed szMotion in the part row takes precedence over the hand rules. Otherwise
		// pitchers pick a Common motion by pitching hand, and R_Over loads one only for foreign
		// players. Batters load a motion only when foreign. Each "Common/..." key loads from
		// g_PathAnimatorSpecial plus "Common".
		if(parts.szMotion.Equals(string.Empty) == false )
		{//강제로 정해져 있는 모션이 있을 경우
			LoadAnimator(parts.szMotion, bBatter);
		}
		else
		{
			if( bBatter == false )
			{
				switch( pitchHand )
				{
					case (int)PlayerPitcherHand.L_Over:
						if(bForeigner == true )
						{
							LoadAnimator("Common/P11000007", bBatter, pitchHand);
						}
						else
						{
							LoadAnimator("Common/P_L", bBatter, pitchHand);
						}
						break;
						
					case (int)PlayerPitcherHand.R_Over:
						if( bForeigner == true ) LoadAnimator("Common/P11000006", bBatter, pitchHand);
						break;
						
					case (int)PlayerPitcherHand.L_Side:
						LoadAnimator("Common/P11000004", bBatter, pitchHand);
						break;
						
					case (int)PlayerPitcherHand.L_Under:
						LoadAnimator("Common/P11000005", bBatter, pitchHand);
						break;
						
					case (int)PlayerPitcherHand.R_Side:
						LoadAnimator("Common/P11000001", bBatter, pitchHand);
						break;
						
					case (int)PlayerPitcherHand.R_Under:
						LoadAnimator("Common/P11000002", bBatter, pitchHand);
						break;
				}
			}
			else
			{
				//포스로 강제 치는 선수에 한해서 양손 Load
				if ( bForeigner == true )
				{
					// RTBH and LTBH load both batting motions, so either one is cached.
					switch( hand )
					{
						case (int)PlayerHand.RTRH:
						case (int)PlayerHand.LTRH:
							LoadAnimator("Common/B00000001", bBatter, hand);
							break;
						case (int)PlayerHand.RTLH:
						case (int)PlayerHand.LTLH:
							LoadAnimator("Common/B00000002", bBatter, hand);
							break;
						
						case (int)PlayerHand.RTBH:
						case (int)PlayerHand.LTBH:
							LoadAnimator("Common/B00000001", bBatter, hand);
							LoadAnimator("Common/B00000002", bBatter, hand);
							break;
					}
				}
			}	
		}
		
		
	}
	
	/// <summary>
	/// Id 0 is never queued, and new ids are appended to the end of the list.
	/// </summary>
	public void	AddListUseParts(int partID)
	{
		if( partID == 0 ) return;
		
		if(0 > listUseParts.BinarySearch(partID)) listUseParts.Add(partID);	//중복 방지
	}
	
	/// <summary>
	/// Reads only the cache; the caller must pass the key LoadMesh stored, such as the part's
	/// szMesh.
	/// </summary>
	public	GameObject GetMesh(string szPath)
	{
		GameObject meshPrefab = null;
		
		if( hashMesh.TryGetValue(szPath, out meshPrefab) == false)
			return	null;
		
		return	meshPrefab;
	}
	
	/// <summary>
	/// Returns a fresh Instantiate copy of the cached material, so callers can change colours and
	/// textures freely. A non-empty szName renames the cached instance first, so this copy and
	/// every later one carry that name. Returns null when nothing is cached.
	/// </summary>
	public	Material	GetMaterial(string szPath, string szName = "")
	{
		Material material = null;
		
		if( hashMtrl.TryGetValue(szPath, out material) == false)
			return	null;
		
		if (szName.Equals(string.Empty) == false)
		{
			material.name = szName;
		}
		
		return	UnityEngine.Object.Instantiate(material) as Material;
	}
	
	/// <summary>
	/// Lookup only; nothing is loaded on a miss.
	/// </summary>
	public	Texture	GetTexture(string szPath)
	{
		Texture texture = null;
		
		if( hashTexture.TryGetValue(szPath, out texture) == false)
			return	null; 
	
		return	texture;
	}
	
	/// <summary>
	/// An empty motion returns null before the lookup, and a motion cached as a failed load also
	/// returns null.
	/// </summary>
	public	RuntimeAnimatorController	GetSpecialMotion(string szMotion)
	{
		if( szMotion.Equals(string.Empty) ) return	null;
		
		RuntimeAnimatorController specialMotion = null;
		
		if( hashSpecialMotion.TryGetValue(szMotion, out specialMotion) == false)
			return	null;
		
		return	specialMotion;
	}
	
	/// <summary>
	/// Builds a part on goBaseObject's skeleton from cached assets for the current quality slot.
	/// Material 1 with texture 1, colour 1 and optional normal and cube maps fills slot 0, and
	/// material 2 fills slot 1 when nMaterialCount is 2. Set parts also gain the edge and plasma
	/// materials and two clips. The mesh instance is used only to read its renderer and is
	/// destroyed after ProcessBoneObject rebinds it. Returns null when the mesh, a needed material
	/// or texture, or the SkinnedMeshRenderer is missing.
	/// </summary>
	public GameObject GetPartsObject(GameObject	goBaseObject, PartsItemData	part, bool isSet = false)
	{
		GameObject resultParts = null;

		GameObject meshItem = GetMesh(part.szMesh);
		if(meshItem == null)
		{	
			return	null;
		}

		resultParts = UnityEngine.Object.Instantiate(meshItem) as GameObject;
		
		int	nCustomNo = (int)GameSetting.gQuality;
		
		
		// GetMaterial returns a copy, so the colour and texture changes below affect only this
		// part.
		Material mtrl = GetMaterial(part.option[nCustomNo].szMaterial1);
		Texture texture = GetTexture(part.option[nCustomNo].szTexture1);
		
		if(mtrl == null) return null;
		if(texture == null) return null;
		
		SkinnedMeshRenderer render = resultParts.transform.GetComponentInChildren<SkinnedMeshRenderer>();

		if(render != null)
		{
			Material meshlobby = null;
			
			//Color Setting1
			if(part.option[nCustomNo].nColor1 != 0)
			{
				ContentsColorData color1 = ContentsColorTBL.GetData(part.option[nCustomNo].nColor1);
				
				if(color1!=null) mtrl.SetColor("_Color",color1.color);
			}
			
			//MainTexture Setting
			mtrl.mainTexture = texture;
			
			// Renderer.materials returns per-renderer copies; this array is edited and written
			// back as sharedMaterials below.
			Material[] materials = render.materials;
			
			materials[0] = mtrl;
			
			//if needs normal main Texture setting
			if(part.option[nCustomNo].szNormal1.Equals("0") == false)
			{
				Texture normal1 = GetTexture(part.option[nCustomNo].szNormal1);
				
				if(normal1 != null)
				{
					// Maps are not applied to materials whose name contains SHD_00, such as
					// SHD_00_NAME and SHD_00_NUMBER.
					if(mtrl.name.Contains("SHD_00")==false)
						mtrl.SetTexture("_BumpMap",normal1);
				}
			}
			
			if(part.option[nCustomNo].szCube1.Equals("0") == false)
			{
				Texture cube1 = GetTexture(part.option[nCustomNo].szCube1);
				
				if(cube1 != null)
				{
					if(mtrl.name.Contains("SHD_00")==false)
						mtrl.SetTexture("_Cube", cube1);
				}
			}
			
			if(isSet == true)
			{
				bool isSetting = true; //기본은 1, Tool, Viewer가 아니면서 Network 일 경우
				// In game under NetworkAI no set effect is added; tool, viewer and other modules
				// do add it.
				if(isTool==false && isViewer == false && Match.Instance.gameMgr.curModuleType==PlayModuleType.NetworkAI) isSetting = false;
				
				if(isSetting == true)
				{
					//마테리얼 추가 작업 및 MainTex와 Color 설정
					Array.Resize(ref materials, materials.Length + 2);
					meshlobby = GetMaterial("Eff_SetItem_Edge", string.Empty);
					Material meshplasma = GetMaterial("Eff_SetItem_Plasma", string.Empty);
					
					if(meshlobby != null || meshplasma != null)
					{
						meshlobby.SetTexture("_MainTex",texture);
						
						EquipSetEffectData pEffectData;
						
						// Without a setItemEffData row for the part id, the edge material gets
						// only the main texture and the plasma material keeps its own settings.
						if(setItemEffData.TryGetValue(part.nPartsID, out pEffectData) == true)
						{
							Texture meshTex = GetTexture(pEffectData.itemEffectTexture);
							if(meshTex != null) meshplasma.SetTexture("_MainTex",meshTex);
							
							meshlobby.SetColor("_RimColor",pEffectData.partsEffectRimColor);
							meshlobby.SetFloat("_RimPower",pEffectData.partsEffectRimPower);
							
							meshplasma.SetColor("_ColorX",pEffectData.itemEffectTintColor);
							meshplasma.SetFloat("_Size",pEffectData.itemEffectSize);
						}
						
						materials[part.option[nCustomNo].nMaterialCount] = meshlobby;
						materials[part.option[nCustomNo].nMaterialCount + 1] = meshplasma;
					}
				}
			}
			
			if(part.option[nCustomNo].nMaterialCount == 2)
			{
				// The second material, with texture 2, colour 2 and its own normal and cube maps,
				// goes into slot 1.
				Material mtrl1 = GetMaterial(part.option[nCustomNo].szMaterial2);
				Texture texture1 = GetTexture(part.option[nCustomNo].szTexture2);
				
				if(mtrl1 == null) return null;
				if(texture1 == null) return null;
				
				if(part.option[nCustomNo].nColor2 != 0)
				{
					ContentsColorData color2 = ContentsColorTBL.GetData(part.option[nCustomNo].nColor2);
					
					if(color2!=null) mtrl1.SetColor("_Color",color2.color);
				}
				
				//MainTexture Setting
				mtrl1.mainTexture = texture1;
				
				materials[1] = mtrl1;
				
				//if needs normal main Texture setting
				if(part.option[nCustomNo].szNormal2.Equals("0") == false)
				{
					Texture normal1 = GetTexture(part.option[nCustomNo].szNormal2);
					
					if(normal1 != null)
					{
						if(mtrl1.name.Contains("SHD_00")==false)
							mtrl1.SetTexture("_BumpMap", normal1);
						
					}
				}
				
				//if needs cube main Texture setting
				if(part.option[nCustomNo].szCube2.Equals("0") == false)
				{
					Texture cube1 = GetTexture(part.option[nCustomNo].szCube2);
					if(cube1 != null)
					{
						if(mtrl1.name.Contains("SHD_00")==false)
							mtrl1.SetTexture("_Cube", cube1);
					}
				}
			}
			
			// sharedMaterials is assigned so that the edited copies are used as they are.
			render.sharedMaterials = materials;
			
			GameObject boneObject = ProcessBoneObject(goBaseObject, render);
			
			// Object.Destroy is deferred to the end of the frame, so render can still be read for
			// the shadow flags just below.
			UnityEngine.Object.Destroy(resultParts);
			
			// The rebuilt renderer copies the prefab's shadow casting and receiving settings.
			SkinnedMeshRenderer renderbone = boneObject.transform.GetComponentInChildren<SkinnedMeshRenderer>();
			
			if(renderbone != null)
			{
				renderbone.shadowCastingMode = render.shadowCastingMode;
				renderbone.receiveShadows = render.receiveShadows;
			}
			
			//Animation 끼어넣기
			if(isSet == true)
			{
				// Each set part gets an Animation holding its own copies of the two clips,
				// registered as SetAnim and SetAnimEnd.
				Animation anim = boneObject.AddComponent<Animation>();
				if(anim != null)
				{
					//Anim을 속이기 위해 clip을 복사해서 넣어줌.
					anim.AddClip(UnityEngine.Object.Instantiate(setItemEffAnimation) as AnimationClip, "SetAnim");
					anim.wrapMode = WrapMode.Loop;
					anim.cullingType = AnimationCullingType.AlwaysAnimate;
					anim.playAutomatically = true;
					
					anim.AddClip(UnityEngine.Object.Instantiate(setItemEffAnimation2) as AnimationClip, "SetAnimEnd");
					anim.wrapMode = WrapMode.Once;
					anim.cullingType = AnimationCullingType.AlwaysAnimate;
					anim.playAutomatically = false;
				}
			}
			
			return	boneObject;
		}
			
		return null;
	}
	
	/// <summary>
	/// Splits a player's shown, equipped items into attack (hashAtk) and defence (hashDef) part
	/// slots by item type and handedness. It also groups part ids by set id for sets listed in
	/// setEquipList. Items with showing 0, and for season AI teams AIshowing 0, are skipped.
	/// Returns true when either slot map has an entry. Returns false early, with the maps partly
	/// filled, if an ankle guard appears without a PlayerPartsTBL row.
	/// </summary>
	public bool CheckEquipParts(	PlayerBase playerBase,	bool isPitcher,	List<int> setEquipList,
									bool isSeasonAITeam,
									out Dictionary <PlayerEquipParts,int> hashAtk,
									out Dictionary <PlayerEquipParts,int> hashDef,
									out Dictionary <int, List<int> > setList)
	{
		hashAtk = new Dictionary<PlayerEquipParts, int>();
		hashDef = new Dictionary<PlayerEquipParts, int>();
		setList = new Dictionary<int, List<int> >();
		
		for(int i=0; i<playerBase.equipment.count; ++i)
		{
			EquipUnit equipunit = playerBase.equipment.GetEquipment(i);
			
			if( equipunit != null)
			{
				if( equipunit.isEquip == true)
				{
					PlayerEquipData equipData = equipunit.equipData;
					
					//시즌 정보 표시 안해준다면 제외
					if(equipData.showing == 0 ) continue;
					
					// AI는 무장갯낀것으로 표시
					if (isSeasonAITeam)
					{
						if (equipData.AIshowing == 0)
						{
							continue;
						}
					}
					
					// parts_left and parts_right hold the ids added to the set group below;
					// one-sided items leave parts_right at 0.
					int parts_left = 0;		//왼쪽 파츠 종류
					int parts_right = 0;	//오른쪽 파츠 종류	
					
					if(isPitcher == true)
					{
						switch(equipData.equipType)
						{
							//글러브
							case (int)EquipType.PitcherGlove:
								// Pitchers fill only defence slots, and the glove goes on the side
								// opposite the pitching hand: a pitcher for whom IsLeftPitch is
								// true gets partsItemRight under handR.
								if(Match.Utility.IsLeftPitch(playerBase.pitcherHand))	//왼손잡이 투수
								{
									parts_left = equipData.partsItemRight;	//글러브는 오른손
									
									hashDef.Add(PlayerEquipParts.handR, equipData.partsItemRight);
								}
								else	//오른손잡이 투수
								{
									parts_left = equipData.partsItemLeft;	//글러브는 왼손
									
									hashDef.Add(PlayerEquipParts.handL, equipData.partsItemLeft);
								}
								break;
								
							//안경
							case (int)EquipType.PitcherGoggles:
								parts_left = equipData.partsItemLeft;	//안경류는 왼쪽 오른쪽
								
								hashDef.Add(PlayerEquipParts.glass, equipData.partsItemLeft);
								break;
								
							//스파이크
							case (int)EquipType.PitcherSpikes:
								parts_left = equipData.partsItemLeft;	//스파이크는 왼쪽 오른쪽
								
								hashDef.Add(PlayerEquipParts.spike, equipData.partsItemLeft);
								break;
								
							//목걸이
							case (int)EquipType.PitcherNecklace:
								parts_left = equipData.partsItemLeft;	//목걸이는 왼쪽 오른쪽
								
								hashDef.Add(PlayerEquipParts.neckless, equipData.partsItemLeft);
								break;
						}
					}
					else
					{
						switch(equipData.equipType)
						{
							//방망이
							case (int)EquipType.Bat:
								// LTBH and RTBH batters get both bats, the left item under batR
								// and the right item under batL. A batter for whom
								// IsLeftHand(false, ...) is true gets the right item under batR;
								// any other batter gets the left item under batL.
								if(playerBase.batterHand == PlayerHand.LTBH || playerBase.batterHand == PlayerHand.RTBH)
								{
									parts_left = equipData.partsItemLeft;
									parts_right = equipData.partsItemRight;
									
									
									hashAtk.Add(PlayerEquipParts.batR, equipData.partsItemLeft);	//왼손용 방망이는 우로
									hashAtk.Add(PlayerEquipParts.batL, equipData.partsItemRight);//오른손용 방망이는 좌로
								}
								else if(Match.Utility.IsLeftHand(false, playerBase.batterHand))	//왼손타자
								{
									parts_left = equipData.partsItemRight;
									
									hashAtk.Add(PlayerEquipParts.batR, equipData.partsItemRight);
								}
								else	//오른손타자
								{
									parts_left = equipData.partsItemLeft;
									
									hashAtk.Add(PlayerEquipParts.batL, equipData.partsItemLeft);
								}
								break;
								
							//팔꿈치 보호대
							case (int)EquipType.ElbowGuard:
								// Same side rule as the bat, except each item keeps its own side:
								// the left item under elbowGuardL and the right under elbowGuardR.
								if(playerBase.batterHand == PlayerHand.LTBH || playerBase.batterHand == PlayerHand.RTBH)
								{
									parts_left = equipData.partsItemLeft;
									parts_right = equipData.partsItemRight;
									hashAtk.Add(PlayerEquipParts.elbowGuardL, equipData.partsItemLeft);
									hashAtk.Add(PlayerEquipParts.elbowGuardR, equipData.partsItemRight);
								}
								else if(Match.Utility.IsLeftHand(false, playerBase.batterHand))	//왼손타자
								{
									parts_left = equipData.partsItemRight;
									hashAtk.Add(PlayerEquipParts.elbowGuardR, equipData.partsItemRight);
								}
								else	//오른손타자
								{
									parts_left = equipData.partsItemLeft;
									hashAtk.Add(PlayerEquipParts.elbowGuardL, equipData.partsItemLeft);
								}
								break;
								
							//족구 보호대
							case (int)EquipType.AnkleGuard:
								PlayerPartsData playerbodyparts = PlayerPartsTBL.GetData(playerBase.playerData.partsID);
								
								//선수 정보 자체가 없다면 에러
								if(playerbodyparts == null) return false;
								
								if(playerBase.batterHand == PlayerHand.LTBH || playerBase.batterHand == PlayerHand.RTBH)
								{
									// nPantsType 1 swaps in the _Guard variants of the ankle
									// items; the side rule is the same as for the elbow guard.
									if(playerbodyparts.nPantsType == 1)
									{
										parts_left = equipData.partsItemLeft_Guard;
										parts_right = equipData.partsItemRight_Guard;
										
										hashAtk.Add(PlayerEquipParts.footGuardL, equipData.partsItemLeft_Guard);
										hashAtk.Add(PlayerEquipParts.footGuardR, equipData.partsItemRight_Guard);
									}
									else
									{
										parts_left = equipData.partsItemLeft;
										parts_right = equipData.partsItemRight;
										
										hashAtk.Add(PlayerEquipParts.footGuardL, equipData.partsItemLeft);
										hashAtk.Add(PlayerEquipParts.footGuardR, equipData.partsItemRight);
									}
								}
								else if(Match.Utility.IsLeftHand(false, playerBase.batterHand))	//왼손타자
								{
									if(playerbodyparts.nPantsType == 1)
									{
										parts_left = equipData.partsItemRight_Guard;
										
										hashAtk.Add(PlayerEquipParts.footGuardR, equipData.partsItemRight_Guard);
									}
									else
									{
										parts_left = equipData.partsItemRight;
										
										hashAtk.Add(PlayerEquipParts.footGuardR, equipData.partsItemRight);
									}
								}
								else	//오른손타자
								{
									if(playerbodyparts.nPantsType == 1)
									{
										parts_left = equipData.partsItemLeft_Guard;
										
										hashAtk.Add(PlayerEquipParts.footGuardL, equipData.partsItemLeft_Guard);
									}
									else
									{
										parts_left = equipData.partsItemLeft;
										
										hashAtk.Add(PlayerEquipParts.footGuardL, equipData.partsItemLeft);
									}
								}
								break;
								
							//타자 글러브,장갑
							case (int)EquipType.BatterGlove:
								parts_left = equipData.partsItemLeft;
								parts_right = equipData.partsItemRight;
								
								hashAtk.Add(PlayerEquipParts.handL, equipData.partsItemLeft);
								hashAtk.Add(PlayerEquipParts.handR, equipData.partsItemRight);
								break;
							
							//타자 글러브,장갑 (수비용)
							case (int)EquipType.BatterDefGlove:
								// The defensive glove side uses IsLeftHand with true, unlike the
								// bat and guard checks.
								if(Match.Utility.IsLeftHand(true, playerBase.batterHand))
								{
									parts_left = equipData.partsItemRight;
									
									hashDef.Add(PlayerEquipParts.handR, equipData.partsItemRight);
								}
								else
								{
									parts_left = equipData.partsItemLeft;
									
									hashDef.Add(PlayerEquipParts.handL, equipData.partsItemLeft);
								}
								break;
								
							//안경
							case (int)EquipType.BatterGoggles:
								// Goggles, spikes and necklaces split by use: the left item
								// becomes the attack part and the right item the defence part.
								parts_left = equipData.partsItemLeft;	//안경류는 왼쪽 오른쪽
								parts_right = equipData.partsItemRight;	//안경류는 왼쪽 오른쪽
								
								hashAtk.Add(PlayerEquipParts.glass, equipData.partsItemLeft);
								hashDef.Add(PlayerEquipParts.glass, equipData.partsItemRight);
								break;
								
							//스파이크
							case (int)EquipType.BatterSpikes:
								parts_left = equipData.partsItemLeft;	//스파이크는 왼쪽 오른쪽
								parts_right = equipData.partsItemRight;	//스파이크는 왼쪽 오른쪽
								
								hashAtk.Add(PlayerEquipParts.spike, equipData.partsItemLeft);
								hashDef.Add(PlayerEquipParts.spike, equipData.partsItemRight);
								
								break;
								
							//목걸이
							case (int)EquipType.BatterNecklace:
								parts_left = equipData.partsItemLeft;	//목걸이는 왼쪽 오른쪽
								parts_right = equipData.partsItemRight;	//목걸이는 왼쪽 오른쪽
								
								hashAtk.Add(PlayerEquipParts.neckless, equipData.partsItemLeft);
								hashDef.Add(PlayerEquipParts.neckless, equipData.partsItemRight);
								break;
						}
					}
					
					//세트 효과일 경우에 대한 체크.
					if(0 < equipunit.setID && setEquipList != null && 0 <= setEquipList.BinarySearch(equipunit.setID) )
					{
						// Items with a positive set id that is found in setEquipList are grouped.
						// A group is created on first use and receives parts_left and parts_right,
						// so a 0 from a one-sided item can enter it too.
						List<int> setList_list;
						
						if( setList.TryGetValue(equipunit.setID, out setList_list) == false)
						{
							setList_list = new List<int>();
							setList.Add(equipunit.setID, setList_list);
						}
						
						if(0 > setList_list.BinarySearch(parts_left)) setList_list.Add(parts_left);
						if(0 > setList_list.BinarySearch(parts_right)) setList_list.Add(parts_right);
					}
				}
			}
		}

		return (0 < hashAtk.Count || 0 < hashDef.Count);
	}
	
	/// <summary>
	/// Creates a new object whose SkinnedMeshRenderer uses render's mesh and materials, with bones
	/// found by name under goBaseObject, so the part deforms with that skeleton. A bone name
	/// missing from the base leaves a null entry.
	/// </summary>
	public	GameObject	ProcessBoneObject(GameObject goBaseObject, SkinnedMeshRenderer render)
	{
		GameObject	resultParts = new GameObject(render.gameObject.name);
		
		SkinnedMeshRenderer	newRenderer = resultParts.AddComponent<SkinnedMeshRenderer>();
		
		Transform[]	newBones = new Transform[ render.bones.Length ];
		
		for( int i = 0 ; i < render.bones.Length ; ++i)
		{
			newBones[i] = FindChildByName(render.bones[i].name, goBaseObject.transform);
		}
		
		newRenderer.bones = newBones;
		
		newRenderer.sharedMesh = render.sharedMesh;
		
		newRenderer.sharedMaterials = render.materials;

		return resultParts;
	}
	
	/// <summary>
	/// Depth-first search that checks tm itself first and returns the first match, or null.
	/// </summary>
	private Transform FindChildByName(string szName, Transform tm)
	{
		if(tm.name == szName)	return tm.transform;
		
		foreach( Transform newtm in tm)
		{
			Transform select_tm = FindChildByName(szName, newtm);
			if( select_tm != null)	return	select_tm;	
		}
		
		return	null;
	}
	
	public string GetPathPartsType(PartsItemData parts, PlayerResourceType	resource, bool isNormal = false, bool isCube = false, string detailPath = "", bool forceTeam = false)
	{
		// Picks the asset folder. isParts starts as forceTeam and is set for the listed equipment
		// and body types; face has its own folders. All meshes share one folder. Textures go to
		// the face, parts or team folder, normal and cube maps go to the matching normal folder,
		// and detailPath is appended only for team textures. Other resource types give an empty
		// string.
		bool	isParts = forceTeam;
		
		switch( parts.eType )
		{
			case PlayerEquipParts.face:	break;
			
			case PlayerEquipParts.glass:
			case PlayerEquipParts.handL:
			case PlayerEquipParts.handR:
			case PlayerEquipParts.batL:
			case PlayerEquipParts.batR:
			case PlayerEquipParts.armBandL:
			case PlayerEquipParts.armBandR:
			case PlayerEquipParts.elbowGuardL:
			case PlayerEquipParts.elbowGuardR:
			case PlayerEquipParts.footGuardL:
			case PlayerEquipParts.footGuardR:
			case PlayerEquipParts.spike:
			case PlayerEquipParts.armL:
			case PlayerEquipParts.armR:
			case PlayerEquipParts.underShirtHalf:
			case PlayerEquipParts.beard:
			case PlayerEquipParts.hair:
			case PlayerEquipParts.neckless:
			
				isParts = true;
				break;
		}
		
		switch( resource )
		{
			case	PlayerResourceType.Mesh:	return	ResourcePathConfig.g_PathPlayerMeshItem;
			
			case	PlayerResourceType.Texture:	
			
				if(parts.eType == PlayerEquipParts.face)
				{
					if(isNormal == true)	return ResourcePathConfig.g_PathPlayerNormalFace;
					
					if(isCube == true) return ResourcePathConfig.g_PathPlayerNormalFace;
					
					return	ResourcePathConfig.g_PathPlayerTextureFace;
				}
				else
				{
					if(isParts == true)
					{
						if( isNormal == true)	return ResourcePathConfig.g_PathPlayerNormalParts;
						
						if( isCube == true) return ResourcePathConfig.g_PathPlayerNormalParts;
						
						return	ResourcePathConfig.g_PathPlayerTextureParts;
					}
					else
					{
						if( isNormal == true)	return ResourcePathConfig.g_PathPlayerNormalTeam;
						
						if( isCube == true) return ResourcePathConfig.g_PathPlayerNormalTeam;
						
						return	string.Format("{0}{1}",ResourcePathConfig.g_PathPlayerTextureTeam, detailPath);
					}
				}						
		}
		
		
		return	string.Empty;
	}
	
	public	string	GetPathParts(PlayerEquipParts type, string partsName, PlayerResourceType resource, bool isNormal = false, bool isCube = false, string detailPath = "", bool forceTeam = false)
	{
		// Builds the name relative to that folder with the same isParts rule. Meshes become
		// "Face/X", "Parts/X" or "Team/X". Textures get the quality prefix from
		// GetOptionEndofWord: at quality 2 a parts normal map N becomes "00_normal/03_L/N". A face
		// texture F stays "01_texture/F" with no prefix.
		bool	isParts = forceTeam;
		
		switch( type )
		{
			case PlayerEquipParts.face:	break;
			
			case PlayerEquipParts.glass:
				
			case PlayerEquipParts.handL:
			case PlayerEquipParts.handR:
				
			case PlayerEquipParts.batL:
			case PlayerEquipParts.batR:
				
			case PlayerEquipParts.armBandL:
			case PlayerEquipParts.armBandR:
				
			case PlayerEquipParts.elbowGuardL:
			case PlayerEquipParts.elbowGuardR:
				
			case PlayerEquipParts.footGuardL:
			case PlayerEquipParts.footGuardR:
			case PlayerEquipParts.spike:
				
			case PlayerEquipParts.armL:
			case PlayerEquipParts.armR:
				
			case PlayerEquipParts.underShirtHalf:
				
			case PlayerEquipParts.beard:
			case PlayerEquipParts.hair:
				
			case PlayerEquipParts.neckless:
				isParts = true;
				break;
		}
		
		switch( resource )
		{
			case	PlayerResourceType.Mesh:
				
				if(type == PlayerEquipParts.face)	return	string.Format("Face/{0}",partsName);
				
				return	string.Format("{0}/{1}", isParts ? "Parts" : "Team", partsName);
			
			case	PlayerResourceType.Texture:	
				
				if(type == PlayerEquipParts.face)
				{
					if( isNormal == true || isCube == true)	return	string.Format("00_normal/{0}",partsName);
					
					return	string.Format("01_texture/{0}",partsName);
				}
				else
				{
					if( isParts == true)
					{
						if( isNormal == true || isCube == true)	return	string.Format("{0}/{1}{2}","00_normal", GetOptionEndofWord(), partsName);
						
						return	string.Format("{0}/{1}{2}", detailPath, GetOptionEndofWord(), partsName);
					}
					else
					{
						return	string.Format("{0}{1}",GetOptionEndofWord(), partsName);
					}
				}						
		}
		
		return	string.Empty;
	}
	
	public string GetOptionEndofWord()
	{
		// Maps the GameSetting.gQuality index 0, 1 or 2 to the folder prefix 01_H/, 02_M/ or
		// 03_L/; any other value is out of range.
		string[] option = new string[3] {"01_H/","02_M/","03_L/"};
		
		return option[(int)GameSetting.gQuality];
	}
	
	public int GetUniformTestID(bool isHome, int playerUID)
	{
		// Derives an id from the player's array index i: home batters give 110001 + 2i, home
		// pitchers 110033 + 2i, away batters 110002 + 2i and away pitchers 110034 + 2i. Home
		// results are odd and away results even; e.g. the away batter at index 3 gives 110008.
		// Batters are searched before pitchers, and 0 means no match.
		if(isHome)
		{
			for(int i=0; i<Match.Instance.gameMgr.homeTeam.batters.Length;++i)
			{
				if(Match.Instance.gameMgr.homeTeam.batters[i]!=null && Match.Instance.gameMgr.homeTeam.batters[i].uniqueId==playerUID)
				{
					return 110001+2*i;
				}
			}
			
			for(int i=0; i<Match.Instance.gameMgr.homeTeam.pitchers.Length; ++i)
			{
				if(Match.Instance.gameMgr.homeTeam.pitchers[i]!=null && Match.Instance.gameMgr.homeTeam.pitchers[i].uniqueId==playerUID)
				{
					return 110033+2*i;
				}
			}
		}
		else
		{
			for(int i=0; i<Match.Instance.gameMgr.awayTeam.batters.Length;++i)
			{
				if(Match.Instance.gameMgr.awayTeam.batters[i]!=null && Match.Instance.gameMgr.awayTeam.batters[i].uniqueId==playerUID)
				{
					return 110002+2*i;
				}
			}
			
			for(int i=0; i<Match.Instance.gameMgr.awayTeam.pitchers.Length; ++i)
			{
				if(Match.Instance.gameMgr.awayTeam.pitchers[i]!=null && Match.Instance.gameMgr.awayTeam.pitchers[i].uniqueId==playerUID)
				{
					return 110034+2*i;
				}
			}
		}
		
		return 0;
	}
}
