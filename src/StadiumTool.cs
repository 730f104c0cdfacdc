/*
 * Builds an editing tool for stadium graphics inside a Unity scene. On Start it initializes the
 * tables and creates a StadiumManager. It then scans the children of "[Stadium]" into object maps
 * and colour lists for each stadium and grade, and loads cameras from "[Camera]" and the camera
 * table. The load path shares currentStadiumID and nOption with the child callback and the colour
 * search, so both fields must be set before each grade is walked; Export sets currentStadiumID
 * again for each stadium because the path helpers read it. Export writes the scanned materials and
 * colours to two timestamped text files, while AcceptColor, ColorSave, ColorLoad and SetAllColor
 * move blend colours between the manager's list and hashColor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public class StadiumTool : MonoBehaviour
{
    /// <summary>
    /// Callback that IterateChildren invokes once for every descendant it visits; CHCallBack is the
    /// handler used while loading.
    /// </summary>
    public delegate void ChildHandler(GameObject child);

    /// <summary>
    /// Stadium ID being loaded or exported. CHCallBack, GetSearchColor and the export path helpers
    /// read it instead of taking it as a parameter, so it must be set before they are called.
    /// </summary>
    private int currentStadiumID;
    /// <summary>
    /// Graphics grade (0 to 2) of the child currently being scanned; it selects which name map
    /// CHCallBack and GetSearchColor use.
    /// </summary>
    int nOption;
    /// <summary>
    /// Stadium ID to three maps, one per grade, from object name to GameObject. CHCallBack fills
    /// them, and CheckColorObject later uses them to keep only colour entries whose object still
    /// exists.
    /// </summary>
    public Dictionary<int, Dictionary<string, GameObject>[]> hashStadiumObject;
    /// <summary>
    /// Stadium root name to four slots: indices 0 to 2 hold the grade children and index 3 holds
    /// the last child whose name matched no grade.
    /// </summary>
    public Dictionary<string, GameObject[]> hash = new Dictionary<string, GameObject[]>();
    public CameraData curCameraData { get; private set; }
    [HideInInspector]
    public StadiumManager mgr;
    /// <summary>
    /// Stadium ID to three colour slots, filled in the order the graded children were found and not
    /// by grade. Each entry's graphic field records its grade, which is why lookups match on
    /// graphic rather than on slot index.
    /// </summary>
    public Dictionary<int, StadiumColor[]> hashColor = new Dictionary<int, StadiumColor[]>();
    [HideInInspector]
    public StadiumOption loadTBL;
    [HideInInspector]
    public GameObject[] camera;
    public GameObject gameCamera;
    /// <summary>
    /// Indexed directly by the CameraType value; InitCamera allocates 104 slots.
    /// </summary>
    private ICameraData[] camData;
    /// <summary>
    /// Auto-play cameras in the order the table yielded them; GetCameraData reaches them by their
    /// offset from UIPlayCamera_00.
    /// </summary>
    private List<ICameraData> autoCamData;
    public List<GameObject> stadiumFullLoadList = new List<GameObject>();
    /// <summary>
    /// The tool's own list, filled from the table by SetDefaltColor; the other colour methods work
    /// on mgr.listBlendColor instead.
    /// </summary>
    public List<BlendColor> listBlendColor = new List<BlendColor>();
    /// <summary>
    /// When set, LoadStadiumPrefab stops after building the maps and skips the pass that reapplies
    /// table colours.
    /// </summary>
    public bool reset;
    private CameraLevel camLevel = CameraLevel._02;

    void Start ()
    {
        // Runs before the loads below, which read StadiumTBL, StadiumOptionColorTBL,
        // StadiumMaterialTBL and CameraDataTBL.
        TableRegister.OnMatchTBLs();
        Singleton<TableManager>.Inst.Initialize();

        AssetLoader.UnloadUnstaticBundle();

        // Update forwards to this manager every frame, and the colour methods read its lists and
        // stadium data.
        mgr = new StadiumManager();
        LoadStadiumPrefab();
        // Cameras load after the stadium. LoadCamera returns without initializing the cameras if
        // "[Camera]" is missing.
        LoadCamera();
    }

    void Update ()
    {
        if(mgr != null)
        {
            mgr.Update();
        }
    }

    void FixedUpdate()
    {
         
    }

    /// <summary> 경기장 세팅 </summary>
    public void LoadStadiumPrefab()
    {
        // Each child of this root is one stadium. Without the root nothing is loaded, and on a
        // first call hashStadiumObject stays null.
        GameObject goStadium = GameObject.Find("[Stadium]");
        if(null == goStadium)
        {
            Debug.LogError("Not Found [Stadium] !!!");
            return;
        }

        hashStadiumObject = new Dictionary<int, Dictionary<string, GameObject>[]>();

        for(int i = 0 ; i < goStadium.transform.childCount ; i++)
        {
            Transform child = goStadium.transform.GetChild(i);

            // Three name maps, one for each grade from 0 to 2.
            Dictionary<string, GameObject>[] option = new Dictionary<string, GameObject>[3];

            // A child name that matches no table resource yields -1. The Add below throws if two
            // children resolve to the same ID, including two that both resolve to -1.
            currentStadiumID = GetStadiumID(child.name);

            for(int j = 0 ; j < option.Length ; j++)
                option[j] = new Dictionary<string, GameObject>();

            // Added before the grade walk because CHCallBack and GetSearchColor look the stadium
            // up with TryGetValue and would record nothing without it.
            hashStadiumObject.Add(currentStadiumID ,option);

            // Both arrays hold three slots, so a stadium with more than three children whose names
            // match a grade pattern would index past them.
            StadiumColor[] stadiumColor = new StadiumColor[3];
            StadiumColor[] stadiumSearchColor = new StadiumColor[3];
            hashColor.Add(currentStadiumID, stadiumColor);

            // ind counts the slots filled in stadiumColor and ind_search those in
            // stadiumSearchColor. Both advance once per graded child, so they stay equal.
            int ind = 0;
            int ind_search = 0;

            GameObject[] goGraphic = new GameObject[4];
            // 해상도
            for(int j = 0 ; j < child.childCount ; j++)
            {
                Transform grade = child.GetChild(j);

                bool isExistsMat = false;

                // The patterns are tested in order, so a name containing both "_0" and "_1" is
                // grade 0. A name with none of them goes to the spare slot 3 and is neither walked
                // nor coloured.
                if(grade.name.Contains("_0"))
                {
                    goGraphic[0] = grade.gameObject;
                    nOption = 0;
                    isExistsMat = true;
                }
                else if(grade.name.Contains("_1"))
                {
                    goGraphic[1] = grade.gameObject;
                    nOption = 1;
                    isExistsMat = true;
                }
                else if(grade.name.Contains("_2"))
                {
                    goGraphic[2] = grade.gameObject;
                    nOption = 2;
                    isExistsMat = true;
                }
                else
                {
                    goGraphic[3] = grade.gameObject;
                }

                if(isExistsMat)
                {
                    // nOption is already set for this child, so CHCallBack files each descendant
                    // under this grade.
                    IterateChildren(grade.gameObject, new ChildHandler(CHCallBack), true);

                    bool fromTBL = false;
                    StadiumColor color = new StadiumColor();
                    // Table colours take precedence. They are copied field by field into new
                    // BlendColor objects so that later edits to hashColor do not touch the table's
                    // own entries.
                    StadiumColor tblColor = StadiumOptionColorTBL.GetData(currentStadiumID, nOption);
                    if(tblColor != null)
                    {
                        fromTBL = true;
                        color.stadiumID = currentStadiumID;
                        color.graphic = nOption;
                        color.colorData = new List<BlendColor>();

                        foreach(BlendColor data in tblColor.colorData)
                        {
                            BlendColor blendColor = new BlendColor();
                            blendColor.szGo = data.szGo;
                            blendColor.szMtrl = data.szMtrl;
                            blendColor.day = data.day;
                            blendColor.sunset = data.sunset;
                            blendColor.night = data.night;
                            color.colorData.Add(blendColor);
                        }

                        color.colorCount = color.colorData.Count;
                        stadiumColor[ind] = color;

                        ind++;
                    }

                    StadiumColor searchColor = new StadiumColor();
                    // Reads colours from the materials just recorded. Every entry starts with the
                    // material's colour for day, sunset and night alike.
                    GetSearchColor(grade.gameObject, out searchColor);
                    searchColor.stadiumID = currentStadiumID;
                    searchColor.graphic = nOption;
                    searchColor.colorCount = searchColor.colorData.Count;

                    stadiumSearchColor[ind_search] = searchColor;
                    ind_search++;

                    // Merges the colours found in the scene into the table-based slot, adding only
                    // pairs whose object and material names are not already present, so table
                    // values win. Example: the table holds (A, m1) and the search finds (A, m1)
                    // and (B, m2); only (B, m2) is appended, which gives a count of 2.
                    if(fromTBL)
                    {
                        foreach(BlendColor data in stadiumSearchColor[(ind_search - 1)].colorData)
                        {
                            bool isAdd = true;
                            foreach(BlendColor tblData in stadiumColor[(ind - 1)].colorData)
                            {
                                if(tblData.szGo.Equals(data.szGo) && tblData.szMtrl.Equals(data.szMtrl))
                                {
                                    isAdd = false;
                                    break;
                                }
                            }

                            if(isAdd)
                            {
                                BlendColor blendColor = new BlendColor();
                                blendColor.szGo = data.szGo;
                                blendColor.szMtrl = data.szMtrl;
                                blendColor.day = data.day;
                                blendColor.sunset = data.sunset;
                                blendColor.night = data.night;
                                stadiumColor[(ind - 1)].colorData.Add(blendColor);
                                stadiumColor[(ind - 1)].colorCount = stadiumColor[(ind - 1)].colorData.Count;
                            }
                        }
                    }
                    else
                    {
                        // Without table data the searched colours fill the slot as they are, and
                        // the slot shares the same StadiumColor object with stadiumSearchColor.
                        stadiumColor[ind] = stadiumSearchColor[(ind_search - 1)];
                        ind++;
                    }
                }
            }

            // Keyed by the root's name, so two roots with the same name make this Add throw.
            hash.Add(child.name, goGraphic);
        }

        // reset skips only the reapply pass; the maps and colour slots above are already rebuilt.
        if(reset)
            return;

        // Reapplies table colours onto every matching object and material pair. A stadium with
        // fewer than three graded children leaves null slots, and those slots are skipped.
        foreach(KeyValuePair<int, StadiumColor[]> pair in hashColor)
        {
            for(int j = 0 ; j < pair.Value.Length ; j++)
            {
                if(null == pair.Value[j])
                    continue;

                // The table is queried by the entry's own ID and grade, not by its slot index.
                StadiumColor tblColor = StadiumOptionColorTBL.GetData(pair.Value[j].stadiumID, pair.Value[j].graphic);

                if(tblColor != null)
                {
                    for(int k = 0 ; k < pair.Value[j].colorData.Count ; k++)
                    {
                        foreach(BlendColor color in tblColor.colorData)
                        {
                            if(pair.Value[j].colorData[k].szGo.Equals(color.szGo) &&
                                pair.Value[j].colorData[k].szMtrl.Equals(color.szMtrl))
                            {
                                // Only matching pairs are overwritten; entries found only in the
                                // scene keep their material colour.
                                pair.Value[j].colorData[k].day = new Color32(color.day.r, color.day.g, color.day.b, color.day.a);
                                pair.Value[j].colorData[k].sunset = new Color32(color.sunset.r, color.sunset.g, color.sunset.b, color.sunset.a);
                                pair.Value[j].colorData[k].night = new Color32(color.night.r, color.night.g, color.night.b, color.night.a);
                            }
                        }
                    }
                }
            }
        }
    }

    private void LoadCamera()
    {
        // Each child of "[Camera]" becomes one entry of camera, in child order, and SetViewCamera
        // indexes those entries.
        GameObject goCamera = GameObject.Find("[Camera]");
        if(null == goCamera)
        {
            Debug.LogError("Not Found [Camera] !!!");
            return;
        }

        camera = new GameObject[goCamera.transform.childCount];

        for(int i = 0 ; i < goCamera.transform.childCount ; i++)
        {
            camera[i] = goCamera.transform.GetChild(i).gameObject;
        }

        InitCamera();
    }

    /// <summary>
    /// Collects blend colours from the shared materials of every object recorded for
    /// currentStadiumID at grade nOption. "(Clone)" is stripped from material names so that
    /// instanced materials match table names.
    /// </summary>
    private void GetSearchColor(GameObject go, out StadiumColor color)
    {
        color = new StadiumColor();
        color.colorData = new List<BlendColor>();

        Dictionary<string, GameObject>[] stadiumObject;
        if(hashStadiumObject.TryGetValue(currentStadiumID, out stadiumObject))
        {
            foreach(KeyValuePair<string, GameObject> pair in stadiumObject[nOption])
            {
                if(null == pair.Value)
                    continue;

                MeshRenderer meshRender = pair.Value.GetComponent<MeshRenderer>();

                if(null != meshRender)
                {
                    for(int i = 0 ; i < meshRender.sharedMaterials.Length ; i++)
                    {
                        // A missing material slot is logged with the object's name and skipped.
                        if(null == meshRender.sharedMaterials[i])
                        {
                            Debug.LogErrorFormat("Material 빠짐!! : 오브젝트 이름 ({0})", pair.Value.name);
                            continue;
                        }

                        // CheckDuplicateMaterial returns false only for names on its accepted list
                        // that are not already present, so every other material is left out.
                        if(!CheckDuplicateMaterial(color.colorData, go.name, meshRender.sharedMaterials[i].name.Replace("(Clone)", string.Empty)))
                        {
                            BlendColor blendColor = new BlendColor();
                            blendColor.szGo = pair.Value.name;
                            blendColor.szMtrl = meshRender.sharedMaterials[i].name.Replace("(Clone)", string.Empty);
                            blendColor.day = meshRender.sharedMaterials[i].color;
                            blendColor.sunset = meshRender.sharedMaterials[i].color;
                            blendColor.night = meshRender.sharedMaterials[i].color;

                            color.colorData.Add(blendColor);
                        }
                    }
                }
            }
        }
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Returns the first table key whose resource string contains szName as a substring, in the
    /// dictionary's enumeration order, or -1 when none does. Example: with resources "stadium_1"
    /// and "stadium_10", the name "stadium_1" matches both, and whichever enumerates first wins.
    /// </summary>
    public int GetStadiumID(string szName)
    {
        Dictionary<int, StadiumData> hashData = StadiumTBL.GetDicData();

        foreach(KeyValuePair<int, StadiumData> pair in hashData)
        {
            if(pair.Value.resource.Contains(szName))
            {
                return pair.Key;
            }
        }

        return -1;
    }

    /// <summary>
    /// Linear scan for the key; an ID that is not in the table gives "NoName".
    /// </summary>
    public string GetStadiumName(int nID)
    {
        Dictionary<int, StadiumData> hashData = StadiumTBL.GetDicData();

        foreach(KeyValuePair<int, StadiumData> pair in hashData)
        {
            if(pair.Key == nID)
            {
                return pair.Value.name;
            }
        }

        return "NoName";
    }

    /// <summary>
    /// Builds one StadiumOption for each stadium root and grade, then writes the options and the
    /// colour slots to two text files in a new timestamped folder beside Assets. It changes
    /// hashColor in place while writing.
    /// </summary>
    public void Export()
    {
        List<StadiumOption> stadiumOption = new List<StadiumOption>();
        int ind = 0;
        foreach(KeyValuePair<string, GameObject[]> pair in hash)
        {
            // Length - 1 stops before slot 3, so only grade slots 0 to 2 are exported and i
            // doubles as the graphics level.
            for(int i = 0 ; i < pair.Value.Length - 1; i++)
            {
                if(null == pair.Value[i])
                    continue;

                StadiumOption option = new StadiumOption();

                option.nTeamNO = GetStadiumID(pair.Key);
                if(-1 == option.nTeamNO)
                {
                    Debug.LogError(string.Format("Not foun StadiumID ({0})", pair.Key));
                    continue;
                }

                // Set before the material helpers run, since CheckExportName,
                // GetMaterialPathExport and GetTexturePathExport read it.
                currentStadiumID = option.nTeamNO;

                option.eLevel = (GameSetting.GrapicQuality)i;

                List<StadiumObject> listObjects = new List<StadiumObject>();

                Transform transGrade = pair.Value[i].transform;
                for(int x = 0 ; x < transGrade.childCount ; x++)
                {
                    StadiumObject obj = new StadiumObject();
                    Transform transObj = transGrade.GetChild(x);

                    // UI display objects are left out of the export, just as DoIterate skips them
                    // on load.
                    if(transObj.name.Contains("Display_3DUI") || transObj.name.Contains("Time_3DUI"))
                        continue;

                    // An object with children exports each direct child instead of itself; deeper
                    // descendants are not visited.
                    if(0 < transObj.childCount)
                    {
                        for(int y = 0 ; y < transObj.childCount ; y++)
                        {
                            var child = transObj.GetChild(y);

                            if(null != child)
                            {
                                StadiumObject childObj = new StadiumObject();
                                List<StadiumMaterial> materials = new List<StadiumMaterial>();
                                MeshRenderer childMesh = child.GetComponent<MeshRenderer>();

                                if(null != childMesh)
                                {
                                    for(int z = 0 ; z < childMesh.sharedMaterials.Length ; z++)
                                    {
                                        // Empty slots and Unity's built-in Default-Material carry
                                        // nothing to export.
                                        if(null == childMesh.sharedMaterials[z] ||
                                            childMesh.sharedMaterials[z].name.Equals("Default-Material"))
                                            continue;

                                        // ExportMaterialProperty can return null. Such a material
                                        // is left out of the list.
                                        StadiumMaterial material = ExportMaterialProperty(child.gameObject.name, childMesh.sharedMaterials[z]);
                                        if(null != material)
                                            materials.Add(material);
                                    }
                                }

                                childObj.szObject = child.name;
                                childObj.nMaterialCnt = materials.Count;
                                childObj.materials = materials.ToArray();

                                listObjects.Add(childObj);
                            }
                        }
                    }
                    else
                    {
                        List<StadiumMaterial> materials = new List<StadiumMaterial>();
                        MeshRenderer meshRender = transObj.GetComponent<MeshRenderer>();

                        if(null != meshRender)
                        {
                            for(int z = 0 ; z < meshRender.sharedMaterials.Length ; z++)
                            {
                                // Unlike the child branch, this branch logs a null material with
                                // the stadium and object names.
                                if(null == meshRender.sharedMaterials[z])
                                {
                                    Debug.LogWarning(string.Format("Material is Null ({0}) / ({1})", pair.Key, transObj.name));
                                    continue;
                                }

                                if(meshRender.sharedMaterials[z].name.Equals("Default-Material"))
                                    continue;

                                StadiumMaterial material = ExportMaterialProperty(transObj.gameObject.name, meshRender.sharedMaterials[z]);
                                if(null != material)
                                    materials.Add(material);
                            }
                        }

                        obj.szObject = transObj.name;
                        obj.nMaterialCnt = materials.Count;
                        obj.materials = materials.ToArray();
                        listObjects.Add(obj);
                    }
                }

                option.nObjectCnt = listObjects.Count;
                option.objects = listObjects.ToArray();

                stadiumOption.Add(option);
            }

            ind++;
        }

        // Replace swaps every occurrence of "Assets" in the data path, so the export folder sits
        // next to the Assets folder. Example: ".../Project/Assets" becomes
        // ".../Project/[ExportFiles]/[StadiumOption]".
        string szPath = Application.dataPath.Replace("Assets", "[ExportFiles]/[StadiumOption]");
        // A timestamp to the second gives each export its own folder; Create does nothing if the
        // folder already exists.
        string szDateName = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
        string szFullPath = string.Format("{0}/{1}/StadiumOptionTBL.txt", szPath, szDateName);
        DirectoryInfo di = new DirectoryInfo(szPath);

        if(null != di)
            di.Create();

        di = new DirectoryInfo(string.Format("{0}/{1}", szPath, szDateName));

        if(null != di)
            di.Create();

        // Opened for appending, so two exports within the same second write into one file.
        StreamWriter sWriter = new StreamWriter(szFullPath, true);

        foreach(StadiumOption option in stadiumOption)
        {
            StadiumOption stadium = option;

            // Writes one comma-separated line for each stadium and grade. The line holds the ID,
            // level and object count. Each object adds its name and material count. Each material
            // adds its path, shader, value count, values and texture count, and each texture adds
            // its colour RGBA, tiling, offset and path. Every field ends with a comma.
            string szData = option.nTeamNO.ToString() + ",";
            szData = szData + ((int)stadium.eLevel).ToString() + ",";
            szData = szData + (stadium.nObjectCnt).ToString() + ",";

            for(int i = 0 ; i < stadium.objects.Length ; i++)
            {
                StadiumObject obj = stadium.objects[i];

                szData = szData + obj.szObject + ",";
                szData = szData + (obj.nMaterialCnt).ToString() + ",";

                for(int j = 0 ; j < stadium.objects[i].materials.Length ; j++)
                {
                    StadiumMaterial mtrl = stadium.objects[i].materials[j];

                    szData = szData + mtrl.szMaterial + ",";
                    szData = szData + mtrl.szShader + ",";
                    szData = szData + mtrl.valueCount.ToString() + ",";

                    for(int k = 0 ; k < mtrl.valueCount ; k++)
                    {
                        szData = szData + mtrl.fValue[k].ToString() + ",";
                    }

                    szData = szData + mtrl.nTextureCnt.ToString() + ",";

                    for(int k = 0 ; k < mtrl.nTextureCnt ; k++)
                    {
                        szData = szData + mtrl.Color[k].r.ToString() + ",";
                        szData = szData + mtrl.Color[k].g.ToString() + ",";
                        szData = szData + mtrl.Color[k].b.ToString() + ",";
                        szData = szData + mtrl.Color[k].a.ToString() + ",";

                        szData = szData + mtrl.ptTiling[k].x.ToString() + ",";
                        szData = szData + mtrl.ptTiling[k].y.ToString() + ",";
                        szData = szData + mtrl.ptOffset[k].x.ToString() + ",";
                        szData = szData + mtrl.ptOffset[k].y.ToString() + ",";

                        szData = szData + mtrl.szTexture[k] + ",";
                    }
                }
            }

            sWriter.WriteLine(szData);
            sWriter.Flush();
        }

        sWriter.Close();

        szFullPath = string.Format("{0}/{1}/StadiumOptionColorTBL.txt", szPath, szDateName);
        // Overwrites. The file holds one block for each colour slot: stadium ID, graphic and count
        // on separate lines, then one line for each colour.
        sWriter = new StreamWriter(szFullPath, false);

        foreach(KeyValuePair<int, StadiumColor[]> pair in hashColor)
        {
            for(int i = 0 ; i < pair.Value.Length ; i++)
            {
                if(null == pair.Value[i])
                    continue;

                // Drops entries whose object no longer exists at this level and then removes the
                // fixed names. Both steps change hashColor in place. The entry's own graphic
                // field gives the graphics level.
                pair.Value[i].colorData = CheckColorObject(pair.Value[i].graphic, pair.Key, pair.Value[i].colorData);
                pair.Value[i].colorData = CheckOldColor(pair.Value[i].colorData);
                pair.Value[i].colorCount = pair.Value[i].colorData.Count;

                sWriter.WriteLine(pair.Key.ToString());
                sWriter.Flush();
                sWriter.WriteLine(pair.Value[i].graphic);
                sWriter.Flush();
                sWriter.WriteLine(pair.Value[i].colorCount);
                sWriter.Flush();

                foreach(BlendColor color in pair.Value[i].colorData)
                {
                    string szLine = string.Empty;

                    // Fourteen fields: object name, material name, then day, sunset and night
                    // RGBA. The last field has no trailing comma.
                    szLine = szLine + color.szGo + ",";
                    szLine = szLine + color.szMtrl + ",";
                    szLine = szLine + color.day.r + ",";
                    szLine = szLine + color.day.g + ",";
                    szLine = szLine + color.day.b + ",";
                    szLine = szLine + color.day.a + ",";
                    szLine = szLine + color.sunset.r + ",";
                    szLine = szLine + color.sunset.g + ",";
                    szLine = szLine + color.sunset.b + ",";
                    szLine = szLine + color.sunset.a + ",";
                    szLine = szLine + color.night.r + ",";
                    szLine = szLine + color.night.g + ",";
                    szLine = szLine + color.night.b + ",";
                    szLine = szLine + color.night.a;

                    sWriter.WriteLine(szLine);
                    sWriter.Flush();
                }
            }
        }

        sWriter.Close();

        Debug.LogError("Export Success!");
    }

    /// <summary>
    /// Removes every "stadium_" occurrence from the name; a name without it comes back unchanged.
    /// </summary>
    public string GetStadiumName(string szFullname)
    {
        string szResult = szFullname.Replace("stadium_", string.Empty);

        return szResult;
    }

    /// <summary>
    /// Returns null when the material path or the shader row cannot be resolved. Callers skip a
    /// null result.
    /// </summary>
    public StadiumMaterial ExportMaterialProperty(string szGo, Material mtrl)
    {
        // Fixed capacities of four textures and three float values. A shader row whose
        // textureCount or valueCount exceeds them would index past these arrays.
        StadiumMaterial stadiumMaterial = new StadiumMaterial();
        stadiumMaterial.Color = new Color[4];
        stadiumMaterial.ptTiling = new Vector2[4];
        stadiumMaterial.ptOffset = new Vector2[4];
        stadiumMaterial.szTexture = new string[4];
        stadiumMaterial.fValue = new float[3];
        stadiumMaterial.szShader = mtrl.shader.name;

        bool isSkyBox = false;

        // The name is first mapped by CheckExportName so that skybox materials resolve under their
        // table name; isSkyBox comes from the type of the table row.
        stadiumMaterial.szMaterial = GetMaterialPathExport(CheckExportName(mtrl.name), mtrl.shader.name, out isSkyBox);

        if(stadiumMaterial.szMaterial.Equals(string.Empty))
        {
            Debug.LogErrorFormat("Material Path is Empty!!! (StadiumMaterialTBL / {0})", mtrl.name);
            return null;
        }

        ShaderData shaderData = ShaderTBL.GetData(mtrl.shader.name);

        if(null != shaderData)
        {
            stadiumMaterial.valueCount = shaderData.valueCount;

            if(0 < stadiumMaterial.valueCount)
            {
                for(int i = 0 ; i < stadiumMaterial.valueCount ; i++)
                {
                    stadiumMaterial.fValue[i] = mtrl.GetFloat(shaderData.valueName[i]);
                }
            }

            // Skybox materials export only their float values. nTextureCnt stays 0, so the writer
            // emits no texture fields for them.
            if(!isSkyBox)
            {
                stadiumMaterial.nTextureCnt = shaderData.textureCount;

                if(0 < stadiumMaterial.nTextureCnt)
                {
                    for(int i = 0 ; i < stadiumMaterial.nTextureCnt ; i++)
                    {
                        var texture = mtrl.GetTexture(shaderData.textureName[i]);

                        stadiumMaterial.ptTiling[i] = mtrl.GetTextureScale(shaderData.textureName[i]);
                        stadiumMaterial.ptOffset[i] = mtrl.GetTextureOffset(shaderData.textureName[i]);
                        // A texture slot with no texture exports an empty path; otherwise the
                        // folder from GetTexturePathExport is joined with the texture's name.
                        stadiumMaterial.szTexture[i] = null != texture ? GetTexturePathExport(mtrl.name, i, shaderData.name) + texture.name : string.Empty;
                    }

                    // Only Color[0] is read, from the shader's single colour property, while the
                    // writer emits a colour for every texture index.
                    stadiumMaterial.Color[0] = mtrl.GetColor(shaderData.textureColorName);
                }
            }

            return stadiumMaterial;
        }

        Debug.LogErrorFormat("ShaderData is Empty!!! (ShaderTBL / {0})", mtrl.shader.name);
        return null;
    }

    /// <summary>
    /// Resolves a material's export path from StadiumMaterialTBL, using the type inferred from its
    /// name. Skybox and common rows append the name to the row's path. Stadium-only rows treat the
    /// path as a format string, with {0} the stadium resource minus "stadium_" and {1} the material
    /// name. Any miss returns an empty string, which ExportMaterialProperty treats as failure.
    /// </summary>
    public string GetMaterialPathExport(string szMtrl, string shaderName, out bool isSkyBox)
    {
        isSkyBox = false;

        StadiumMaterialData data = StadiumMaterialTBL.GetData(szMtrl, shaderName, Name2MaterialType(szMtrl));

        if(null != data)
        {
            isSkyBox = data.type == StadiumMaterialType.skybox ? true : false;

            switch(data.type)
            {
                case StadiumMaterialType.skybox:
                case StadiumMaterialType.common:
                    {
                        return data.materialPath + szMtrl;
                    }
                case StadiumMaterialType.stadiumOnly:
                    {
                        var stadiumInfo = StadiumTBL.GetData(currentStadiumID);

                        if(null != stadiumInfo)
                        {
                            // Example: the resource "stadium_east" and the material "seat" fill
                            // the format as "east" and "seat".
                            return string.Format(data.materialPath, stadiumInfo.resource.Replace("stadium_", string.Empty), szMtrl);
                        }
                    }
                    break;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns a folder path for one texture index of a material, and the caller appends the
    /// texture name. An unknown current stadium, a missing table row or a negative index gives an
    /// empty string.
    /// </summary>
    public string GetTexturePathExport(string mtrl, int index, string shaderName)
    {
        var stadiumInfo = StadiumTBL.GetData(currentStadiumID);

        if(null == stadiumInfo)
        {
            return string.Empty;
        }

        var data = StadiumMaterialTBL.GetData(mtrl, shaderName, Name2MaterialType(mtrl));

        if(null != data)
        {
            if(0 > index)
            {
                Debug.LogErrorFormat("Texture Path Index Error!!! ( {0} / {1} )", data.textureCount, index);
                return string.Empty;
            }

            // 스테디움 태그가 들어가면 스테디움 전용으로 쓰이는 텍스쳐이므로 넘버로 경로 조합.
            if(data.texturePath[index] == "SKYBOX" || data.texturePath[index] == "DATA")
            {
                return string.Format(ResourcePathConfig.g_PathStadium, stadiumInfo.szInitial, data.texturePath[index]);
            }
            else
            {
                return string.Format("{0}{1}/", ResourcePathConfig.g_PathTextureStadium, data.texturePath[index]);
            }
        }

        Debug.LogErrorFormat("Texture Path is Empty!!! (StadiumMaterialTBL / {0})", mtrl);
        return string.Empty;
    }

    /// <summary>
    /// Case-sensitive substring test. "SkyBox" is checked first, so a name containing both markers
    /// is treated as skybox, and any other name is stadium-only.
    /// </summary>
    public StadiumMaterialType Name2MaterialType(string name)
    {
        if(name.Contains("SkyBox"))
        {
            return StadiumMaterialType.skybox;
        }

        if(name.Contains("common"))
        {
            return StadiumMaterialType.common;
        }

        return StadiumMaterialType.stadiumOnly;
    }

    /// <summary>
    /// Names containing a pattern such as "0_1" are treated as per-stadium skybox materials: as
    /// many leading characters as the stadium's szInitial holds are dropped and "SkyBox" is
    /// prefixed. Example: the initial "AB" and the name "AB1_2" give "SkyBox1_2". Other names, or
    /// an unknown current stadium, return the name unchanged.
    /// </summary>
    public string CheckExportName(string name)
    {
        if(name.Contains("0_0") || name.Contains("0_1") || name.Contains("0_2") ||
            name.Contains("1_0") || name.Contains("1_1") || name.Contains("1_2"))
        {
            var data = StadiumTBL.GetData(currentStadiumID);

            if(data != null)
            {
                return string.Format("SkyBox{0}", name.Remove(0, data.szInitial.Length));
            }
        }

        return name;
    }

    /// <summary>
    /// Deactivates every slot, including the spare slot 3.
    /// </summary>
    public void DeactiveAllStadium()
    {
        foreach(KeyValuePair<string, GameObject[]> pair in hash)
        {
            for(int i = 0 ; i < pair.Value.Length ; i++)
            {
                if(null != pair.Value[i])
                    pair.Value[i].SetActive(false);
            }
        }
    }

    public void SetStadium()
    {
        mgr.Reset();
        mgr.Initialize(true);
    }

    /// <summary>
    /// Stores the manager's current colour list into the hashColor slot for the manager's stadium
    /// whose graphic matches the current quality, then reapplies the blend at the current value.
    /// The list is copied entry by entry so later edits in the manager do not reach the stored
    /// slot, and only the first matching slot is replaced.
    /// </summary>
    public void AcceptColor()
    {
        foreach(KeyValuePair<int, StadiumColor[]> pair in hashColor)
        {
            if(pair.Key == mgr.stadiumData.uID)
            {
                for(int i = 0 ; i < pair.Value.Length ; i++)
                {
                    // A stadium with fewer than three graded children leaves null slots, and
                    // those slots are skipped.
                    if(null != pair.Value[i] && pair.Value[i].graphic == (int)GameSetting.gQuality)
                    {
                        pair.Value[i].colorData.Clear();

                        foreach(BlendColor data in mgr.listBlendColor)
                        {
                            BlendColor blendColor = new BlendColor();
                            blendColor.szGo = data.szGo;
                            blendColor.szMtrl = data.szMtrl;
                            blendColor.day = data.day;
                            blendColor.sunset = data.sunset;
                            blendColor.night = data.night;
                            pair.Value[i].colorData.Add(blendColor);
                        }

                        break;
                    }
                }
            }
        }

        mgr.SetDayNight(mgr.currBlendValue);
    }

    /// <summary>
    /// Fills this tool's listBlendColor, not the manager's, from the table for the current stadium
    /// and quality. Without table data the list is left as it was.
    /// </summary>
    public void SetDefaltColor()
    {
        StadiumColor data = StadiumOptionColorTBL.GetData(mgr.stadiumData.uID, (int)GameSetting.gQuality);

        if(null != data)
        {
            listBlendColor.Clear();

            foreach(BlendColor color in data.colorData)
            {
                BlendColor blendColor = new BlendColor();

                blendColor.szGo = color.szGo;
                blendColor.szMtrl = color.szMtrl;
                blendColor.day = color.day;
                blendColor.sunset = color.sunset;
                blendColor.night = color.night;

                listBlendColor.Add(blendColor);
            }
        }
    }

    /// <summary>
    /// Writes mgr.listBlendColor to Resources/TBL/BlendColor as {team}_{level}.txt. The file holds
    /// a count line, then one line per colour with fourteen values, each followed by a comma, so
    /// every line ends with an empty fifteenth field.
    /// </summary>
    public void ColorSave()
    {
        System.IO.Directory.CreateDirectory(Application.dataPath + "/Resources/TBL/BlendColor/");
        string strPath = Application.dataPath + "/Resources/TBL/BlendColor/" + mgr.stadiumOptionData.nTeamNO.ToString() + "_" + ((int)mgr.stadiumOptionData.eLevel).ToString() + ".txt";

        StreamWriter sWriter = new StreamWriter(strPath, false);

        sWriter.WriteLine(mgr.listBlendColor.Count.ToString());

        for(int i = 0 ; i < mgr.listBlendColor.Count ; i++)
        {
            string szData = string.Empty;

            szData = szData + mgr.listBlendColor[i].szGo + ",";
            szData = szData + mgr.listBlendColor[i].szMtrl + ",";
            szData = szData + mgr.listBlendColor[i].day.r + ",";
            szData = szData + mgr.listBlendColor[i].day.g + ",";
            szData = szData + mgr.listBlendColor[i].day.b + ",";
            szData = szData + mgr.listBlendColor[i].day.a + ",";
            szData = szData + mgr.listBlendColor[i].sunset.r + ",";
            szData = szData + mgr.listBlendColor[i].sunset.g + ",";
            szData = szData + mgr.listBlendColor[i].sunset.b + ",";
            szData = szData + mgr.listBlendColor[i].sunset.a + ",";
            szData = szData + mgr.listBlendColor[i].night.r + ",";
            szData = szData + mgr.listBlendColor[i].night.g + ",";
            szData = szData + mgr.listBlendColor[i].night.b + ",";
            szData = szData + mgr.listBlendColor[i].night.a + ",";

            sWriter.WriteLine(szData);
            sWriter.Flush();
        }

        sWriter.Close();

        Debug.LogError("저장 됐쪄영!");
    }

    public void ColorLoad()
    {
        // Resources.Load takes the path without its extension, so this reads the file that
        // ColorSave writes for the same team and level.
        TextAsset data = Resources.Load<TextAsset>(string
            .Format("TBL/BlendColor/{0}", mgr.stadiumOptionData.nTeamNO.ToString() + "_" + ((int)mgr.stadiumOptionData.eLevel).ToString()));

        if(data == null)
        {
            Debug.LogError("파일 엄쪄영!");
            return;
        }

        MemoryStream memoryStream = new MemoryStream(data.bytes);
        StreamReader sReader = new StreamReader(memoryStream, Encoding.UTF8);

        string[] words = null;
        Vector3 vLocalPosition = Vector3.zero;
        Vector3 vRotation = Vector3.zero;

        string szData = sReader.ReadLine();
        words = szData.Split(',');
        // The first field of the first line gives the number of colour lines to read; the empty
        // trailing field of each line is never indexed.
        int maxIndex = int.Parse(words[0]);

        for(int i = 0 ; i < maxIndex ; i++)
        {
            int ind = 0;

            szData = sReader.ReadLine();
            words = szData.Split(',');

            BlendColor blendColor = new BlendColor();

            blendColor.szGo = words[ind++];
            blendColor.szMtrl = words[ind++];
            blendColor.day = new Color(float.Parse(words[ind++]), float.Parse(words[ind++]), float.Parse(words[ind++]), float.Parse(words[ind++]));
            blendColor.sunset = new Color(float.Parse(words[ind++]), float.Parse(words[ind++]), float.Parse(words[ind++]), float.Parse(words[ind++]));
            blendColor.night = new Color(float.Parse(words[ind++]), float.Parse(words[ind++]), float.Parse(words[ind++]), float.Parse(words[ind++]));

            // Only pairs already in the manager's list are replaced in place. Unknown pairs are
            // logged and skipped, so loading never adds entries.
            int index = mgr.FindBlendColorIndex(blendColor.szGo, blendColor.szMtrl);

            if(index == -1)
            {
                Debug.Log(string.Format("없다 {0} / {1}", blendColor.szGo, blendColor.szMtrl));
                continue;
            }

            mgr.listBlendColor[index] = blendColor;
        }

        Debug.LogError("로드 했쪄영!");

        // Pushes the loaded colours into hashColor and refreshes the blend.
        AcceptColor();
    }

    /// <summary>
    /// Copies the three colours to every manager entry with the same material name, across all
    /// objects, then stores and applies them through AcceptColor.
    /// </summary>
    public void SetAllColor(BlendColor color)
    {
        foreach(BlendColor blend in mgr.listBlendColor)
        {
            if(blend.szMtrl.Equals(color.szMtrl))
            {
                blend.day = color.day;
                blend.sunset = color.sunset;
                blend.night = color.night;
            }
        }

        AcceptColor();
    }

    public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        DoIterate(gameObject, childHandler, recursive);
    }

    /// <summary>
    /// Depth-first walk that calls the handler on each child before descending into it; the root
    /// itself is never passed to the handler. A UI-named object ends the walk at that object, so
    /// its descendants are skipped, although its parent's loop has already handed the object itself
    /// to the handler.
    /// </summary>
    private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        if(null == gameObject)
            return;

        if(gameObject.name.Contains("Display_3DUI") || gameObject.name.Contains("Time_3DUI"))
            return;

        int index = 0;
        Transform child = null;

        for(index = 0 ; index < gameObject.transform.childCount ; index++)
        {
            child = gameObject.transform.GetChild(index);
            childHandler(child.gameObject);
            if(recursive)
                DoIterate(child.gameObject, childHandler, recursive);
        }
    }

    /// <summary>
    /// Files the child under its name in the current stadium's map for grade nOption. When several
    /// descendants share a name, the first one seen is kept.
    /// </summary>
    private void CHCallBack(GameObject child)
    {
        if(child.name.Contains("Display_3DUI") || child.name.Contains("Time_3DUI"))
            return;


        Dictionary<string, GameObject>[] stadiumObject;
        if(hashStadiumObject.TryGetValue(currentStadiumID, out stadiumObject))
        {
            if(!stadiumObject[nOption].ContainsKey(child.name))
            {
                stadiumObject[nOption].Add(child.name, child);
            }
        }
    }

    /// <summary>
    /// Returns true to mean the material is left out. It returns true when an existing entry's
    /// names are substrings of the given ones, false when the material name contains one of the
    /// listed fragments, and true for every other name, so only listed materials are collected.
    /// </summary>
    public bool CheckDuplicateMaterial(List<BlendColor> listColor, string szGo, string szMtrl)
    {
        foreach(BlendColor blend in listColor)
        {
            if(szMtrl.Contains(blend.szMtrl) && szGo.Contains(blend.szGo))
            {
                return true;
            }
        }

        if(szMtrl.Contains("_texture_01") || szMtrl.Contains("_texture_02") || szMtrl.Contains("_etc_01") || szMtrl.Contains("_etc_02") ||
            szMtrl.Contains("_sky_tree_") || szMtrl.Contains("_alpha_") || szMtrl.Contains("_commercial_01") || szMtrl.Contains("_display_01") ||
            szMtrl.Contains("_distance_") || szMtrl.Contains("_GLR_") || szMtrl.Contains("_ground_01") || szMtrl.Contains("_ground_02") ||
            szMtrl.Contains("_ground_H") || szMtrl.Contains("_ground_logo") || szMtrl.Contains("_Lightray_") || szMtrl.Contains("_mound_01") ||
            szMtrl.Contains("_plate_01") || szMtrl.Contains("_Post_obj_01") || szMtrl.Contains("common_lightray_01") || szMtrl.Contains("_water_01") ||
            szMtrl.Contains("_tree_01") || szMtrl.Contains("common_light_01") || szMtrl.Contains("common_lightRAY") || szMtrl.Contains("common_tree_01") ||
            szMtrl.Contains("DUGOUT_AWAY") || szMtrl.Contains("DUGOUT_HOME") || szMtrl.Contains("FLAG_AWAY") || szMtrl.Contains("FLAG_HOME") || 
            szMtrl.Contains("FLAG_KOREA") || szMtrl.Contains("FLAG_CYVERA") || szMtrl.Contains("FLAG_CPBL") || szMtrl.Contains("commercial_01") ||
            szMtrl.Contains("commercial_02") || szMtrl.Contains("slide_c_01") || szMtrl.Contains("staff_01") || szMtrl.Contains("CYVERA_commercial_01"))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// -1 turns every camera off. Any other value turns on only that index, so an index outside the
    /// array leaves them all off.
    /// </summary>
    public void SetViewCamera(int index)
    {
        for(int i = 0 ; i < camera.Length ; i++)
        {
            if(index == -1)
            {
                camera[i].gameObject.SetActive(false);
            }
            else
            {
                camera[i].gameObject.SetActive(index == i);
            }
        }
    }

    /// <summary>
    /// Loads camera settings at level _02 for every CameraType value below 104. Auto-play types are
    /// appended to autoCamData and the rest are stored at their own index; a type with several
    /// table rows is wrapped in CameraDataEx. Each referenced animation clip is loaded from
    /// Resources/Camera and added to gameCamera's Animation, which ActiveCamera later plays.
    /// </summary>
    public void InitCamera()
    {
        camData = new ICameraData[104];
        autoCamData = new List<ICameraData>();

        camLevel = CameraLevel._02;
        // gameCamera must be assigned before Start. An Animation component is added when missing
        // so that ActiveCamera can always play or stop clips.
        Animation cam = gameCamera.GetComponent<Animation>();

        if(null == cam)
            cam = gameCamera.AddComponent<Animation>();

        List<CameraData> listData = new List<CameraData>();
        for(int i = 0 ; i < camData.Length ; i++)
        {
            if(CameraDataTBL.GatherFromTBL((CameraType)i, camLevel, listData) == false)
            {
                continue;
            }

            if((int)CameraType.AutoPlayCamera_00 <= i && i <= (int)CameraType.AutoPlayCamera_End)
            {
                if(1 < listData.Count)
                {
                    autoCamData.Add(new CameraDataEx(listData));
                }
                else
                {
                    autoCamData.Add(listData[0]);
                }
            }
            else
            {
                if(1 < listData.Count)
                {
                    camData[i] = new CameraDataEx(listData);
                }
                else
                {
                    camData[i] = listData[0];
                }
            }

            foreach(CameraData data in listData)
            {
                if(false == string.IsNullOrEmpty(data.animationClip))
                {
                    // GetClip lets a clip shared by several camera types be loaded only once; a
                    // clip missing from Resources is skipped without a log.
                    if(null == cam.GetClip(data.animationClip))
                    {
                        AnimationClip clip = Resources.Load(string.Format("Camera/{0}", data.animationClip)) as AnimationClip;
                        if(null != clip)
                            cam.AddClip(clip, data.animationClip);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the stored position, rotation, field of view and clip planes to gameCamera, then
    /// plays its clip or stops any running clip. A type with no data leaves the camera unchanged.
    /// </summary>
    public void ActiveCamera(CameraType type)
    {
        curCameraData = this.GetCameraData(type);
        if(curCameraData != null)
        {
            Camera cam = gameCamera.GetComponent<Camera>();
            if(null != cam)
            {
                cam.transform.localPosition = curCameraData.position;
                cam.transform.localEulerAngles = curCameraData.rotation;
                cam.fieldOfView = curCameraData.fov;

                // 클리핑 플레인 설정 추가
                cam.nearClipPlane = curCameraData.near;
                cam.farClipPlane = curCameraData.far;

                if(string.IsNullOrEmpty(curCameraData.animationClip))
                {
                    cam.gameObject.GetComponent<Animation>().Stop();
                }
                else
                {
                    cam.gameObject.GetComponent<Animation>().Play(curCameraData.animationClip);
                }
            }
        }
    }

    private CameraData GetCameraData(CameraType camType)
    {
        ICameraData camData = null;

        // Types from UIPlayCamera_00 up to, but not including, AutoPlayCamera_End index
        // autoCamData by their offset from UIPlayCamera_00; for example, UIPlayCamera_00 plus 2
        // reads element 2. An offset at or past the list's count throws, and AutoPlayCamera_End
        // itself maps to the last auto entry.
        if((int)CameraType.UIPlayCamera_00 <= (int)camType && (int)camType < (int)CameraType.AutoPlayCamera_End)
        {
            camData = autoCamData[(int)camType - (int)CameraType.UIPlayCamera_00];
        }
        else if(camType == CameraType.AutoPlayCamera_End)
        {
            camData = autoCamData[autoCamData.Count - 1];
        }
        else
        {
            camData = this.camData[(int)camType];
        }

        if(camData == null)
        {
            return null;
        }

        return camData.getData;
    }

    /// <summary>
    /// Removes colour entries whose material name exactly equals one of these fixed names. The list
    /// is changed in place and returned.
    /// </summary>
    private List<BlendColor> CheckOldColor(List<BlendColor> color)
    {
        color = RemoveOldColor(color, "slide_c_01");
        color = RemoveOldColor(color, "DUGOUT_AWAY");
        color = RemoveOldColor(color, "DUGOUT_HOME");
        color = RemoveOldColor(color, "ground_logo_01");
        color = RemoveOldColor(color, "FLAG_AWAY_01");
        color = RemoveOldColor(color, "FLAG_HOME_01");
        color = RemoveOldColor(color, "FLAG_CYVERA_01");
        color = RemoveOldColor(color, "FLAG_CYVERA_02");
        color = RemoveOldColor(color, "FLAG_CYVERA_03");
        color = RemoveOldColor(color, "FLAG_CYVERA_04");
        color = RemoveOldColor(color, "FLAG_AWAY");
        color = RemoveOldColor(color, "FLAG_HOME");
        color = RemoveOldColor(color, "FLAG_KOREA");
        color = RemoveOldColor(color, "FLAG_CPBL_01");
        color = RemoveOldColor(color, "staff_01");
        color = RemoveOldColor(color, "commercial_01");
        color = RemoveOldColor(color, "commercial_02");

        return color;
    }

    /// <summary>
    /// After a removal the index steps back so that the element shifted into that place is checked
    /// too; null entries are passed over.
    /// </summary>
    private List<BlendColor> RemoveOldColor(List<BlendColor> color, string name)
    {
        for(int i = 0 ; i < color.Count; i++)
        {
            if(color[i] != null && color[i].szMtrl.Equals(name))
            {
                color.Remove(color[i]);
                i--;
            }
        }

        return color;
    }

    /// <summary>
    /// Keeps only entries whose object name is a recorded object of the stadium at that grade,
    /// removing the rest in place. An unknown stadium leaves the list untouched.
    /// </summary>
    public List<BlendColor> CheckColorObject(int graphic, int stadiumID, List<BlendColor> color)
    {
        Dictionary<string, GameObject>[] stadiumObject;
        if(hashStadiumObject.TryGetValue(stadiumID, out stadiumObject))
        {
            for(int i = 0 ; i < color.Count; i++)
            {
                bool isExists = false;
                foreach(KeyValuePair<string, GameObject> pair in stadiumObject[graphic])
                {
                    if(pair.Key.Equals(color[i].szGo))
                    {
                        isExists = true;
                        break;
                    }
                }

                if(!isExists)
                {
                    color.Remove(color[i]);
                    i--;
                }
            }
        }

        return color;
    }
}
