using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one player's model outside a match (the equipment viewer): built for a player and a
/// uniform, turned and scaled, posed in a role (pitcher, catcher, first base, batter) with the
/// animator trigger of that role, and with parts changed one at a time.
/// </summary>
public class PlayerViewer : MonoBehaviour
{
    /// <summary>
    /// The model's player: who he is and the role he is shown in.
    /// </summary>
    public class ViewPlayer
    {
        public int playerID;
        public PlayerData playerData;
        public E_PLAYER_POSITION playerRole = E_PLAYER_POSITION.ePP_BATTER;
    }

    public ResourceCacheManager resourceMgr { get; set; }
    public ViewPlayer player { get; private set; }
    public GameObject model { get; private set; }
    public E_PLAYER_POSITION currPosition { get { return (null != player) ? player.playerRole : E_PLAYER_POSITION.ePP_NONE; } }
    public int uniformID { get; private set; }
    public string lastTrigger { get; private set; }

    /// <summary>
    /// The part worn on each part type after ChangeParts (the default parts until then).
    /// </summary>
    public Dictionary<PlayerEquipParts, int> equipParts { get; private set; }

    Vector3 defaultRotation = Vector3.zero;
    Vector3 scale = Vector3.one;

    public bool Initialize(int playerID, int uniformID)
    {
        Destroy();

        player = new ViewPlayer();
        player.playerID = playerID;
        player.playerData = PlayerTBL.GetData(playerID);
        if (null != player.playerData && player.playerData.isPitcher)
            player.playerRole = E_PLAYER_POSITION.ePP_P;

        equipParts = new Dictionary<PlayerEquipParts, int>();
        model = new GameObject("PlayerViewerModel");
        model.transform.SetParent(transform, false);
        SetUniform(uniformID);
        ResetModelTransform();
        return null != player.playerData;
    }

    public void SetDefaultRotation(Vector3 rotation)
    {
        defaultRotation = rotation;
        ResetModelTransform();
    }

    public void SetScale(Vector3 value)
    {
        scale = value;
        ResetModelTransform();
    }

    public void ResetModelTransform()
    {
        if (null == model)
            return;
        model.transform.localPosition = Vector3.zero;
        model.transform.localEulerAngles = defaultRotation;
        model.transform.localScale = scale;
    }

    public void SetUniform(int id)
    {
        uniformID = id;
    }

    public void ShowEquipRole(E_PLAYER_POSITION pos)
    {
        if (null != player)
            player.playerRole = pos;
        ResetModelTransform();
    }

    public void SetAnimatorParameter(E_PLAYER_POSITION pos, string trigger)
    {
        lastTrigger = trigger;
        Animator animator = (null != model) ? model.GetComponent<Animator>() : null;
        if (null != animator)
            animator.SetTrigger(trigger);
    }

    /// <summary>
    /// Wears a part (PlayerDefinePartsItemTBL) on its part type.
    /// </summary>
    public bool ChangeParts(int partsID, bool bDefault)
    {
        PartsItemData part = PlayerDefinePartsItemTBL.GetData(partsID);
        if (null == part || null == equipParts)
            return false;
        equipParts[part.eType] = partsID;
        return true;
    }

    /// <summary>
    /// Back to the default parts and pose.
    /// </summary>
    public void Reset()
    {
        if (null != equipParts)
            equipParts.Clear();
        ResetModelTransform();
    }

    public void Destroy()
    {
        if (null != model)
        {
            Object.Destroy(model);
            model = null;
        }
        if (null != equipParts)
            equipParts.Clear();
    }
}
