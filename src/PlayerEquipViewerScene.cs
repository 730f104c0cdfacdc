/*
 * Sets up the equipment viewer once. Initialize picks the player, builds the scene UI and a state
 * manager holding one equipment-select sub-scene, then enters that sub-scene. Update forwards each
 * frame to the state manager, and a back press goes to the current sub-scene before the app-level
 * back. OnDestroy tears down the state manager and then the UI. A card given to SetPlayer before
 * Start replaces the default pick.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of the equipment viewer, a test scene: it shows the model of the user's first player
/// (or the one set with SetPlayer) and lets parts be tried on it.
/// </summary>
public class PlayerEquipViewerScene : MonoBehaviour, IScene
{
    public PlayerEquipViewerSceneUI sceneUI { get; private set; }
    public TStateManager<PlayerEquipViewerSubScene.Type> sceneMgr { get; private set; }
    public PlayerEquipViewer.SetInfo setInfo { get; private set; }
    public PlayerEquipManage.SetInfo.CardInfo selPlayer { get; private set; }

    void Start()
    {
        Initialize();
    }

    void Update()
    {
        if (null != sceneMgr)
            sceneMgr.Update();
    }

    void OnDestroy()
    {
        if (null != sceneMgr)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }
        if (null != sceneUI)
        {
            UIBase.DestroyUI(sceneUI);
            sceneUI = null;
        }
    }

    public void SetPlayer(PlayerBase player)
    {
        // Reuses the existing CardInfo, so repeated calls only swap the card.
        if (null == selPlayer)
            selPlayer = new PlayerEquipManage.SetInfo.CardInfo();
        selPlayer.SetCard(player);
    }

    bool Initialize()
    {
        // Because of the sceneMgr check, the extra call from OnMove does nothing after the first
        // successful run.
        if (null != sceneMgr)
            return true;

        setInfo = new PlayerEquipViewer.SetInfo();
        if (null == selPlayer || null == selPlayer.player)
        {
            // With no card chosen, the user's players are sorted by uniqueID and the lowest is
            // used; for example, IDs 12, 7 and 30 give 7.
            List<PlayerBase> players = Singleton<CardManager>.Inst.GetPlayers();
            players.Sort((a, b) => a.uniqueID.CompareTo(b.uniqueID));
            SetPlayer((0 < players.Count) ? players[0] : null);
        }

        sceneUI = UIBase.MakeUI<PlayerEquipViewerSceneUI>(gameObject, new UIResc("TeamManage/PlayerEquipViewerSceneUI"));
        sceneMgr = new TStateManager<PlayerEquipViewerSubScene.Type>();
        if (null != selPlayer.player)
            sceneMgr.Add(PlayerEquipViewerSubScene.Type.EquipSelect, new PlayerEquipViewerEquipSelectScene(this, true, false));
        sceneMgr.ChangeState(PlayerEquipViewerSubScene.Type.EquipSelect);
        return true;
    }

    public string GetCurrSceneName(PlayerEquipViewerSubScene.Type type)
    {
        return Manage.Utility.GetString(929000);
    }

    public bool OnBack()
    {
        // The sub-scene gets the first chance to handle back, and the app scene goes back only
        // when it declines.
        PlayerEquipViewerSubScene current = (null != sceneMgr) ? sceneMgr.currentObject as PlayerEquipViewerSubScene : null;
        if (null != current && current.OnBack())
            return true;
        return AppScene.Back();
    }

    public bool OnMove(int subScene)
    {
        Initialize();
        return true;
    }
}
