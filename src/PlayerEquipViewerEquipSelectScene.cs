/*
 * A sub-scene of the equipment viewer where a player model is shown and parts are tried on it. The
 * constructor creates a GameObject hosting a PlayerViewer and a resource cache, and groups the
 * parts table by slot type into hashPart. Enter wires the UI callbacks to this scene's handlers,
 * builds the model with the home or away uniform, then applies the player's role and the face
 * slot. Execute turns the model by mouse drag each frame, and Exit destroys the model and hides
 * the UI. The current slot and item are kept in the shared scene.setInfo, which the UI reads for
 * highlighting.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerEquipViewerEquipSelectScene : PlayerEquipViewerSubScene
{
    ResourceCacheManager resourceMgr;

    public PlayerEquipViewerEquipSelectSceneUI uiEquipSelect { get; private set; }

    public PlayerViewer viewer { get; private set; }
    /// <summary>
    /// Hosts the PlayerViewer component that the constructor adds.
    /// </summary>
    GameObject aaa;

    /// <summary>
    /// This proxies scene.setInfo, so a change here is visible to every reader of that shared info.
    /// </summary>
    public PlayerEquipParts curType
    {
        get { return scene.setInfo.partsType; }
        set { scene.setInfo.SetPartsType(value); }
    }

    public int curPartsItemID
    {
        get { return scene.setInfo.partsItemID; }
        set { scene.setInfo.SetPartsItemID(value); }
    }

    public E_PLAYER_POSITION curPosition
    {
        get { return viewer.currPosition; }
    }

    /// <summary>
    /// Both uniform IDs are filled in Enter from the team table and stay 0 if the team has no
    /// entry.
    /// </summary>
    public int awayUniformID { get; private set; }
    public int homeUniformID { get; private set; }
    

    public Dictionary<PlayerEquipParts, List<PartsItemData>> hashPart { get; private set; }


    public PlayerEquipViewerEquipSelectScene(PlayerEquipViewerScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.EquipSelect, bRootScene, bBackScene)
    {
        aaa = new GameObject();

        if (null == viewer)
            viewer = aaa.AddComponent<PlayerViewer>();

        if (resourceMgr == null)
            resourceMgr = new ResourceCacheManager();
        LoadData();
    }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, scene.GetCurrSceneName(sceneType));
        uiEquipSelect = sceneUI.ActiveEquipSelectUI();

        if (null != uiEquipSelect)
        {
            uiEquipSelect.onClickPos = SetEquipRole;
            uiEquipSelect.onModelReset = OnModelReset;

            uiEquipSelect.onPartsType = OnClickPartsType;
            uiEquipSelect.onDetailParts = OnClickDetailPartsItem;

            uiEquipSelect.onFieldType = OnClickFieldType;

            uiEquipSelect.onClickRotation = OnClickRotation;
            uiEquipSelect.onReleaseRotation = OnReleaseRotation;
        }

        // When the viewer or cache is missing, the UI callbacks are still wired but no model is
        // built.
        if (null == viewer || resourceMgr == null)
        {
            return;
        }
        resourceMgr.Initialize_Viewer();
        viewer.resourceMgr = resourceMgr;

        
        TeamListData teamListData = TeamListTBL.GetData(userBase.TeamID);
        if (teamListData != null)
        {
            // Team uniform slot 1 is used for home and slot 0 for away.
            homeUniformID = teamListData.teamUniform[1];
            awayUniformID = teamListData.teamUniform[0];
        }

        viewer.Initialize(scene.selPlayer.player.playerID, (setInfo.fieldType == FieldType.Home) ? homeUniformID : awayUniformID);
        viewer.SetDefaultRotation(new Vector3(0f, 180f, 0f));
        viewer.SetScale(new Vector3(1.06f, 1.06f, 1.06f));

        // Clears any drag left over from an earlier visit before the model is shown.
        SetModelRotation(false);

        // Applies the player's own role first, which sets both the slot filter and the animator
        // parameter.
        SetEquipRole(viewer.player.playerRole);

        OnClickPartsType(PlayerEquipParts.face);
    }

    public override void Execute()
    {
        base.Execute();

        UpdateRotation();
    }

    public override void Exit()
    {
        SetModelRotation(false);
        // The viewer is destroyed here, so Enter must initialize it again on the next visit.
        viewer.Destroy();

        uiEquipSelect = null;

        if (null != sceneUI)
        {
            sceneUI.InactiveEquipSelectUI();
        }

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public override void Adjust()
    {
        base.Adjust();
    }

    /// <summary>
    /// A null hashPart yields an empty list and false. An unknown slot yields false with list left
    /// null, which SetDetailList treats as an empty list.
    /// </summary>
    public bool GetTypeOfParts(PlayerEquipParts eType, out List<PartsItemData> list)
    {
        if (null == hashPart)
        {
            list = new List<PartsItemData>();
            return false;
        }
        return hashPart.TryGetValue(eType, out list);
    }

    /// <summary>
    /// Loads the part into the cache and resets the model transform before swapping the part in. It
    /// always returns true.
    /// </summary>
    public bool EquipItem(int partsID)
    {
        viewer.resourceMgr.LoadParts_PartsID(partsID);
        viewer.ResetModelTransform();
        viewer.ChangeParts(partsID, false);

        return true;
    }

    #region Control Method.

    /// <summary>
    /// Needs uiEquipSelect to be set, so it is only usable after Enter. P, C and 1B set the
    /// animator parameter tDef, the batter sets tAtk, and any other position sets no parameter.
    /// </summary>
    public void SetEquipRole(E_PLAYER_POSITION pos)
    {
        viewer.ShowEquipRole(pos);
        uiEquipSelect.SetTypeFilter(scene.setInfo, pos);

        switch (pos)
        {
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_C:
            case E_PLAYER_POSITION.ePP_1B:
                viewer.SetAnimatorParameter(pos, "tDef");
                break;
            case E_PLAYER_POSITION.ePP_BATTER:
                viewer.SetAnimatorParameter(pos, "tAtk");
                break;
        }
    }

    #endregion

    #region Event Method.

    /// <summary>
    /// Groups every table row by its eType and skips rows already present in a list. For example,
    /// two face rows produce one face list of two items. A missing table logs an error and leaves
    /// hashPart empty.
    /// </summary>
    void LoadData()
    {
        if (null == hashPart)
            hashPart = new Dictionary<PlayerEquipParts, List<PartsItemData>>();

        hashPart.Clear();
        var kvp = PlayerDefinePartsItemTBL.GetDicData();

        if (kvp == null)
        {
            Debug.LogError("파츠 테이블 없음!");
            return;
        }

        int quality = (int)GameSetting.gQuality;
        
        foreach (var data in kvp)
        {
            List<PartsItemData> list;
            if (hashPart.ContainsKey(data.Value.eType) == false)
            {
                list = new List<PartsItemData>();
                hashPart.Add(data.Value.eType, list);
            }

            if (hashPart.TryGetValue(data.Value.eType, out list))
            {
                if (list.Contains(data.Value))
                    continue;

                list.Add(data.Value);
            }
        }
    }

    private void OnClickFieldType(FieldType type)
    {
        setInfo.SetFieldType(type);
        viewer.SetUniform((type == FieldType.Home) ? homeUniformID : awayUniformID);
    }

    /// <summary>
    /// Stores the slot first so that SetSelected reads the new type when it highlights the buttons.
    /// </summary>
    private void OnClickPartsType(PlayerEquipParts type)
    {
        curType = type;
        List<PartsItemData> list;
        GetTypeOfParts(curType, out list);

        uiEquipSelect.SetDetailList(list);
        uiEquipSelect.SetSelected(setInfo);
    }

    /// <summary>
    /// Records the item in setInfo before equipping it, so the row highlight matches the worn part.
    /// </summary>
    private void OnClickDetailPartsItem(int partsUID)
    {
        curPartsItemID = partsUID;
        EquipItem(partsUID);

        uiEquipSelect.SetSelected(setInfo);
    }

    private void OnModelReset()
    {
        viewer.Reset();
    }


    /// <summary>
    /// modelY holds the mouse x position from the previous frame while a drag is active.
    /// </summary>
    bool isRotation = false;
    float modelY;

    private void OnClickRotation()
    {
        SetModelRotation(true);
        // Seeds modelY on press so the first drag frame rotates by movement since the press and
        // not from zero.
        modelY = Input.mousePosition.x;
    }

    private void OnReleaseRotation()
    {
        SetModelRotation(false);
    }

    void SetModelRotation(bool bActive)
    {
        isRotation = bActive;
    }

    /// <summary>
    /// Rotates by half the horizontal mouse movement each frame. For example, moving from x=400 to
    /// x=460 adds 30 degrees of yaw. X and Z angles are forced to 0.
    /// </summary>
    void UpdateRotation()
    {
        if (isRotation && null != viewer && null != viewer.model)
        {
            float y = Input.mousePosition.x;
            float rotation = y - modelY;

            // Re-reading x here makes each frame use only its own movement, so rotation never
            // accumulates twice.
            modelY = Input.mousePosition.x;
            viewer.model.transform.localEulerAngles = new Vector3(0f, viewer.model.transform.localEulerAngles.y + rotation * 0.5f, 0f);
        }            
    }
    #endregion
}
