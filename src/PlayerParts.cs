/*
 * Builds, shows and hides the equipment meshes of one player model in a Unity match: uniform
 * pieces, role gear, goggles, pants, back number and name plate, bone scaling, and the glow
 * animation of set items. Initialize runs the usual order. It destroys old parts, maps the bone
 * hierarchy, applies the team uniform through SetTeamEquip, equips role gear through SetEquipRole,
 * then scales bones. Created objects are tracked in listParts, one list per PartsType up to
 * Catcher, plus two pants slots, and every show, hide, delete and effect call finds parts there by
 * kind or by UID. Tool mode (player.bTool) decides whether the match-wide managers, replacement
 * tables and set lists are consulted at all.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Per-player state; player must be assigned before Initialize, because nearly every method
/// dereferences it.
/// </summary>
public class PlayerParts
{
    /// <summary>
    /// Source of part objects, textures and materials. Initialize assigns it from the match cache
    /// only outside tool mode, so in tool mode the caller must set it before any part is equipped.
    /// </summary>
    public ResourceCacheManager partsMgr { get; set; }

    public Match.Player player { get; set; }

    /// <summary>
    /// Indexed by (int)PartsType from 0 through Catcher, each list keeping one group's parts in
    /// equip order. Lookups by kind return the first match, and outside tool mode a UID appears at
    /// most once per list because AddParts rejects repeats.
    /// </summary>
    public List<EquipPartsData>[] listParts { get; private set; }

    /// <summary>
    /// Two pants slots: index 0 is filled when EquipParts gets bPantsGuard false, index 1 when it
    /// gets true; ActivePants shows one slot and hides the other.
    /// </summary>
    public EquipPartsData[] pantsObject { get; private set; }

    /// <summary>
    /// Bone name to GameObject under the root dummy, filled by LoadBiped and read by LoadScaleData.
    /// </summary>
    public Dictionary<string, GameObject> hashBone;

    /// <summary>
    /// Uniform last applied by SetTeamEquip or SetTeamEquip_Viewer; AddBackInfoMaterial and
    /// CheckSwitchParts read it.
    /// </summary>
    public TeamUniformData uniformData;

    /// <summary>
    /// UID of a goggle taken from the replacement tables rather than the player's defaults; 0 means
    /// none has been set.
    /// </summary>
    public int EquipGogglePartsID { get; private set; }

    /// <summary>
    /// UID of the goggle found in the player's own default equipment list, recorded by
    /// CheckDefaultGoggle.
    /// </summary>
    public int DefaultGogglePartsID { get; private set; }

    /// <summary>
    /// Resolved from EquipGogglePartsID at the end of SetEquipRole; ToggleDisplayGoggle shows
    /// either this or DefaultGoggleObject.
    /// </summary>
    public GameObject EquipGoggleObject { get; private set; }

    public GameObject DefaultGoggleObject { get; private set; }

    private bool bEquipFootGuard = false;

    /// <summary>
    /// When true, set-item glow loops regardless of game state; Initialize loads it from the common
    /// settings table and it is true only when that entry equals 1.
    /// </summary>
    public bool alwaysActive = false;

    /// <summary>
    /// Gate checked first by ActiveSetItemEffect. On a fresh object it is false, so effects
    /// requested during the first Initialize are skipped until its last step sets it.
    /// </summary>
    public bool playSetEffect { get; set; }



    /// <summary>
    /// Set ID to member part UIDs; each CheckEquipParts call replaces the whole dictionary through
    /// its out parameter.
    /// </summary>
    private Dictionary<int, List<int>> setList = new Dictionary<int, List<int>>();

    /// <summary>
    /// Equipped entries that belong to a set, the only collection the effect methods walk.
    /// </summary>
    private List<EquipPartsData> equipSetPartsList = new List<EquipPartsData>();

    

    /// <summary>
    /// Allocates one empty list per PartsType up to Catcher and the two pants slots, so other
    /// methods can index listParts without allocating.
    /// </summary>
    public PlayerParts()
    {
        if(listParts == null)
        {
            listParts = new List<EquipPartsData>[(int)PartsType.Catcher + 1];
            for (int i = 0; i < (int)PartsType.Catcher + 1; ++i)
            {
                listParts[i] = new List<EquipPartsData>();
            }
        }

        if(pantsObject == null)
        {
            pantsObject = new EquipPartsData[2];
        }

        EquipGogglePartsID = 0;
        DefaultGogglePartsID = 0;

        EquipGoggleObject = null;
        DefaultGoggleObject = null;
    }

    /// <summary>
    /// Rebuilds the whole outfit. Returns false if player is null or if the uniform or the player's
    /// parts row is missing from its table; steps already run by then (old parts destroyed, bone
    /// map, role visibility, uniform) stay applied.
    /// </summary>
    public bool Initialize(int nUniformID, bool bLow = false)
    {
        if (player == null)
            return false;

        if (!player.bTool)
            partsMgr = Match.Instance.gameMgr.resourceCacheMgr;

        alwaysActive = 1 == GameCommonTBL.GetData(GameCommonData.EQUIPEFFECT_ON_OFF);

        bEquipFootGuard = false;

        // Every tracked object is destroyed before its list is cleared, so no untracked meshes
        // remain under the player.
        if (listParts != null)
        {
            for (int i = 0; i < listParts.Length; ++i)
            {
                if (listParts[i] != null)
                {
                    foreach (EquipPartsData stData in listParts[i])
                    {
                        Match.Utility.DestroyImmediate(stData.goParts);
                    }

                    listParts[i].Clear();
                }
            }
        }

        ResetPants();

        // The bone map has to exist before LoadScaleData runs at the end.
        LoadBiped();
        ActivePlayerRoleParts(true);

        TeamUniformData uniform = TeamUniformTBL.GetData(nUniformID);
        if (uniform == null)
            return false;

        // The uniform pieces go on before SetEquipRole adds the role items.
        SetTeamEquip(uniform);

        PlayerPartsData partsData = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
        if (partsData == null)
            return false;

        SetEquipRole(partsData);

        // Applies the per-bone scale and position for the player's body type.
        LoadScaleData(partsData.nScaleUID);

        ActiveUpdateOffScreen(true);

        playSetEffect = true;

        return true;
    }

    /// <summary>
    /// Equips attack and defense gear from the player's parts row, swapping each default item for
    /// the table item of the same kind, then equips leftover table items, and finally refreshes set
    /// membership, goggle objects and role visibility.
    /// </summary>
    public void SetEquipRole(PlayerPartsData partsData)
    {
        if (player == null || partsData == null)
            return;

        Dictionary<PlayerEquipParts, int> hashAtkEquips = null;
        Dictionary<PlayerEquipParts, int> hashDefEquips = null;

        // goodsUse becomes true only in Season mode for the team flagged isMyTeam, and is passed
        // on to CheckEquipParts.
        bool goodsUse = false;
        if (!player.bTool)
        {
            if (Match.Instance.dataMgr.gameMode == Match.GameMode.Season)
            {
                Match.Team team = player.isHomeTeam ? Match.Instance.gameMgr.homeTeam : Match.Instance.gameMgr.awayTeam;
                goodsUse = team.isMyTeam;
            }

            // Fills both replacement tables, keyed by part kind, and overwrites setList. In tool
            // mode the tables stay null, so only the table defaults are equipped below.
            Match.Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, goodsUse, out hashAtkEquips, out hashDefEquips, out setList);
        }

        // nBodyType 0 makes EquipDefaultPartsList skip slots 6 and 7 of the default list.
        List<int> listAtkEquipParts = EquipDefaultPartsList(PartsType.Atk, hashAtkEquips, partsData.nAtkEquip, partsData.nBodyType == 0);

        List<int> listDefEquipParts = EquipDefaultPartsList(PartsType.Def, hashDefEquips, partsData.nDefEquip, partsData.nBodyType == 0);

        if (!player.bTool)
        {
            // Table items whose kind matched no default slot are equipped here; items already used
            // as swaps are excluded by the lists returned above.
            EquipPartsList(PartsType.Atk, hashAtkEquips, listAtkEquipParts);
            EquipPartsList(PartsType.Def, hashDefEquips, listDefEquipParts);

            // setList is fetched again after the new parts are on the model, before set entries
            // are collected.
            if (!player.bTool)
                Match.Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, goodsUse, out hashAtkEquips, out hashDefEquips, out setList);

            // The set-part list is rebuilt on every call from the parts equipped now.
            equipSetPartsList.Clear();
            if (setList.Count > 0)
                RegEquipSetPartsList();
        }

        // Goggle objects are found by UID across all lists; a UID of 0 leaves the previous
        // reference in place.
        if (0 < EquipGogglePartsID)
            EquipGoggleObject = GetEquipPartsData(EquipGogglePartsID);

        if (0 < DefaultGogglePartsID)
            DefaultGoggleObject = GetEquipPartsData(DefaultGogglePartsID);

        ActivePlayerRoleParts(true);
    }

    /// <summary>
    /// Equips each entry of a default list into type after replacement and returns the replacement
    /// UIDs that were used. Example: defaults [10, 20] where hash maps the kind of item 20 to 25
    /// equips 10 and 25 and returns [25]. Each entry reaches CheckDefaultGoggle before replacement,
    /// so the default goggle is always the table's own.
    /// </summary>
    public List<int> EquipDefaultPartsList(PartsType type, Dictionary<PlayerEquipParts, int> hash, int[] equiplist, bool bUseUnderShirts)
    {
        List<int> listEquipParts = new List<int>();

        for (int i = 0; i < equiplist.Length; ++i)
        {
            int nUIDTemp = equiplist[i];
            int replace = -1;

            // With undershirts in use, indexes 6 and 7 are dropped entirely: no goggle check and
            // no equip happen for them.
            if (bUseUnderShirts && (i == 6 || i == 7))
                continue;

            CheckDefaultGoggle(nUIDTemp);

            if (hash != null && 0 < hash.Count)
                nUIDTemp = ReplaceEquipItem(hash, nUIDTemp, out replace);

            // Only a real swap is recorded, so EquipPartsList does not equip that item a second
            // time.
            if (replace != -1)
                listEquipParts.Add(nUIDTemp);

            // A -1 entry makes EquipParts return null. The type argument only decides the list for
            // head, hand and half-undershirt items; other kinds go to a fixed list.
            EquipParts(type, nUIDTemp, false);
        }

        return listEquipParts;
    }

    /// <summary>
    /// Equips each table item not in list, that is, one whose kind had no default slot to swap.
    /// Example: hash {glass: 500, bat: 600} with list [500] equips only 600. hash must not be null.
    /// </summary>
    public void EquipPartsList(PartsType type, Dictionary<PlayerEquipParts, int> hash, List<int> list)
    {
        foreach (KeyValuePair<PlayerEquipParts, int> pair in hash)
        {
            if (!list.Contains(pair.Value))
            {
                PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(pair.Value);
                // A goggle added this way becomes the equipped goggle.
                if (itemData != null && itemData.eType == PlayerEquipParts.glass)
                    EquipGogglePartsID = pair.Value;

                EquipParts(type, pair.Value, false);
            }
        }
    }

    /// <summary>
    /// Looks up the kind of nPartsID and returns the table item for that kind if hash has one,
    /// otherwise nPartsID. nAdd carries the swapped-in UID or -1, which callers test to see whether
    /// a swap happened. A -1 input or an ID missing from the item table passes through with nAdd
    /// -1.
    /// </summary>
    public int ReplaceEquipItem(Dictionary<PlayerEquipParts, int> hash, int nPartsID, out int nAdd)
    {
        if (nPartsID != -1)
        {
            PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(nPartsID);
            if (itemData != null)
            {
                int replaceId;
                if (hash.TryGetValue(itemData.eType, out replaceId))
                {
                    nAdd = replaceId;

                    // A swapped-in goggle is remembered as the equipped goggle.
                    if (itemData.eType == PlayerEquipParts.glass)
                        EquipGogglePartsID = nAdd;

                    return replaceId;
                }
            }
        }

        nAdd = -1;
        return nPartsID;
    }

    /// <summary>
    /// Rebuilds the bone map, then destroys and forgets every tracked part and both pants.
    /// </summary>
    public void ResetParts()
    {
        LoadBiped();

        for (int i = 0; i < listParts.Length; ++i)
        {
            foreach (EquipPartsData stData in listParts[i])
            {
                if (null != stData.goParts)
                    Match.Utility.DestroyImmediate(stData.goParts);
            }

            listParts[i].Clear();
        }

        ResetPants();
    }

    /// <summary>
    /// Removes only the first body entry in each list, destroying its object, then clears the
    /// pants; all other parts stay. The index is removed after the loop because a List cannot
    /// change while foreach walks it.
    /// </summary>
    public void ResetUniform()
    {
        for (int i = 0; i < listParts.Length; ++i)
        {
            int iTemp = -1;
            int jj = 0;
            foreach (EquipPartsData stData in listParts[i])
            {
                if (null != stData.goParts)
                {
                    if (stData.eParts == PlayerEquipParts.body)
                    {
                        Match.Utility.DestroyImmediate(stData.goParts);
                        iTemp = jj;
                        break;
                    }
                }

                ++jj;
            }

            if (iTemp != -1)
                listParts[i].RemoveAt(iTemp);
        }

        ResetPants();
    }
    
    /// <summary>
    /// Destroys each pants object and empties its slot; a slot whose entry has no object is left as
    /// is.
    /// </summary>
    public void ResetPants()
    {
        for (int i = 0; i < pantsObject.Length; ++i)
        {
            if (pantsObject[i] != null)
            {
                if (null != pantsObject[i].goParts)
                {
                    Match.Utility.DestroyImmediate(pantsObject[i].goParts);
                    pantsObject[i] = null;
                }
            }
        }
    }

    /// <summary>
    /// Picks which goggle shows from a player preference. Value 1 shows the equipped goggle; any
    /// other value, including an unset key (GetInt reads 0), shows the default.
    /// </summary>
    public void ToggleDisplayGoggle()
    {
        // Hides the first glass part in the Common list before one goggle object is shown again
        // below.
        ActiveParts(PartsType.Common, PlayerEquipParts.glass, false);

        if (PlayerPrefs.GetInt("InGame_Display_Goggle") == 1)
        {
            if (null != EquipGoggleObject)
                EquipGoggleObject.SetActive(true);
            if (null != DefaultGoggleObject)
                DefaultGoggleObject.SetActive(false);
        }
        else
        {
            if (null != EquipGoggleObject)
                EquipGoggleObject.SetActive(false);
            if (null != DefaultGoggleObject)
                DefaultGoggleObject.SetActive(true);
        }
    }

    /// <summary>
    /// Records partsID as the default goggle when the item table lists it as a glass item; IDs of 0
    /// or less are ignored and give false.
    /// </summary>
    public bool CheckDefaultGoggle(int partsID)
    {
        if (partsID <= 0)
            return false;

        PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(partsID);
        if (itemData != null && itemData.eType == PlayerEquipParts.glass)
        {
            DefaultGogglePartsID = partsID;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chooses the list for a part from its kind and, for head and hand items, from the player's
    /// current role, then equips it. Returns null when the ID is not in the item table or its kind
    /// is not listed here.
    /// </summary>
    public GameObject EquipParts(int nPartsID)
    {
        PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(nPartsID);
        if (itemData == null)
            return null;

        switch (itemData.eType)
        {
            case PlayerEquipParts.head:
            case PlayerEquipParts.handL:
            case PlayerEquipParts.handR:
                // Batter and runners use Atk, the catcher uses Catcher, and every other role,
                // umpires and coaches included, uses Def.
                switch(player.playerRole)
                {
                    case E_PLAYER_POSITION.ePP_BATTER:
                    case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    case E_PLAYER_POSITION.ePP_RUNNER_3B:
                        return EquipParts(PartsType.Atk, nPartsID);
                    case E_PLAYER_POSITION.ePP_C:
                        return EquipParts(PartsType.Catcher, nPartsID);
                    default:
                        return EquipParts(PartsType.Def, nPartsID);
                }
            case PlayerEquipParts.face:
            case PlayerEquipParts.glass:                
            case PlayerEquipParts.body:
            case PlayerEquipParts.spike:
            case PlayerEquipParts.armL:
            case PlayerEquipParts.armR:
            case PlayerEquipParts.beard:
            case PlayerEquipParts.hair:
            case PlayerEquipParts.neckless:
                return EquipParts(PartsType.Common, nPartsID);
            case PlayerEquipParts.pants:
                // Pants are stored in the pants slots, not in listParts; PartsType.total only
                // fills the group argument.
                return EquipParts(PartsType.total, nPartsID);
            case PlayerEquipParts.batL:
            case PlayerEquipParts.batR:
            case PlayerEquipParts.armBandL:
            case PlayerEquipParts.armBandR:
            case PlayerEquipParts.elbowGuardL:
            case PlayerEquipParts.elbowGuardR:
            case PlayerEquipParts.footGuardL:
            case PlayerEquipParts.footGuardR:
                return EquipParts(PartsType.Atk, nPartsID);
            case PlayerEquipParts.C_body:
            case PlayerEquipParts.C_footGuard:
                return EquipParts(PartsType.Catcher, nPartsID);
        }

        return null;
    }

    /// <summary>
    /// Equips through player.parts. A pants item whose mesh name contains _L or _R goes to the
    /// second pants slot; every other item takes the path with bPantsGuard false.
    /// </summary>
    public GameObject EquipParts(PartsType eType, int nPartsID)
    {
        var itemData = PlayerDefinePartsItemTBL.GetData(nPartsID);
        if (null != itemData)
        {
            if (itemData.szMesh.Contains("_L") || itemData.szMesh.Contains("_R"))
                return player.parts.EquipParts(eType, nPartsID, itemData.eType == PlayerEquipParts.pants ? true : false);
        }

        return player.parts.EquipParts(eType, nPartsID, false);
    }

    /// <summary>
    /// Creates the object for nPartsUID through partsMgr, parents it to the player object and files
    /// it by kind. Returns null for -1, for an unknown UID or when no object is produced.
    /// </summary>
    public GameObject EquipParts(PartsType eType, int nPartsUID, bool bPantsGuard)
    {
        if (nPartsUID == -1)
            return null;

        // The part is built as a set part only if the player has set equipment and the set effect
        // table has a row for this UID under the set GetSetID finds, which is 0 when no set lists
        // it.
        bool isSetPart = null != player.setEquipIDs && null != EquipSetEffectTBL.GetData_ItemUID(GetSetID(nPartsUID), nPartsUID);

        PartsItemData itemData = PlayerDefinePartsItemTBL.GetData(nPartsUID);
        if (null != itemData)
        {
            GameObject objTemp = partsMgr.GetPartsObject(player.playerObject, itemData, isSetPart);
            if (null != objTemp)
            {
                EquipPartsData stData = new EquipPartsData();

                stData.nPartsUID = nPartsUID;
                stData.eParts = itemData.eType;
                stData.goParts = objTemp;

                stData.goParts.transform.parent = player.playerObject.transform;

                // Bats get their scale undone relative to the root dummy; other kinds are left
                // alone.
                CheckUseOriginalScaleParts(itemData.eType, stData.goParts.transform.parent, objTemp);
                
                // Head, hand and half-undershirt items go to the caller's list, so one model can
                // hold a separate one per role group; the other kinds are forced into a fixed
                // list.
                switch (itemData.eType)
                {
                    case PlayerEquipParts.head:
                    case PlayerEquipParts.handL:
                    case PlayerEquipParts.handR:
                    case PlayerEquipParts.underShirtHalf:
                        // When AddParts rejects the entry, the new object is handed to Destroy.
                        if (!AddParts(eType, stData))
                            Match.Utility.Destroy(objTemp);
                        break;
                    case PlayerEquipParts.face:
                    case PlayerEquipParts.glass:   
                    case PlayerEquipParts.body:
                    case PlayerEquipParts.spike:
                    case PlayerEquipParts.armL:
                    case PlayerEquipParts.armR:
                    case PlayerEquipParts.beard:
                    case PlayerEquipParts.hair:
                    case PlayerEquipParts.neckless:
                        if (!AddParts(PartsType.Common, stData))
                            Match.Utility.Destroy(objTemp);
                        break;
                    case PlayerEquipParts.pants:
                        // Slot 1 when bPantsGuard is true, slot 0 otherwise; the new entry
                        // replaces whatever the slot held.
                        pantsObject[!bPantsGuard ? 0 : 1] = stData;
                        break;
                    case PlayerEquipParts.batL:
                    case PlayerEquipParts.batR:
                    case PlayerEquipParts.armBandL:
                    case PlayerEquipParts.armBandR:
                    case PlayerEquipParts.elbowGuardL:
                    case PlayerEquipParts.elbowGuardR:
                    case PlayerEquipParts.footGuardL:
                    case PlayerEquipParts.footGuardR:
                        if (!AddParts(PartsType.Atk, stData))
                            Match.Utility.Destroy(objTemp);
                        break;
                    case PlayerEquipParts.C_body:
                    case PlayerEquipParts.C_footGuard:
                        if (!AddParts(PartsType.Catcher, stData))
                            Match.Utility.Destroy(objTemp);
                        break;
                }

                return stData.goParts;
            }
        }

        return null;
    }

    /// <summary>
    /// Outside tool mode the entry is added unless the list already holds the same UID, so two
    /// parts of one kind can coexist. In tool mode, on a non-empty list that already holds a part
    /// of the same kind, that part is deleted and the new one takes its place; on an empty list the
    /// entry is simply added.
    /// </summary>
    public bool AddParts(PartsType eType, EquipPartsData stData)
    {
        foreach (EquipPartsData stTemp in listParts[(int)eType])
        {
            // The tool check sits inside the loop, so it only runs when the list has at least one
            // entry.
            if(player.bTool)
            {
                EquipPartsData oldData;
                if (GetEquipPartsData(eType, stData.eParts, out oldData))
                {
                    DeleteParts(eType, stData.eParts);
                    // Returning at once keeps the foreach from continuing over a list DeleteParts
                    // has just changed.
                    listParts[(int)eType].Add(stData);
                    return true;
                }
            }
                                

            if (stTemp.nPartsUID == stData.nPartsUID)
                return false;
        }
        listParts[(int)eType].Add(stData);
        return true;
    }

    /// <summary>
    /// Destroys and removes the first part of kind eParts in group eType. Returns true whether or
    /// not anything was found.
    /// </summary>
    public bool DeleteParts(PartsType eType, PlayerEquipParts eParts)
    {
        int iTemp = -1;

        EquipPartsData stData;
        if (GetEquipPartsData(eType, eParts, out stData))
        {
            for (int i = 0; i < listParts[(int)eType].Count; ++i)
            {
                if (listParts[(int)eType][i].nPartsUID == stData.nPartsUID)
                {
                    Match.Utility.Destroy(listParts[(int)eType][i].goParts);
                    iTemp = i;
                    break;
                }
            }
        }

        if (iTemp != -1)
            listParts[(int)eType].RemoveAt(iTemp);

        return true;
    }

    /// <summary>
    /// Finds parts with this UID in every group and deletes them through the kind overload, which
    /// removes the first part of the same kind in that group.
    /// </summary>
    public void DeleteParts(int nPartsUID)
    {
        for (int i = 0; i < listParts.Length; ++i)
        {
            for (int j = 0; j < listParts[i].Count; ++j)
            {
                if (listParts[i][j].nPartsUID == nPartsUID)
                {
                    DeleteParts((PartsType)i, listParts[i][j].eParts);
                }
            }
        }
    }

    /// <summary>
    /// Picks one of four pants IDs from the uniform: long or short by the player's pants type (1
    /// means short), normal or fat by bFat. forceShort other than -1 overrides the type, with 1
    /// giving short. Example: nPantsType 0, forceShort 1, bFat false equips uniform.nPantsShort.
    /// </summary>
    public void EquipPants(bool bFat, TeamUniformData uniform, PlayerPartsData playerparts, int forceShort = -1)
    {
        bEquipFootGuard = false;

        bool isShort = (1 == playerparts.nPantsType);

        if (forceShort != -1)
            isShort = (1 == forceShort);

        // Both choices go into pants slot 0, since bPantsGuard is false.
        if (!isShort)
            EquipParts(PartsType.total, bFat ? uniform.nPantsFat : uniform.nPants, false);
        else
            EquipParts(PartsType.total, bFat ? uniform.nPantsShortFat : uniform.nPantsShort, false);
    }

    /// <summary>
    /// Returns the first part of kind eType in group eParts; data is null and the result false when
    /// there is none.
    /// </summary>
    public bool GetEquipPartsData(PartsType eParts, PlayerEquipParts eType, out EquipPartsData data)
    {
        foreach (EquipPartsData stData in listParts[(int)eParts])
        {
            if (stData.eParts == eType)
            {
                data = stData;
                return true;
            }
        }

        data = null;
        return false;
    }

    /// <summary>
    /// Searches the groups in index order and returns the object of the first part with this UID,
    /// or null; pants slots are not searched.
    /// </summary>
    public GameObject GetEquipPartsData(int partsID)
    {
        for (int i = 0; i < listParts.Length; ++i)
        {
            foreach (EquipPartsData stData in listParts[i])
            {
                if (stData.nPartsUID == partsID)
                    return stData.goParts;
            }
        }

        return null;
    }

    /// <summary>
    /// Sets updateWhenOffscreen on the SkinnedMeshRenderer at the root of each tracked part and
    /// pants object; objects without one there are skipped.
    /// </summary>
    public void ActiveUpdateOffScreen(bool bActive)
    {
        for (int i = 0; i < listParts.Length; ++i)
        {
            foreach (EquipPartsData stData in listParts[i])
            {
                if (null != stData.goParts)
                {
                    SkinnedMeshRenderer mr = stData.goParts.GetComponent<SkinnedMeshRenderer>();
                    if (null != mr)
                        mr.updateWhenOffscreen = bActive;
                }
            }
        }

        for (int i = 0; i < pantsObject.Length; ++i)
        {
            if (pantsObject[i] != null)
            {
                if (null != pantsObject[i].goParts)
                {
                    SkinnedMeshRenderer mr = pantsObject[i].goParts.GetComponent<SkinnedMeshRenderer>();
                    if (null != mr)
                        mr.updateWhenOffscreen = bActive;
                }
            }
        }
    }

    /// <summary>
    /// Shows every attack part, then hides bats, arm bands, elbow guards and foot guards, leaving
    /// the rest of the attack gear visible. Each ActiveParts call affects only the first part of
    /// that kind.
    /// </summary>
    public void ActiveParts_BC()
    {
        for (int i = 0; i < listParts[(int)PartsType.Atk].Count; ++i)
            listParts[(int)PartsType.Atk][i].goParts.SetActive(true);

        ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);

        ActiveParts(PartsType.Atk, PlayerEquipParts.armBandL, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.armBandR, false);

        ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardL, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardR, false);

        ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardL, false);
        ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardR, false);
    }

    /// <summary>
    /// Hides every part in the groups from Atk through Catcher, shows the group that matches the
    /// player's role, picks handed items, then applies the goggle choice and set effects.
    /// </summary>
    public void ActivePlayerRoleParts(bool bInit = true)
    {
        if (player == null)
            return;

        for (int i = (int)PartsType.Atk; i <= (int)PartsType.Catcher; ++i)
        {
            for (int j = 0; j < listParts[i].Count; j++)
            {
                if (listParts[i] != null && listParts[i][j]!=null && null != listParts[i][j].goParts)
                    listParts[i][j].goParts.SetActive(false);
            }
        }

        // With false, slot 0 pants are shown and slot 1 hidden.
        ActivePants(false);

        switch (player.playerRole)
        {
            case E_PLAYER_POSITION.ePP_BATTER:
            case E_PLAYER_POSITION.ePP_RUNNER_1B:
            case E_PLAYER_POSITION.ePP_RUNNER_2B:
            case E_PLAYER_POSITION.ePP_RUNNER_3B:
                {
                    for (int i = 0; i < listParts[(int)PartsType.Atk].Count; ++i)
                        listParts[(int)PartsType.Atk][i].goParts.SetActive(true);

                    bool batterRole = player.playerRole == E_PLAYER_POSITION.ePP_BATTER ? true : false;

                    if (batterRole)
                    {
                        // A batter's bat shows on the side opposite the hand flag: batL when not
                        // left-handed, batR when left-handed. Runners get neither bat.
                        ActiveParts(PartsType.Atk, PlayerEquipParts.batL, !player.isLeftHand);
                        ActiveParts(PartsType.Atk, PlayerEquipParts.batR, player.isLeftHand);
                    }
                    else
                    {
                        ActiveParts(PartsType.Atk, PlayerEquipParts.batL, false);
                        ActiveParts(PartsType.Atk, PlayerEquipParts.batR, false);
                    }

                    // Switch hitters (LTBH, RTBH) facing a pitcher take the side opposite the
                    // defensive pitcher's throwing hand, so a right-throwing pitcher makes
                    // isLeftHand true. Without a game manager or pitcher the batting hand alone
                    // decides.
                    bool isLeftHand = false;
                    if (Match.Instance.gameMgr != null)
                    {
                        if (Match.Instance.gameMgr.playerMgr.pitcher != null)
                        {
                            if (player.playerBase.batterHand == PlayerHand.LTBH || player.playerBase.batterHand == PlayerHand.RTBH)
                                isLeftHand = Match.Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true) ? false : true;
                            else
                                isLeftHand = Match.Utility.IsLeftHand(false, player.playerBase.batterHand) ? true : false;
                        }
                        else
                        {
                            isLeftHand = Match.Utility.IsLeftHand(false, player.playerBase.batterHand) ? true : false;
                        }
                    }
                    else
                    {
                        isLeftHand = Match.Utility.IsLeftHand(false, player.playerBase.batterHand) ? true : false;
                    }

                    // Arm bands, elbow guards and foot guards show only for the batter: the L side
                    // when isLeftHand is false, the R side when true. Runners have all of them
                    // hidden.
                    ActiveParts(PartsType.Atk, PlayerEquipParts.armBandL, batterRole ? !isLeftHand : false);
                    ActiveParts(PartsType.Atk, PlayerEquipParts.armBandR, batterRole ? isLeftHand : false);

                    ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardL, batterRole ? !isLeftHand : false);
                    ActiveParts(PartsType.Atk, PlayerEquipParts.elbowGuardR, batterRole ? isLeftHand : false);

                    ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardL, batterRole ? !isLeftHand : false);
                    ActiveParts(PartsType.Atk, PlayerEquipParts.footGuardR, batterRole ? isLeftHand : false);
                    break;
                }
            case E_PLAYER_POSITION.ePP_C:
                {
                    for (int i = 0; i < listParts[(int)PartsType.Catcher].Count; ++i)
                        listParts[(int)PartsType.Catcher][i].goParts.SetActive(true);

                    // For a catcher for whom IsLeftHand with true returns true and who has no
                    // handR part in the Catcher group, one is equipped from an ID made of a fixed
                    // base plus the last decimal digit of playerData.human, then shown.
                    bool isLeftHand = Match.Utility.IsLeftHand(true, player.playerBase.batterHand);
                    if (isLeftHand)
                    {
                        EquipPartsData stData;
                        if (!GetEquipPartsData(PartsType.Catcher, PlayerEquipParts.handR, out stData))
                            EquipParts(PartsType.Catcher, 30700000 + player.playerBase.playerData.human % 10);
                        ActiveParts(PartsType.Catcher, PlayerEquipParts.handR, true);
                    }

                    // The Def hands were hidden above; here handL stays hidden and handR is shown
                    // again.
                    ActiveParts(PartsType.Def, PlayerEquipParts.handL, false);
                    ActiveParts(PartsType.Def, PlayerEquipParts.handR, true);
                    break;
                }
            case E_PLAYER_POSITION.ePP_P:
            case E_PLAYER_POSITION.ePP_1B:
            case E_PLAYER_POSITION.ePP_2B:
            case E_PLAYER_POSITION.ePP_3B:
            case E_PLAYER_POSITION.ePP_SS:
            case E_PLAYER_POSITION.ePP_LF:
            case E_PLAYER_POSITION.ePP_CF:
            case E_PLAYER_POSITION.ePP_RF:
                {
                    for (int i = 0; i < listParts[(int)PartsType.Def].Count; ++i)
                        listParts[(int)PartsType.Def][i].goParts.SetActive(true);

                    break;
                }
            // Umpires and coaches keep every role group hidden.
            case E_PLAYER_POSITION.ePP_JUDGE_H:
            case E_PLAYER_POSITION.ePP_JUDGE_1B:
            case E_PLAYER_POSITION.ePP_JUDGE_2B:
            case E_PLAYER_POSITION.ePP_JUDGE_3B:
                break;
            case E_PLAYER_POSITION.ePP_COACH_1B:
            case E_PLAYER_POSITION.ePP_COACH_3B:
                break;
        }

        ToggleDisplayGoggle();
        // Set effects run for all set parts, with bshow true only for the pitcher and the batter.
        if (null != player.setEquipIDs)
            ActiveSetItemEffect(-1, player.playerRole == E_PLAYER_POSITION.ePP_P || E_PLAYER_POSITION.ePP_BATTER == player.playerRole);
    }

    /// <summary>
    /// Shows only the group eType among Atk through Catcher, hides the others, and starts the set
    /// effect for each part it shows.
    /// </summary>
    public void ActivePartsRole(PartsType eType)
    {
        for (int i = (int)PartsType.Atk; i <= (int)PartsType.Catcher; ++i)
        {
            if (listParts[i] != null)
            {
                foreach (EquipPartsData stData in listParts[i])
                {
                    if (null != stData.goParts)
                    {
                        stData.goParts.SetActive((int)eType == i);

                        if ((int)eType == i)
                            ActiveSetItemEffect(stData.nPartsUID, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets visibility of the first part of kind eType in the group, then stops. The set effect is
    /// started only when showing; hiding does not end it here.
    /// </summary>
    public void ActiveParts(PartsType eParts, PlayerEquipParts eType, bool bActive)
    {
        if (listParts[(int)eParts] != null)
        {
            foreach (EquipPartsData stData in listParts[(int)eParts])
            {
                if (stData.eParts == eType)
                {
                    stData.goParts.SetActive(bActive);
                    if (bActive)
                        ActiveSetItemEffect(stData.nPartsUID, bActive);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Same as the kind overload, but matches the first part with this UID.
    /// </summary>
    public void ActiveParts(PartsType type, int partsID, bool bActive)
    {
        if (listParts[(int)type] != null)
        {
            foreach (EquipPartsData stData in listParts[(int)type])
            {
                if (stData.nPartsUID == partsID)
                {
                    stData.goParts.SetActive(bActive);
                    if (bActive)
                        ActiveSetItemEffect(stData.nPartsUID, bActive);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Slot 0 is shown when bEquipGuard is false and slot 1 when it is true; an empty slot is
    /// skipped.
    /// </summary>
    public void ActivePants(bool bEquipGuard)
    {
        if (pantsObject[0] != null)
        {
            if (null != pantsObject[0].goParts)
                pantsObject[0].goParts.SetActive(!bEquipGuard);
        }

        if (pantsObject[1] != null)
        {
            if (null != pantsObject[1].goParts)
                pantsObject[1].goParts.SetActive(bEquipGuard);
        }
    }

    /// <summary>
    /// uniformData is stored first because SetUniform reaches AddBackInfoMaterial and
    /// CheckSwitchParts, which read it. SetBackInfo then colors the materials that SetUniform
    /// installed.
    /// </summary>
    public void SetTeamEquip(TeamUniformData uniform)
    {
        if (uniform == null)
            return;

        uniformData = uniform;

        SetUniform(uniform);

        SetBackInfo(uniform);
    }

    /// <summary>
    /// Same as SetTeamEquip but passes the fat and short overrides to SetUniform; -1 keeps the
    /// player's own values.
    /// </summary>
    public void SetTeamEquip_Viewer(TeamUniformData uniform, int forceFat = -1, int forceShort = -1)
    {
        if (uniform == null)
            return;

        uniformData = uniform;

        SetUniform(uniform, forceFat, forceShort);
        
        SetBackInfo(uniform);
    }

    /// <summary>
    /// Deletes the uniform-supplied parts from each group so a uniform can be applied again. The
    /// Catcher hand removed is handR for a left-handed batter and handL otherwise. Pants objects
    /// are destroyed, but their slots keep the entries.
    /// </summary>
    public void ResetTeamParts()
    {
        DeleteParts(PartsType.Common, PlayerEquipParts.body);
        DeleteParts(PartsType.Common, PlayerEquipParts.spike);

        DeleteParts(PartsType.Atk, PlayerEquipParts.body);
        DeleteParts(PartsType.Atk, PlayerEquipParts.head);

        DeleteParts(PartsType.Def, PlayerEquipParts.body);
        DeleteParts(PartsType.Def, PlayerEquipParts.head);

        bool batterLeft = Match.Utility.IsLeftHand(false, player.playerBase.batterHand);

        DeleteParts(PartsType.Catcher, PlayerEquipParts.head);
        DeleteParts(PartsType.Catcher, batterLeft ? PlayerEquipParts.handR : PlayerEquipParts.handL);
        DeleteParts(PartsType.Catcher, PlayerEquipParts.spike);

        DeleteParts(PartsType.Catcher, PlayerEquipParts.C_body);
        DeleteParts(PartsType.Catcher, PlayerEquipParts.C_footGuard);

        if (pantsObject[0] != null)
        {
            Match.Utility.Destroy(pantsObject[0].goParts);
        }

        if (pantsObject[1] != null)
        {
            Match.Utility.Destroy(pantsObject[1].goParts);
        }
    }

    // 관리자 뷰어에서의 사용
    // forceFat //0 : normal, 1: fat
    // forceShort //0 : long, 1 : short
    public void SetUniform(TeamUniformData uniform, int forceFat = -1, int forceShort = -1)
    {
        // In tool mode the previous uniform pieces are cleared first.
        if(player.bTool)
        {
            ResetTeamParts();
        }

        PlayerPartsData partsData = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
        if (partsData != null)
        {
            // Fat meshes are chosen from the scale ID (see IsUseFatMesh) unless forceFat overrides
            // it.
            bool bFat = IsUseFatMesh(partsData.nScaleUID);

            if (forceFat != -1)
                bFat = (forceFat == 1) ? true : false;            

            // The body goes on before AddBackInfoMaterial, which edits the body's materials and
            // does nothing if no body part exists.
            EquipParts(PartsType.Common, bFat ? uniform.nBodyFat : uniform.nBody);
            EquipPants(bFat, uniform, partsData, forceShort);

            AddBackInfoMaterial();

            // Outside tool mode the helmet follows the batter and pitcher matchup in
            // CheckSwitchParts; in tool mode it follows the batting hand alone.
            if (!player.bTool)
                CheckSwitchParts();
            else
            {
                if (Match.Utility.IsLeftHand(false, player.playerBase.batterHand))
                    EquipParts(PartsType.Atk, uniform.nHelmetL);
                else
                    EquipParts(PartsType.Atk, uniform.nHelmetR);
            }
            
            EquipParts(PartsType.Catcher, uniform.nCHelmet);
            EquipParts(PartsType.Catcher, uniform.nCGlove);
            EquipParts(PartsType.Catcher, uniform.nCFoot);
            EquipParts(PartsType.Catcher, uniform.nCBody);

            // nCapType 0 picks nCap1, and any other value picks nCap2.
            EquipParts(PartsType.Def, partsData.nCapType == 0 ? uniform.nCap1 : uniform.nCap2);

            if (!player.bTool)
            {
                int iShoe = uniform.nShoes;
                int replace = -1;
                Dictionary<PlayerEquipParts, int> hashAtkEquips = null;
                Dictionary<PlayerEquipParts, int> hashDefEquips = null;

                bool goodsUse = false;
                if (Match.Instance.dataMgr.gameMode == Match.GameMode.Season)
                {
                    Match.Team team = player.isHomeTeam ? Match.Instance.gameMgr.homeTeam : Match.Instance.gameMgr.awayTeam;
                    goodsUse = team.isMyTeam;
                }

                Match.Instance.gameMgr.resourceCacheMgr.CheckEquipParts(player.playerBase, player.isPitcher, player.setEquipIDs, goodsUse, out hashAtkEquips, out hashDefEquips, out setList);
                // Shoes are swapped from the attack table for batters and runners and from the
                // defense table for everyone else; a result of -1 falls back to uniform.nShoes.
                if (player.isBatter || player.isRunner)
                {
                    if (hashAtkEquips != null && 0 < hashAtkEquips.Count)
                        iShoe = ReplaceEquipItem(hashAtkEquips, iShoe, out replace);
                }
                else
                {
                    if (hashDefEquips != null && 0 < hashDefEquips.Count)
                        iShoe = ReplaceEquipItem(hashDefEquips, iShoe, out replace);
                }

                EquipParts(PartsType.Common, iShoe == -1 ? uniform.nShoes : iShoe);
            }
            else
            {
                EquipParts(PartsType.Common, uniform.nShoes);
            }

            // Body type 0 adds the two long undershirt sleeves, type 2 the half undershirt, and
            // other types add neither.
            if (partsData.nBodyType == 0)
            {
                EquipParts(PartsType.Common, uniform.nUnderShirtLongL);
                EquipParts(PartsType.Common, uniform.nUnderShirtLongR);
            }
            else if (partsData.nBodyType == 2)
            {
                EquipParts(PartsType.Common, uniform.nUnderShirtHalf);
            }
        }
    }

    public void SetUniform_Low(TeamUniformData uniform)
    {
    }
    
    /// <summary>
    /// 뒤에 번호와 이니셜
    /// </summary>
    public void SetBackInfo(TeamUniformData uniform)
    {
        // Colors and textures the number and name materials on the body part. Nothing changes if
        // the back number or back stroke color is missing, if a front font is used and a front
        // color is missing, if the name color is missing while nNameColor is 0 and a name texture
        // is used, or if no body part is equipped. Second strokes are optional.
        if (uniform == null)
            return;

        TeamColorData dataBackStroke = TeamColorTBL.GetData(uniform.nStrokeColorBack);
        TeamColorData dataBackNum = TeamColorTBL.GetData(uniform.nNumColorBack);
        if (dataBackStroke == null || dataBackNum == null)
            return;

        TeamColorData dataNameCol = TeamColorTBL.GetData(uniform.nNameColor);
        if (dataNameCol == null && uniform.nNameColor == 0 && uniform.useNameTexture)
            return;

        TeamColorData dataFrontStroke = null, dataFrontNum = null;
        if (uniform.useFrontFont)
        {
            dataFrontStroke = TeamColorTBL.GetData(uniform.nStrokeColorFront);
            if (dataFrontStroke == null)
                return;

            dataFrontNum = TeamColorTBL.GetData(uniform.nNumColorFront);
            if (dataFrontNum == null)
                return;
        }

        TeamColorData dataBackStroke2 = TeamColorTBL.GetData(uniform.nStroke2ColorBack);
        TeamColorData dataFrontStroke2 = TeamColorTBL.GetData(uniform.nStroke2ColorFront);
        TeamColorData dataNameStrokeCol = TeamColorTBL.GetData(uniform.nameStrokeColor);

        int backNO = player.playerBase.playerData.backNO;

        #region.......

        if(Config.project == Config.ProjectType.CYVERA)
        {
            if(DateTime.Now.Month == 4)
            {
                if(DateTime.Now.Day == 15)
                {
                    backNO = 42;
                }
            }
        }

        #endregion

        // Two texture names are built, one for the left number material and one for the right.
        // Each is the back-number path, the font type, a slash, BNM, the font type again, and a
        // suffix.
        string backNumTextureName, backNumTextureName2;

        bool num1Texture = false;

        // 1000 uses one fixed suffix on both sides.
        if (backNO == 1000)
        {
            backNumTextureName = string.Format("{0}{1}/{2}{3}{4}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "21000");
            backNumTextureName2 = backNumTextureName;
        }
        else if (backNO > 99)
        {
            // For numbers above 99 the left texture takes backNO / 10 and the right texture takes backNO
            // % 100, padded to two digits by "D2".
            int number10 = backNO / 10;
            // Example: backNO 105 gives 10 after the left suffix and 05 after the right one.
            int number = backNO % 100;

            backNumTextureName = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "310", number10);
            backNumTextureName2 = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "320", number.ToString("D2"));
        }
        else if (backNO > 9)
        {
            // Example: backNO 47 gives 4 on the left and 7 on the right, both after the same 2100
            // suffix.
            int number10 = backNO / 10;
            int number = backNO % 10;

            backNumTextureName = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "2100", number10);
            backNumTextureName2 = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "2100", number);
        }
        else
        {
            // A single digit uses one texture on both sides and sets num1Texture, which later
            // shifts the left materials by -0.35 and the right ones by +0.35 along U.
            backNumTextureName = string.Format("{0}{1}/{2}{3}{4}{5}", ResourcePathConfig.g_PathPlayerTextureBackNumber, uniform.fontType, "BNM", uniform.fontType, "2100", backNO);
            backNumTextureName2 = backNumTextureName;

            num1Texture = true;
        }

        EquipPartsData stData;
        if (!GetEquipPartsData(PartsType.Common, PlayerEquipParts.body, out stData))
            return;

        SkinnedMeshRenderer mr = stData.goParts.transform.GetComponentInChildren<SkinnedMeshRenderer>();

        if (null != mr)
        {
            // Renderer.materials gives this renderer its own material instances, so the edits
            // below affect only this player.
            Material[] mats = mr.materials;
            for (int i = 0; i < mats.Length; ++i)
            {
                // Materials are found by name substring. NOBL and NOFL get the left texture and
                // NOBR and NOFR the right one; NOB names take the back colors and NOF names the
                // front colors.
                if(mats[i].name.Contains("NOBL"))
                {
                    Texture tex = partsMgr.GetTexture(backNumTextureName);
                    if(null != tex)
                    {
                        // _Color1 takes the number color, _Color2 the stroke, and _Color3 the
                        // optional second stroke.
                        mats[i].SetColor("_Color1", dataBackNum.color);                        
                        mats[i].SetColor("_Color2", dataBackStroke.color);
                        if (dataBackStroke2 != null)
                            mats[i].SetColor("_Color3", dataBackStroke2.color);
                        mats[i].SetTexture("_MainTex", tex);

                        if (num1Texture)
                            mats[i].SetTextureOffset("_MainTex", new Vector2(-0.35f, 0));
                    }
                }
                else if (mats[i].name.Contains("NOFL"))
                {
                    Texture tex = partsMgr.GetTexture(backNumTextureName);
                    if (null != tex)
                    {
                        mats[i].SetColor("_Color1", dataFrontNum.color);
                        mats[i].SetColor("_Color2", dataFrontStroke.color);
                        if (dataFrontStroke2 != null)
                            mats[i].SetColor("_Color3", dataFrontStroke2.color);
                        mats[i].SetTexture("_MainTex", tex);

                        if (num1Texture)
                            mats[i].SetTextureOffset("_MainTex", new Vector2(-0.35f, 0));
                    }
                }
                else if (mats[i].name.Contains("NOBR"))
                {
                    Texture tex = partsMgr.GetTexture(backNumTextureName2);
                    if (null != tex)
                    {
                        mats[i].SetColor("_Color1", dataBackNum.color);
                        mats[i].SetColor("_Color2", dataBackStroke.color);
                        if (dataBackStroke2 != null)
                            mats[i].SetColor("_Color3", dataBackStroke2.color);
                        mats[i].SetTexture("_MainTex", tex);

                        if (num1Texture)
                            mats[i].SetTextureOffset("_MainTex", new Vector2(0.35f, 0));
                    }
                }
                else if (mats[i].name.Contains("NOFR"))
                {
                    Texture tex = partsMgr.GetTexture(backNumTextureName2);
                    if (null != tex)
                    {
                        mats[i].SetColor("_Color1", dataFrontNum.color);
                        mats[i].SetColor("_Color2", dataFrontStroke.color);
                        if (dataFrontStroke2 != null)
                            mats[i].SetColor("_Color3", dataFrontStroke2.color);
                        mats[i].SetTexture("_MainTex", tex);

                        if (num1Texture)
                            mats[i].SetTextureOffset("_MainTex", new Vector2(0.35f, 0));
                    }
                }
                else if (mats[i].name.Contains("NAME"))
                {
                    // Without a name texture the NONAME texture is applied and no color is set;
                    // otherwise the player's own name texture gets the name color and the optional
                    // stroke color.
                    PlayerPartsData partsData = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);

                    if (partsData != null)
                    {
                        if (!uniform.useNameTexture)
                        {
                            Texture tex = partsMgr.GetTexture("NONAME");
                            if (null != tex)
                            {
                                mats[i].SetTexture("_MainTex", tex);
                            }
                        }
                        else
                        {
                            Texture tex = partsMgr.GetTexture(partsData.szNameTexture);
                            if (null != tex)
                            {
                                mats[i].SetColor("_Color", dataNameCol.color);
                                if (dataNameStrokeCol != null)
                                    mats[i].SetColor("_Color2", dataNameStrokeCol.color);
                                mats[i].SetTexture("_MainTex", tex);
                            }
                        }
                    }
                }
            }            
        }
    }
    
    public void SetBackInfo_Low(TeamUniformData uniform)
    {
    }
    
    /// <summary>
    /// Replaces body material slots 1 to 3 with the name and two back number materials. Slots 4 and
    /// 5 get the front number materials when uniformData uses a front font and the array has more
    /// than four entries. The body mesh needs at least four slots, and the edited array is assigned
    /// back because Renderer.materials returns a copy.
    /// </summary>
    public void AddBackInfoMaterial()
    {
        EquipPartsData stData;
        if (!GetEquipPartsData(PartsType.Common, PlayerEquipParts.body, out stData))
            return;

        SkinnedMeshRenderer mr = stData.goParts.transform.GetComponentInChildren<SkinnedMeshRenderer>();
        if (null != mr)
        {
            Material[] mats = mr.materials;

            mats[1] = partsMgr.GetMaterial("SHD_00_NAME", "NAME");
            mats[2] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOBL");
            mats[3] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOBR");

            if(uniformData != null && uniformData.useFrontFont && mats.Length > 4)
            {
                mats[4] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOFL");
                mats[5] = partsMgr.GetMaterial("SHD_00_NUMBER", "NOFR");
            }

            mr.materials = mats;
        }
    }
    
    public void AddBackInfomaterial_Low()
    {
    }

    /// <summary>
    /// 수비 타자 체인지가 된 경우 (좌타/우타)
    /// </summary>
    public void CheckSwitchParts()
    {
        // Returns early if no uniform has been applied yet.
        if (uniformData == null)
            return;

        // iChange is the helmet for the side the batter uses in this matchup and iReverse the
        // other one. Example: a switch hitter against a left-throwing pitcher gets nHelmetR shown
        // and nHelmetL hidden.
        int iChange = 0;
        int iReverse = 0;

        if (Match.Instance.gameMgr.playerMgr.pitcher != null)
        {
            if (player.playerBase.batterHand == PlayerHand.LTBH || player.playerBase.batterHand == PlayerHand.RTBH)
            {
                if (Match.Instance.gameMgr.defenseTeam.pitcher.playerBase.IsLeftThrowHand(true))
                {
                    iChange = uniformData.nHelmetR;
                    iReverse = uniformData.nHelmetL;
                }
                else
                {
                    iChange = uniformData.nHelmetL;
                    iReverse = uniformData.nHelmetR;
                }
            }
            else
            {
                if (Match.Utility.IsLeftHand(false, player.playerBase.batterHand))
                {
                    iChange = uniformData.nHelmetL;
                    iReverse = uniformData.nHelmetR;                 
                }
                else
                {
                    iChange = uniformData.nHelmetR;
                    iReverse = uniformData.nHelmetL;
                }
            }
        }
        else
        {
            if (Match.Utility.IsLeftHand(false, player.playerBase.batterHand))
            {
                iChange = uniformData.nHelmetL;
                iReverse = uniformData.nHelmetR;
            }
            else
            {
                iChange = uniformData.nHelmetR;
                iReverse = uniformData.nHelmetL;
            }
        }

        // Both helmets stay in the Atk group and only visibility switches; a UID already held is
        // not added a second time.
        EquipParts(PartsType.Atk, iChange);
        ActiveParts(PartsType.Atk, iChange, true);
        ActiveParts(PartsType.Atk, iReverse, false);

        ActiveUpdateOffScreen(true);
    }

    // 체형 변경
    public void LoadScaleData(int nScaleID)
    {
        // szName, localScale and localPos are parallel arrays. Each named bone found in hashBone
        // gets that scale and position, and names missing from the map are skipped. An unknown
        // scale ID changes nothing, and LoadBiped must have run first.
        ScaleData scale = ScaleDataTBL.GetData(nScaleID);
        if (scale != null)
        {
            for (int i = 0; i < scale.szName.Length; ++i)
            {
                GameObject go;
                if (hashBone.TryGetValue(scale.szName[i], out go))
                {
                    go.transform.localScale = scale.localScale[i];
                    go.transform.localPosition = scale.localPos[i];
                }
            }
        }
    }

    // 해당 파츠의 사이즈를 원래크기로 조절
    public void CheckUseOriginalScaleParts(PlayerEquipParts type, Transform parentTM, GameObject targetObj)
    {
        // Bats get the inverse of the root dummy's scale on each axis, so a root scaled 1.25 gives
        // the bat 0.8; other kinds keep their scale.
        switch(type)
        {
            case PlayerEquipParts.batL:
            case PlayerEquipParts.batR:
                {
                    Vector3 scale = Vector3.one;
                    scale.x = scale.x / player.playerRootDummy.transform.localScale.x;
                    scale.y = scale.y / player.playerRootDummy.transform.localScale.y;
                    scale.z = scale.z / player.playerRootDummy.transform.localScale.z;

                    targetObj.transform.localScale = scale;
                }
                break;
        }
    }

    public bool IsUseFatMesh(int scaleID)
    {
        // Example: scale ID 1234 ends in 4, so the fat mesh is used; 1232 ends in 2, so it is not.
        return scaleID % 10 >= 3;
    }

    /// <summary>
    /// Returns the key of the first set that lists partID, or 0 when none does.
    /// </summary>
    public int GetSetID(int partID)
    {
        foreach(KeyValuePair<int, List<int>> set in setList)
        {
            foreach(int data in set.Value)
            {
                if(data == partID)
                {
                    return set.Key;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Adds every equipped entry whose UID appears in any set. Pants are not included, since they
    /// live outside listParts, and a part listed in two sets is added twice.
    /// </summary>
    public void RegEquipSetPartsList()
    {
        foreach(KeyValuePair<int, List<int>> set in setList)
        {
            for(int i = 0; i < set.Value.Count; ++i)
            {
                for(int j = 0; j < (int)PartsType.Catcher + 1; ++j)
                {
                    foreach(EquipPartsData data in listParts[j])
                    {
                        if(set.Value[i] == data.nPartsUID)
                        {
                            equipSetPartsList.Add(data);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each visible set part with both SetAnim and SetAnimEnd clips, turns the glow material on
    /// and restarts an animation. With alwaysActive it plays SetAnim; otherwise it plays SetAnimEnd
    /// when endPlay is true and SetAnim when false.
    /// </summary>
    public void ActiveSetItemEffectEnd(bool endPlay)
    {
        if (!player.bTool)
        {
            // In the two AI play modules, effects are reset and nothing is played.
            if (Match.Instance.gameMgr.curModuleType == Match.PlayModuleType.NetworkAI || Match.Instance.gameMgr.curModuleType == Match.PlayModuleType.SingleAI)
            {
                SetOffEffectSetting();
                return;
            }
        }

        foreach (EquipPartsData data in equipSetPartsList)
        {
            Animation anim = data.goParts.GetComponent<Animation>();

            if (null == anim || !data.goParts.activeSelf)
                continue;

            if (null != anim.GetClip("SetAnimEnd") &&
                null != anim.GetClip("SetAnim"))
            {
                SetPartOffEffect(data.goParts, true);

                if (alwaysActive)
                {
                    anim.Stop();
                    anim.Rewind("SetAnim");
                    anim.Play("SetAnim");
                }
                else
                {
                    anim.Stop();
                    anim.Rewind(endPlay ? "SetAnim" : "SetAnimEnd");
                    anim.Play(endPlay ? "SetAnimEnd" : "SetAnim");
                }
            }
        }
    }

    /// <summary>
    /// Starts or ends the set animation on set parts matching partsID, or on all of them for -1.
    /// Nothing happens before playSetEffect is set or when IsEnableSetItemEffect is false. Hidden
    /// parts get their glow material turned off unless alwaysActive. Visible parts with both clips
    /// play SetAnim to show and SetAnimEnd to hide, or loop SetAnim with the glow on when
    /// alwaysActive.
    /// </summary>
    public void ActiveSetItemEffect(int partsID, bool bshow)
    {
        if (!player.bTool)
        {
            if (Match.Instance.gameMgr.curModuleType == Match.PlayModuleType.NetworkAI || Match.Instance.gameMgr.curModuleType == Match.PlayModuleType.SingleAI)
            {
                SetOffEffectSetting();
                return;
            }
        }

        if (!playSetEffect)
            return;

        if (IsEnableSetItemEffect())
        {
            foreach (EquipPartsData data in equipSetPartsList)
            {
                if (partsID == -1 || data.nPartsUID == partsID)
                {
                    Animation anim = data.goParts.GetComponent<Animation>();
                    if (null != anim)
                    {
                        if (data.goParts.activeSelf)
                        {
                            if (null != anim.GetClip("SetAnimEnd") &&
                                null != anim.GetClip("SetAnim"))
                            {
                                if (alwaysActive)
                                {
                                    SetPartOffEffect(data.goParts, true);
                                    anim.Stop();
                                    anim.Rewind("SetAnim");
                                    anim.Play("SetAnim");
                                }
                                else
                                {
                                    anim.Stop();
                                    anim.Rewind(bshow ? "SetAnim" : "SetAnimEnd");
                                    anim.Play(bshow ? "SetAnim" : "SetAnimEnd");
                                }
                            }
                        }
                        else
                        {
                            if (!alwaysActive)
                                SetPartOffEffect(data.goParts, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// alwaysActive overrides every other check. Otherwise effects are allowed only outside tool
    /// mode, outside the two AI modules, and in the listed presentation states; tool mode without
    /// alwaysActive gives false.
    /// </summary>
    public bool IsEnableSetItemEffect(bool moduleCheck = false)
    {
        if (alwaysActive)
            return true;

        if (!player.bTool)
        {
            if (Match.Instance.gameMgr.curModuleType == Match.PlayModuleType.NetworkAI ||
                Match.Instance.gameMgr.curModuleType == Match.PlayModuleType.SingleAI)
            {
                return false;
            }

            if (Match.Instance.gameMgr.GetGameState() == Match.StateType.ViewControl ||
                Match.Instance.gameMgr.GetGameState() == Match.StateType.BatterAdmission || 
                Match.Instance.gameMgr.GetGameState() == Match.StateType.PitcherAdmission || 
                Match.Instance.gameMgr.GetGameState() == Match.StateType.PlayerStatusView ||
                Match.Instance.gameMgr.GetGameState() == Match.StateType.ChangePlayer)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Rewinds and stops the set animations and turns off the glow material on every set part. It
    /// returns at once in NetworkAI, so among the callers above only SingleAI gets this reset.
    /// </summary>
    public void SetOffEffectSetting()
    {
        if (Match.Instance.gameMgr.curModuleType == Match.PlayModuleType.NetworkAI)
            return;

        foreach (EquipPartsData data in equipSetPartsList)
        {
            Animation anim = data.goParts.GetComponent<Animation>();

            if (null != anim && null != anim.GetClip("SetAnimEnd") && null != anim.GetClip("SetAnim"))
            {
                // 애니를 리셋.
                anim.Rewind();
                anim.Stop();
            }

            SetPartOffEffect(data.goParts, false);
        }
    }
    
    /// <summary>
    /// Edits the last two material slots of the part's SkinnedMeshRenderer. The last gets _Alpha
    /// 0.11 when active and 1 when not, with _Offset 4 either way. The second-to-last gets rim
    /// alpha 1 and _RimPower 2.5, or rim alpha 0.001 and _RimPower 100. The renderer needs at least
    /// two materials, and the edited instances are written back through sharedMaterials.
    /// </summary>
    public void SetPartOffEffect(GameObject go, bool bActive)
    {
        if(null != go)
        {
            SkinnedMeshRenderer mr = go.GetComponent<SkinnedMeshRenderer>();

            if(null != mr)
            {
                Material[] mats = mr.materials;

                if (bActive)
                {
                    mats[mats.Length - 1].SetFloat("_Alpha", 0.11f);
                    mats[mats.Length - 1].SetFloat("_Offset", 4f);

                    Color tempColor;
                    tempColor = mats[mats.Length - 2].GetColor("_RimColor");
                    tempColor.a = 1;
                    mats[mats.Length - 2].SetColor("_RimColor", tempColor);
                    mats[mats.Length - 2].SetFloat("_RimPower", 2.5f);

                }
                else
                {
                    mats[mats.Length - 1].SetFloat("_Alpha", 1);
                    mats[mats.Length - 1].SetFloat("_Offset", 4f);

                    Color tempColor;
                    tempColor = mats[mats.Length - 2].GetColor("_RimColor");
                    tempColor.a = 0.001f;
                    mats[mats.Length - 2].SetColor("_RimColor", tempColor);
                    mats[mats.Length - 2].SetFloat("_RimPower", 100);

                }

                mr.sharedMaterials = mats;
            }
        }
    }

    /// <summary>
    /// Rebuilds the bone map from scratch: the root dummy under the key Root_Dummy, then every
    /// descendant by name in depth-first order. When names repeat, only the first one met is kept.
    /// </summary>
    public void LoadBiped()
    {
        if (hashBone == null)
            hashBone = new Dictionary<string, GameObject>();
        hashBone.Clear();

        hashBone.Add("Root_Dummy", player.playerRootDummy);

        IterateChildren(player.playerRootDummy, CHCallBack, true);
    }

    public delegate void ChildHandler(GameObject child);
    public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        DoIterate(gameObject, childHandler, recursive);
    }

    /// <summary>
    /// Pre-order walk: each child goes to the handler before its own children are visited.
    /// </summary>
    private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        int i = 0;
        Transform child = null;
        for (i = 0; i < gameObject.transform.childCount; i++)
        {
            child = gameObject.transform.GetChild(i);
            childHandler(child.gameObject);

            if (recursive)
            {
                DoIterate(child.gameObject, childHandler, true);
            }
        }
    }

    private void CHCallBack(GameObject child)
    {
        if (!hashBone.ContainsKey(child.name))
            hashBone.Add(child.name, child);
    }
}
