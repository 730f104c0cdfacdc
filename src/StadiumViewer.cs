/*
 * A standalone viewer for browsing stadiums and camera setups. Start initializes app data, creates
 * a cache and a StadiumManager, builds one button per used stadium row and one per non-auto-play
 * camera type, loads camera data, then shows the main menu. Clicking a stadium calls Load, which
 * switches to the in-game panel and initializes that stadium. The menu and back buttons flip
 * between the panels, and Back returns to in-game only after a stadium has loaded. Quality buttons
 * set the global graphic quality, and a slider drives the day and night blend.
 */
using UnityEngine;
using System.Collections.Generic;

public class StadiumViewer : MonoBehaviour
{
    ResourceCacheManager    resourceMgr;
    StadiumManager          stadiumMgr;

    public GameObject main;
    public GameObject ingame;
    public GameObject item;
    public UIGrid grid;
    public UISprite[] graphicBG;

    public GameObject item_IG;
    public UIGrid grid_IG;

    public GameObject camList;
    public UIToggle toggle;

    public GameObject colorBlend;
    public UILabel blend;
    public GameObject batter;
    public GameObject pitcher;

    public GameObject gameCamera;
    ICameraData[] camData;
    List<ICameraData> autoCamData;
    public CameraData curCameraData { get; private set; }
    CameraLevel camLevel = CameraLevel._02;

    /// <summary>
    /// Becomes true on the first Load and is never cleared, which lets Back re-enter the in-game
    /// panel.
    /// </summary>
    bool isLoad = false;

    void Start ()
    {
        AppData.Initialize();

        resourceMgr     = new ResourceCacheManager();
        stadiumMgr      = new StadiumManager();

        RefreshQuality();

        SetList();
        SetList_Cam();

        InitCamera();

		main.SetActive(true);
		ingame.SetActive(false);

        if(null != batter)
            batter.SetActive(false);
        if (null != pitcher)
            pitcher.SetActive(false);
    }
	
	void Update () 
    {
    }

    public void Load(int stadiumID)
    {
        main.SetActive(false);
        ingame.SetActive(true);

        if (null != batter)
            batter.SetActive(true);
        if (null != pitcher)
            pitcher.SetActive(true);

        // The ID is assigned before Reset and Initialize, which run next.
        stadiumMgr.devStadiumID = stadiumID;

        stadiumMgr.Reset();
        stadiumMgr.Initialize(true);

        isLoad = true;
    }

    public void SetList()
    {
        // Hides existing grid children, such as the template, before the rows are added. Rows
        // whose isUsed is false are skipped.
        for (int i = 0; i < grid.transform.childCount; ++i)
            grid.transform.GetChild(i).gameObject.SetActive(false);


        var kvp = StadiumTBL.GetDicData();
        foreach (KeyValuePair<int, StadiumData> data in kvp)
        {
            if (data.Value.isUsed == false)
                continue;

	        GameObject    temp = GameObject.Instantiate(item);
	        if(temp != null)
	        {	
		        temp.name = data.Value.name;
		        temp.transform.parent = grid.transform;
		        temp.transform.localScale = Vector3.one;

                // The item template must carry a StadiumViewerItem, because the result is used
                // without a check.
                var component = temp.GetComponent<StadiumViewerItem>();
                component.Initialize(this, data.Value);
		        
		        temp.SetActive(true);
	        }
	        grid.repositionNow = true;
        }
    }

    public void OnClick_H()
    {
        GameSetting.gQuality = GameSetting.GrapicQuality.High;
        RefreshQuality();
    }

    public void OnClick_M()
    {
        GameSetting.gQuality = GameSetting.GrapicQuality.Middle;
        RefreshQuality();
    }

    public void OnClick_L()
    {
        GameSetting.gQuality = GameSetting.GrapicQuality.Low;
        RefreshQuality();
    }

    public void OnClick_Back()
    {
		if (true == isLoad) 
        {
	        main.SetActive(false);
	        ingame.SetActive(true);

            if (null != batter)
                batter.SetActive(true);
            if (null != pitcher)
                pitcher.SetActive(true);
        }
    }

    public void RefreshQuality()
    {
        // Marks the background whose index equals the quality's integer value in red and the rest
        // in blue. If quality casts to 1, graphicBG[1] turns red.
        for (int i = 0; i < graphicBG.Length; ++i )
            graphicBG[i].color = (int)GameSetting.gQuality == i ? Color.red : Color.blue;
    }

    public void OnClick_Menu()
    {
        main.SetActive(true);
        ingame.SetActive(false);

        if (null != batter)
            batter.SetActive(false);
        if (null != pitcher)
            pitcher.SetActive(false);
    }

    /// <summary>
    /// Camera list and color panel are exclusive: opening either one closes the other.
    /// </summary>
    public void Toggle_UI_Active(UIToggle toggle)
    {
        camList.SetActive(toggle.value);

        colorBlend.SetActive(false);
    }

    public void Toggle_Color_Active(UIToggle toggle)
    {
        colorBlend.SetActive(toggle.value);

        camList.SetActive(false);
    }

    /// <summary>
    /// Scales the slider's 0 to 1 value to 0 to 2. Above 1 the state is Night with blend val minus
    /// 1, otherwise Day with blend val. For example, 0.75 gives 1.5, which means Night at 0.5, and
    /// 0.4 gives Day at 0.8.
    /// </summary>
    public void OnValueChange(UISlider slider)
    {
        float val = slider.value * 2;
        blend.text = val.ToString();

        stadiumMgr.SetDayNightState((val > 1f)? StadiumDayNightState.Night : StadiumDayNightState.Day, true);
        stadiumMgr.SetDayNight((val > 1f)? val-1f : val);
    }

    public void SetList_Cam()
    {
        // Runs from None up to, but not including, AutoPlayCamera_Start, so auto-play cameras get
        // no buttons.
        for (CameraType ct = CameraType.None; ct < CameraType.AutoPlayCamera_Start; ++ct)
        {
            GameObject temp = GameObject.Instantiate(item_IG);
            if (temp != null)
            {
                temp.name = ct.ToString();
                temp.transform.parent = grid_IG.transform;
                temp.transform.localScale = Vector3.one;

                var component = temp.GetComponent<StadiumViewerCamItem>();
                component.Initialize(this, ct);

                temp.SetActive(true);
            }
            grid_IG.repositionNow = true;
        }
    }

    /// <summary>
    /// Switches the toggle off and hides the list, and the color panel with it, before applying the
    /// camera.
    /// </summary>
    public void SetCamera(CameraType cam)
    {
        toggle.value = false;
        Toggle_UI_Active(toggle);

        ActiveCamera(cam);
    }
    
    #region Camera

    /// <summary>
    /// Types with no table rows are skipped, so they stay null in camData and are absent from
    /// autoCamData. Types from AutoPlayCamera_Start through End, inclusive, are appended to
    /// autoCamData in order, and other types are stored at their own index. A type with several
    /// rows is wrapped in CameraDataEx. Each named clip is loaded from Resources/Camera once and
    /// added to the camera's Animation.
    /// </summary>
    public void InitCamera()
    {
        camData = new ICameraData[(int)CameraType.Count];
        autoCamData = new List<ICameraData>();

        camLevel = CameraLevel._02;

        Animation aniCom = gameCamera.GetComponent<Animation>();
        if (null == aniCom)
            aniCom = gameCamera.AddComponent<Animation>();

        List<CameraData> list = new List<CameraData>();
        for (int i = 0; i < (int)CameraType.Count; ++i)
        {
            if (false == CameraDataTBL.GatherFromTBL((CameraType)i, camLevel, list))
                continue;

            if ((int)CameraType.AutoPlayCamera_Start <= i && i <= (int)CameraType.AutoPlayCamera_End)
            {
                if(1 < list.Count)
                    autoCamData.Add(new CameraDataEx(list));
                else
                    autoCamData.Add(list[0]);
            }
            else
            {
                if (1 < list.Count)
                    camData[i] = new CameraDataEx(list);
                else
                    camData[i] = list[0];
            }

            foreach (CameraData kvp in list)
            {
                if (string.IsNullOrEmpty(kvp.animationClip) == false &&
                    null == aniCom.GetClip(kvp.animationClip))
                {
                    AnimationClip clip = Resources.Load(string.Format("Camera/{0}", kvp.animationClip)) as AnimationClip;
                    if (null != clip)
                        aniCom.AddClip(clip, kvp.animationClip);
                }
            }
        }
    }

    public void ActiveCamera(CameraType type)
    {
        // If no data is found, the camera keeps its current pose.
        curCameraData = GetCameraData(type);

        if (curCameraData != null)
        {
            Camera cameraCom = gameCamera.GetComponent<Camera>();
            if (null != cameraCom)
            {
                cameraCom.transform.localPosition = curCameraData.position;
                cameraCom.transform.localEulerAngles= curCameraData.rotation;
                cameraCom.fieldOfView = curCameraData.fov;
                cameraCom.nearClipPlane = curCameraData.near;
                cameraCom.farClipPlane = curCameraData.far;

                // A camera entry without a clip stops any running animation so the fixed pose
                // holds.
                if (false == string.IsNullOrEmpty(curCameraData.animationClip))
                    cameraCom.gameObject.GetComponent<Animation>().Play(curCameraData.animationClip);
                else
                    cameraCom.gameObject.GetComponent<Animation>().Stop();
            }
        }
    }

    /// <summary>
    /// Auto-play types use their offset from AutoPlayCamera_Start, so Start+2 reads autoCamData[2].
    /// AutoPlayCamera_End reads the last entry, and every other type indexes camData directly.
    /// </summary>
    CameraData GetCameraData(CameraType camType)
    {
        ICameraData data = null;
        if ((int)CameraType.AutoPlayCamera_Start <= (int)camType && (int)camType < (int)CameraType.AutoPlayCamera_End)
            data = autoCamData[(int)camType - (int)CameraType.AutoPlayCamera_Start];
        else if (camType == CameraType.AutoPlayCamera_End)
            data = autoCamData[autoCamData.Count - 1];
        else
            data = camData[(int)camType];

        if (data == null)
            return null;
        return data.getData;
    }

    #endregion
}
