/*
 * Edits a player's skeleton proportions at runtime by changing the local scale and position of the
 * bones in player.parts.hashBone, then saves and reloads those edits as text tables. A scale set
 * comes either from ScaleDataTBL by id or from a custom ScaleData, and SetOrig then snapshots each
 * bone's position, scale, rotation and solo flag into hashOrig and hashRot; the snapshot taken
 * with bInit becomes hashDefault, which ResetScale restores. Solo editing detaches a bone's
 * children so that only that bone changes, and EndEdit reattaches them before bones are reloaded
 * or exported. Export writes the bones that differ from the baseline into
 * Resources/TBL/DevScaleToolTBL, and LoadCustomScaleData parses every file there into ScaleData
 * lists grouped by file name prefix. SetAnimation and Play put an override animator on the player
 * to preview poses, and Play(false) restores the snapshotted positions and rotations afterwards.
 */
using Match;

using System;
using System.IO;
using System.Text;

using System.Collections.Generic;

using UnityEngine;


public class ScaleTool : MonoBehaviour
{
    public Player player;
    /// <summary>
    /// Bone being edited; SetEditObject, ResetSolo, SaveSolo, SetReverseScale and SaveTmp read it,
    /// and EndEdit sets it back to null.
    /// </summary>
    public GameObject goTarget;
    /// <summary>
    /// Selected scale set: -1 means the custom table in CurrcustomTBL, 0 means no table (as after
    /// Export), and a positive value is a ScaleDataTBL id; SetOrig reads solo flags from whichever
    /// source this points to.
    /// </summary>
    public int nCurrentScale;
    /// <summary>
    /// Children detached from goTarget by SetEditObject, kept so EndEdit can parent them back.
    /// </summary>
    private List<GameObject> listChild;
    /// <summary>
    /// Baseline per bone name, filled only by SetOrig(true) and never cleared in this class;
    /// ResetScale restores it and GetChangeBipedList compares positions against it.
    /// </summary>
    private Dictionary<string, ScaleToolData> hashDefault;
    /// <summary>
    /// Latest snapshot per bone, rebuilt by every SetOrig; holds the solo flags read by IsSolo and
    /// Export and the positions Play(false) restores.
    /// </summary>
    private Dictionary<string, ScaleToolData> hashOrig;
    /// <summary>
    /// Local rotations captured alongside hashOrig so Play(false) can undo the pose an animation
    /// left on the bones.
    /// </summary>
    private Dictionary<string, Quaternion> hashRot;

    /// <summary>
    /// Every ScaleData parsed by LoadCustomScaleData, whatever its file name; the lists below hold
    /// the same objects sorted by name prefix.
    /// </summary>
    public List<ScaleData> customData;
    public List<ScaleData> customHash10;       // 국내
    public List<ScaleData> customHash11;       // 일본
    public List<ScaleData> customHash12;       // 중국
    public List<ScaleData> customHash13;       // 대만
    public List<ScaleData> customHash14;       // 기타
    /// <summary>
    /// Files whose name before the first underscore is not an integer.
    /// </summary>
    public List<ScaleData> customHashEtc;      // DLC

    /// <summary>
    /// Snapshots appended by SaveTmp in call order; LoadTmp takes an index into this list.
    /// </summary>
    public List<ScaleToolData> listTmpSave;
    public PlayerTool playerTool;
    /// <summary>
    /// True between SetEditObject and EndEdit, while goTarget's children are detached;
    /// SetReverseScale refuses to run in that state.
    /// </summary>
    public bool bSolo;
    public string szCurrentTBL;
    /// <summary>
    /// Table last applied by SetScaleData(ScaleData); read only when nCurrentScale is -1.
    /// </summary>
    ScaleData CurrcustomTBL;
    public Animator animator;

    /// <summary>
    /// Index into playerTool.listAnimator for the current preview; it starts at 0 and Play(false)
    /// sets it to -1, after which Play(true) does nothing until SetAnimation runs again.
    /// </summary>
    int nAnimationType;

    /// <summary>
    /// Creates every container; the public lists are replaced here, so anything assigned to them
    /// before Start is dropped.
    /// </summary>
    void Start()
    {
        listChild = new List<GameObject>();
        hashDefault = new Dictionary<string, ScaleToolData>();
        hashOrig = new Dictionary<string, ScaleToolData>();
        listTmpSave = new List<ScaleToolData>();
        hashRot = new Dictionary<string, Quaternion>();
        customData = new List<ScaleData>();
        customHash10 = new List<ScaleData>();       
        customHash11 = new List<ScaleData>();       
        customHash12 = new List<ScaleData>();       
        customHash13 = new List<ScaleData>();       
        customHash14 = new List<ScaleData>();       
        customHashEtc = new List<ScaleData>();      

        bSolo = false;
    }

    // 조절할 스케일 data를 세팅
    public void SetScaleData(int nScaleData, bool bInit = false)
    {
        // Applies ScaleDataTBL set nScaleData. The fat-mesh checks compare the new id with
        // nCurrentScale before it is overwritten, so a switch between fat and normal meshes
        // re-equips body and pants, and LoadBiped runs again so hashBone refers to the newly
        // equipped mesh. Bones are then reset to defaults, scales forced to one, the table loaded
        // and a new snapshot taken; pass bInit true only for the load that should become
        // hashDefault.
        if (player == null) return;

        // Reattaches any solo-detached children before the skeleton is reloaded.
        EndEdit();
        player.parts.LoadBiped();

        PlayerPartsData data = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
        if (data != null)
        {
            // Example: moving from a normal set to a fat one takes this branch; moving between two
            // fat sets takes neither and leaves the equipped parts alone.
            if (player.parts.IsUseFatMesh(nScaleData) && !player.parts.IsUseFatMesh(nCurrentScale))
            {
                player.parts.ResetUniform();
                playerTool.player.parts.EquipParts(playerTool.uniformData.nBodyFat);
                playerTool.player.parts.EquipParts(playerTool.uniformData.nPantsFat);
            }
            else if (!player.parts.IsUseFatMesh(nScaleData) && player.parts.IsUseFatMesh(nCurrentScale))
            {
                player.parts.ResetUniform();
                playerTool.player.parts.EquipParts(playerTool.uniformData.nBody);
                playerTool.player.parts.EquipParts(playerTool.uniformData.nPants);
            }
            player.parts.LoadBiped();

            player.parts.AddBackInfoMaterial();
            player.parts.SetBackInfo(playerTool.uniformData);
        }

        nCurrentScale = nScaleData;
        // ResetScale restores default positions and scales, then the loop below overrides every
        // scale with one, so LoadScaleData starts from default positions and unit scales.
        ResetScale();

        Dictionary<string, GameObject> hash = player.parts.hashBone;
        if (hash != null)
        {
            foreach (KeyValuePair<string, GameObject> item in hash)
            {
                item.Value.transform.localScale = Vector3.one;
            }
        }
        player.parts.LoadScaleData(nScaleData);

        SetOrig(bInit);
    }

    public void SetScaleData(ScaleData customTBL)
    {
        // -1 tells SetOrig to read solo flags from CurrcustomTBL instead of ScaleDataTBL.
        nCurrentScale = -1;
        CurrcustomTBL = customTBL;
        ResetScale();

        // Same starting point as the id overload: default positions from ResetScale, then every
        // scale set to one.
        Dictionary<string, GameObject> hash = player.parts.hashBone;
        if (hash != null)
        {
            foreach(KeyValuePair<string, GameObject> item in hash)
            {
                item.Value.transform.localScale = Vector3.one;
            }
        }

        // szName, localScale and localPos are parallel arrays indexed alike; names with no
        // matching bone are skipped, and bones the table does not name keep scale one and their
        // default position.
        for (int i = 0; i < customTBL.szName.Length; i++)
        {
            GameObject go;
            if (player.parts.hashBone.TryGetValue(customTBL.szName[i], out go))
            {
                go.transform.localScale = customTBL.localScale[i];
                go.transform.localPosition = customTBL.localPos[i];
            }
        }

        // Snapshot without bInit, so hashDefault keeps the earlier baseline.
        SetOrig(false);
    }

    /// <summary>
    /// Rebuilds hashOrig and hashRot from the bones as they stand now. Each bone's solo flag comes
    /// from the custom table when nCurrentScale is -1, from ScaleDataTBL when it is positive, and
    /// is left unset by table data when it is 0 or the table has no entry; if a name appears twice
    /// in a table the last entry wins. With bInit the same records are also added to hashDefault.
    /// </summary>
    public void SetOrig(bool bInit = false)
    {
        Dictionary<string, GameObject> hash = player.parts.hashBone;
        if (hash != null)
        {
            // Both maps are cleared before refilling, so bones that left hashBone since the last
            // call drop out.
            hashOrig.Clear();
            hashRot.Clear();
            foreach (KeyValuePair<string, GameObject> item in hash)
            {
                ScaleToolData data = new ScaleToolData();
                data.szBipedName = item.Key;
                data.vPos = item.Value.transform.localPosition;
                data.vScale = item.Value.transform.localScale;
                
                if (nCurrentScale == -1)
                {
                    for (int i = 0; i < CurrcustomTBL.szName.Length; i++)
                    {
                        if (CurrcustomTBL.szName[i].Equals(item.Key))
                        {
                            data.bSolo = CurrcustomTBL.bSolo[i];
                        }
                    }
                }
                else if (nCurrentScale > 0)
                {
                    ScaleData sData = ScaleDataTBL.GetData(nCurrentScale);
                    if (sData != null)
                    {
                        for (int i = 0; i < sData.szName.Length; i++)
                        {
                            if (sData.szName[i].Equals(item.Key))
                            {
                                data.bSolo = sData.bSolo[i];
                            }
                        }
                    }
                }
                

                hashOrig.Add(data.szBipedName, data);
                hashRot.Add(data.szBipedName, item.Value.transform.localRotation);

                if (bInit)
                {
                    hashDefault.Add(data.szBipedName, data);
                }
            }
        }
    }

    /// <summary>
    /// Returns the solo flag from the latest snapshot; a bone not in hashOrig, or any name before
    /// the first SetOrig, gives false.
    /// </summary>
    public bool IsSolo(string szName)
    {
        ScaleToolData data;
        if (hashOrig.TryGetValue(szName, out data))
        {
            return data.bSolo;
        }
        return false;
    }

    /// <summary>
    /// Puts each bone back to its hashDefault position and scale; bones missing from hashDefault,
    /// or all bones before SetOrig(true) has run, are left as they are, and rotations are not
    /// touched. EndEdit runs first so children are attached again and hashBone is reloaded before
    /// values change.
    /// </summary>
    public void ResetScale()
    {
        EndEdit();

        Dictionary<string, GameObject> hash = player.parts.hashBone;
        if (hash != null)
        {
            foreach (KeyValuePair<string, GameObject> item in hash)
            {
                ScaleToolData data;
                if (hashDefault.TryGetValue(item.Key, out data))
                {
                    item.Value.transform.localScale = data.vScale;
                    item.Value.transform.localPosition = data.vPos;
                }
            }
        }
    }

    // 독립 조절 할 대상을 설정
    public void SetEditObject()
    {
        // Starts solo editing of goTarget: its children are recorded and detached, so changing the
        // target's scale or position no longer carries them along. DetachChildren keeps each
        // child's world transform, and EndEdit re-parents them through the parent setter, which
        // also keeps world transforms; nothing happens when goTarget is null.
        if (null != goTarget)
        {
            bSolo = true;
            listChild.Clear();
            for (int i = 0; i < goTarget.transform.childCount; i++)
            {
                Transform tfChild = goTarget.transform.GetChild(i);
                listChild.Add(tfChild.gameObject);
            }

            goTarget.transform.DetachChildren();
        }
    }

    /// <summary>
    /// Clears the solo flag stored for goTarget in hashOrig; goTarget must be set, and names
    /// missing from hashOrig are ignored.
    /// </summary>
    public void ResetSolo()
    {
        ScaleToolData data;
        if (hashOrig.TryGetValue(goTarget.name, out data))
        {
            data.bSolo = false;
        }
    }

    /// <summary>
    /// Stores the current bSolo as goTarget's solo flag; EndEdit resets bSolo to false, so a true
    /// value must be saved before EndEdit runs.
    /// </summary>
    public void SaveSolo()
    {
        ScaleToolData data;
        if (hashOrig.TryGetValue(goTarget.name, out data))
        {
            data.bSolo = bSolo;
        }
    }

    /// <summary>
    /// Ends solo editing: detached children are parented back to goTarget, which is then cleared.
    /// With bReLoad (the default) the skeleton is reloaded even when nothing was being edited, and
    /// many methods here start with this call, so each of them reloads the biped.
    /// </summary>
    public void EndEdit(bool bReLoad = true)
    {
        if (null != goTarget)
        {
            bSolo = false;
            for (int i = 0; i < listChild.Count; i++)
            {
                listChild[i].transform.parent = goTarget.transform;
            }

            goTarget = null;
            listChild.Clear();
        }

        if (bReLoad)
        {
            player.parts.LoadBiped();
        }
    }

    // 좌우 본 scale 동일하게 만들기
    public void SetReverseScale(GameObject go)
    {
        // Copies goTarget's local scale onto go; goTarget must be set and solo editing ended. When
        // the target's stored solo flag is true, go's children are detached around the copy so
        // they keep their world pose, and the biped is reloaded; otherwise the children scale with
        // go.
        if (bSolo)
        {
            Debug.LogError("편집 종료후 사용하세용!");
            return;
        }

        bool bTmp = false;
        ScaleToolData data;
        if (hashOrig.TryGetValue(goTarget.name, out data))
        {
            bTmp = data.bSolo;
        }

        if (bTmp)
        {
            List<GameObject> listTmp = new List<GameObject>();
            if (null != go)
            {
                listTmp.Clear();
                // child 존재하면 detach
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    Transform tfChild = go.transform.GetChild(i);
                    listTmp.Add(tfChild.gameObject);
                }

                go.transform.DetachChildren();

                go.transform.localScale = goTarget.transform.localScale;

                for (int i = 0; i < listTmp.Count; i++)
                {
                    listTmp[i].transform.parent = go.transform;
                }
                listTmp.Clear();
            }
            player.parts.LoadBiped();
        }
        else
        {
            go.transform.localScale = goTarget.transform.localScale;
        }

        // go takes the target's solo flag, so a later Export marks both bones alike.
        if (hashOrig.TryGetValue(go.name, out data))
        {
            data.bSolo = bTmp;
        }
    }

    // 스케일값이 변경된 본 리스트 추출
    public List<string> GetChangeBipedList()
    {
        // Lists bones whose position differs from the hashDefault baseline (or from hashOrig when
        // a bone has no default) or whose scale is not one; bones absent from hashOrig are never
        // listed. Scale is compared with Vector3.one rather than a snapshot, so a bone loaded at
        // scale (1.1, 1, 1) is listed even if never touched. Vector3 != treats nearly equal
        // vectors as equal, so tiny drift is not reported.
        List<string> listChange = new List<string>();
        foreach (KeyValuePair<string, GameObject> item in player.parts.hashBone)
        {
            ScaleToolData data;
            if (hashOrig.TryGetValue(item.Key, out data))
            {
                ScaleToolData def;
                if (hashDefault.TryGetValue(item.Key, out def))
                {
                    data = def;
                }
                if (data.vPos != item.Value.transform.localPosition || item.Value.transform.localScale != Vector3.one)
                {
                    listChange.Add(item.Key);
                }
            }
        }
        return listChange;
    }

    // 값이 변경된 것만 저장
    public void Export(string szFileName)
    {
        // EndEdit first so detached children are back under their bones before values are read.
        // The file holds the bone count, then one line per changed bone: name, position x y z,
        // scale x y z and solo as 1 or 0, joined by ", ". CreateDirectory does nothing if the
        // folder exists, and an existing file of that name is overwritten.
        EndEdit();
        Directory.CreateDirectory(Application.dataPath + "/Resources/TBL/DevScaleToolTBL/");

        string szPath = Application.dataPath + "/Resources/TBL/DevScaleToolTBL/" + szFileName + ".txt";
        List<string> listChange = GetChangeBipedList();

        StreamWriter writer = new StreamWriter(szPath, false);
        writer.WriteLine(listChange.Count.ToString());
        foreach (string item in listChange)
        {
            GameObject go;
            if (player.parts.hashBone.TryGetValue(item, out go))
            {
                bool bSolo = false;
                ScaleToolData data;
                if (hashOrig.TryGetValue(item, out data))
                {
                    bSolo = data.bSolo;
                }

                string szLine = string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}", item,
                    go.transform.localPosition.x, go.transform.localPosition.y, go.transform.localPosition.z,
                    go.transform.localScale.x, go.transform.localScale.y, go.transform.localScale.z, 
                    bSolo ? 1 : 0);

                writer.WriteLine(szLine);
                writer.Flush();
            }
        }
        writer.Close();
        // After export nCurrentScale is 0, so the next SetOrig reads no table for solo flags.
        nCurrentScale = 0;
    }

    /// <summary>
    /// Rebuilds all custom lists from every text asset under Resources/TBL/DevScaleToolTBL, the
    /// folder Export writes to, parsing the same format. Each file becomes one ScaleData added to
    /// customData and to at most one group list chosen from its name.
    /// </summary>
    public void LoadCustomScaleData()
    {
        customData.Clear();

        customHash10.Clear();
        customHash11.Clear();
        customHash12.Clear();
        customHash13.Clear();
        customHash14.Clear();

        customHashEtc.Clear();

        TextAsset[] refInfo = Resources.LoadAll<TextAsset>(string.Format("TBL/DevScaleToolTBL/"));
        for (int idx = 0; idx < refInfo.Length; idx++)
        {
            MemoryStream m = new MemoryStream(refInfo[idx].bytes);
            StreamReader reader = new StreamReader(m, Encoding.UTF8);

            ScaleData sData = new ScaleData();

            string szLine = reader.ReadLine();
            // The first line is the entry count; a non-numeric first line makes int.Parse throw.
            int nNum = int.Parse(szLine);

            sData.szName = new string[nNum];
            sData.localPos = new Vector3[nNum];
            sData.localScale = new Vector3[nNum];
            // fValue is allocated with six columns per entry but not filled here.
            sData.fValue = new float[nNum, 6];
            sData.bSolo = new bool[nNum];

            string[] arrData = null;
            Vector3 vPos = Vector3.zero;
            Vector3 vScale = Vector3.zero;

            for (int i = 0; i < nNum; i++)
            {
                szLine = reader.ReadLine();
                // Lines are split on ',' only, so fields after the name keep the space Export
                // writes; float.Parse and int.Parse accept leading whitespace. Example: "Spine, 0,
                // 0.1, 0, 1.2, 1, 1, 1" gives position (0, 0.1, 0), scale (1.2, 1, 1) and solo
                // true.
                arrData = szLine.Split(',');

                sData.szName[i] = arrData[0];

                sData.localPos[i] = new Vector3(float.Parse(arrData[1]), float.Parse(arrData[2]), float.Parse(arrData[3]));
                sData.localScale[i] = new Vector3(float.Parse(arrData[4]), float.Parse(arrData[5]), float.Parse(arrData[6]));

                sData.bSolo[i] = int.Parse(arrData[7]) == 1 ? true : false;
                // szFile is set inside the loop, so a file with a count of 0 leaves it unset.
                sData.szFile = refInfo[idx].name;
            }


            Debug.Log(string.Format("[TABLE] {0} ScaleDataTBL Load Complete!!", refInfo[idx]));

            reader.Close();
            m.Close();
            
            customData.Add(sData);

            // The text before the first underscore picks the group through its hundred-thousands
            // digit. Example: "300001_a" gives 300001 / 100000 = 3, 3 % 10 = 3, so customHash13;
            // "1200000_b" gives 12 % 10 = 2, so customHash12. Digits 5 to 9 are logged as errors
            // and that data stays only in customData.
            string[] szSplit = refInfo[idx].name.Split('_');
            int prefix;
            if (int.TryParse(szSplit[0], out prefix) == true)
            {
                // 가장 앞자리가 0은 국내, 1은 일본, 2 중국, 3 대만, 4 기타, 그 이후는 DLC
                switch ((prefix / 100000) % 10)
                {
                    case 0: customHash10.Add(sData); break;
                    case 1: customHash11.Add(sData); break;
                    case 2: customHash12.Add(sData); break;
                    case 3: customHash13.Add(sData); break;
                    case 4: customHash14.Add(sData); break;
                    default: Debug.LogError("파일 이름 이상함!"); break;
                }
            }
            else
            {
                customHashEtc.Add(sData);
            }
        }
    }

    /// <summary>
    /// Sets up an animation preview. nType 0 and 1 call AtkEquip (1 left-handed), 2 calls
    /// CatcherEquip, 3 and 4 call DefEquip (4 left-handed); other values equip nothing and count as
    /// batter. nType also indexes playerTool.listAnimator, so it must be a valid index, and an
    /// Animator is added if the player object has none.
    /// </summary>
    public void SetAnimation(int nType, bool bUseSpecial = true, string szUseMotion = "")
    {
        if (null == playerTool)
            return;

        bool bLeft = nType == 1 || nType == 4 ? true : false;
        bool bBatter = true;

        switch (nType)
        {
            case 0:
            case 1:
                bBatter = true;
                playerTool.AtkEquip();
                break;
            case 2:
                bBatter = false;
                playerTool.CatcherEquip();
                break;
            case 3:
            case 4:
                bBatter = false;
                playerTool.DefEquip();
                break;
        }
        nAnimationType = nType; 

        RuntimeAnimatorController Controller = playerTool.listAnimator[nAnimationType];

        this.animator = player.playerObject.GetComponent<Animator>();
        if (null == this.animator)
            this.animator = player.playerObject.AddComponent<Animator>();

        this.animator.runtimeAnimatorController = Controller;
        // The controller is wrapped in a fresh AnimatorOverrideController stored on player and
        // assigned back to the animator, so the clip replacements in _SetSpecialMotion take effect
        // on it.
        player.myOverrideController = new AnimatorOverrideController();
        player.myOverrideController.runtimeAnimatorController = this.animator.runtimeAnimatorController;
        this.animator.runtimeAnimatorController = player.myOverrideController;

        _SetSpecialMotion(bBatter, bLeft, bUseSpecial, szUseMotion);
        
        // Moves the animated object to the world origin before playback starts.
        this.animator.gameObject.transform.position = Vector3.zero;

        Play(true);
    }

    /// <summary>
    /// Play(true) starts the wait state for nAnimationType 0 or 1; other types pass an empty state
    /// name. Play(false) removes the controller and puts each bone back to its hashOrig position
    /// and hashRot rotation, undoing the pose the animation left; scales are not restored.
    /// </summary>
    public void Play(bool bPlay)
    {
        if (bPlay)
        {
            if(-1 == nAnimationType || null == this.animator)
                return;

            string szPlayAnimation = string.Empty;
            switch (nAnimationType)
            {
                case 0: szPlayAnimation = "B_wait"; break;
                case 1: szPlayAnimation = "B_L_wait"; break;
            }

            this.animator.Play(szPlayAnimation);
        }
        else
        {
            Animator playerAnimator = player.playerObject.GetComponent<Animator>();
            playerAnimator.runtimeAnimatorController = null;
            this.animator = null;
            nAnimationType = -1;

            Dictionary<string, GameObject> hash = player.parts.hashBone;
            if (hash != null)
            {
                foreach (KeyValuePair<string, GameObject> item in hash)
                {
                    ScaleToolData data;
                    if (true == hashOrig.TryGetValue(item.Key, out data))
                    {
                        item.Value.transform.localPosition = data.vPos;
                    }

                    Quaternion qTmp;
                    if (true == hashRot.TryGetValue(item.Key, out qTmp))
                    {
                        item.Value.transform.localRotation = qTmp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends goTarget's current position, scale and the given solo flag to listTmpSave; goTarget
    /// must be set, and saving several times keeps several entries, addressed by index in call
    /// order.
    /// </summary>
    public void SaveTmp(bool bSolo)
    {
        ScaleToolData data = new ScaleToolData();
        data.szBipedName = goTarget.name;
        data.vPos = goTarget.transform.localPosition;
        data.vScale = goTarget.transform.localScale;
        data.bSolo = bSolo;

        listTmpSave.Add(data);
    }

    /// <summary>
    /// Restores snapshot nIndex, which must be within listTmpSave, onto the bone with the saved
    /// name; a name no longer in hashBone is ignored. With _bSolo the bone's children present at
    /// load time are detached around the change so they keep their world pose; without it they move
    /// and scale with the bone.
    /// </summary>
    public void LoadTmp(int nIndex, bool _bSolo)
    {
        ScaleToolData stData = listTmpSave[nIndex];
        GameObject go;
        if (player.parts.hashBone.TryGetValue(stData.szBipedName, out go))
        {
            if (_bSolo)
            {
                // 저장하는 시점에 있던 모든 child다 detach
                List<GameObject> listTmp = new List<GameObject> ();
                if (null != go)
                {
                    listTmp.Clear();
                    // child 존재하면 detach
                    for (int i = 0; i < go.transform.childCount; i++)
                    {
                        Transform tfChild = go.transform.GetChild(i);
                        listTmp.Add(tfChild.gameObject);
                    }

                    go.transform.DetachChildren();

                    go.transform.localPosition = stData.vPos;
                    go.transform.localScale = stData.vScale;

                    for (int i = 0; i < listTmp.Count; i++)
                    {
                        listTmp[i].transform.parent = go.transform;
                    }
                    go = null;
                    listTmp.Clear();
                }
            }
            else
            {
                go.transform.localPosition = stData.vPos;
                go.transform.localScale = stData.vScale;
            }
        }
    }
    
    /// <summary>
    /// Replaces clips in the player's override controller with a special motion set named in the
    /// player's parts data, returning early when the name is marked for the other role ("P" while
    /// batting, "B" otherwise). With bUseSpecial and no name in the data, a default set is chosen
    /// from foreigner and pitcher hand; without bUseSpecial, szUseMotion is used even when the data
    /// names a set. Nothing changes if the parts data or the controller fails to load.
    /// </summary>
    public void _SetSpecialMotion(bool bBatter, bool bLeft, bool bUseSpecial = true, string szUseMotion = "")
    {
        string szMotion = string.Empty;

        PlayerPartsData _data = PlayerPartsTBL.GetData(player.playerBase.playerData.partsID);
        if (_data == null)
            return;

        szMotion = _data.szMotion;

        // && binds tighter than ||, so this reads (batter and "P") or (not batter and "B").
        if(bBatter && szMotion.Contains("P") || !bBatter && szMotion.Contains("B"))
        {
            return;
        }

        if (bUseSpecial)
        {
            if (szMotion.Equals(string.Empty))
            {
                // Batters get a default set only when foreigner is 1, picked by handedness; others
                // keep the empty name.
                if (bBatter == true)
                {
                    if (player.playerBase.playerData.foreigner == 1)
                    {
                        szMotion = bLeft == true ? "Common/B00000002" : "Common/B00000001";
                    }
                }
                else if (bBatter == false)
                {
                    // Side and under hands always get a set; over hands get one only when
                    // foreigner is 1.
                    switch (player.playerBase.pitcherHand)
                    {
                        case PlayerPitcherHand.L_Side: szMotion = "Common/P11000004"; break;
                        case PlayerPitcherHand.L_Under: szMotion = "Common/P11000005"; break;
                        case PlayerPitcherHand.R_Side: szMotion = "Common/P11000001"; break;
                        case PlayerPitcherHand.R_Under: szMotion = "Common/P11000002"; break;
                        case PlayerPitcherHand.L_Over:
                            {
                                if (player.playerBase.playerData.foreigner == 1)
                                {
                                    szMotion = "Common/P11000007";
                                }
                            }
                            break;
                        case PlayerPitcherHand.R_Over:
                            {
                                if (player.playerBase.playerData.foreigner == 1)
                                {
                                    szMotion = "Common/P11000006";
                                }
                            }
                            break;
                    }
                }
            }
        }
        else
        {
            szMotion = szUseMotion;
        }

        string szPath = string.Format("{0}{1}", ResourcePathConfig.g_PathAnimatorSpecial, szMotion);
        RuntimeAnimatorController _animator = Resources.Load<RuntimeAnimatorController>(szPath);

        if (null == _animator)
            return;

        // nCase picks how pitcher throw and wait clips are mapped: 1 when only a throw_1 clip
        // exists, 2 when only throw_2 exists, 0 when both or neither do. Example: with both, the
        // first loop sets 1 and the second flips it back to 0.
        int nCase = 0;

        AnimationClip[] arrAnimationCilp = _animator.animationClips;
        if (!bBatter)
        {
            foreach (AnimationClip animationCilp in arrAnimationCilp)
            {
                if (animationCilp.name.Contains("throw_1"))
                    nCase = 1;
            }

            foreach (AnimationClip animationCilp in arrAnimationCilp)
            {
                if (animationCilp.name.Contains("throw_2"))
                    nCase = nCase == 1 ? 0 : 2;
            }
        }

        foreach (AnimationClip animationCilp in arrAnimationCilp)
        {
            // Batter clips are matched by name with else-if, so a clip containing "wait" is never
            // also used as ready or hit.
            if (bBatter)
            {
                if (animationCilp.name.Contains("wait"))
                {
                    Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "B_wait" : "B_L_wait", animationCilp);
                }
                else if (animationCilp.name.Contains("ready"))
                {
                    Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "B_ready" : "B_L_ready", animationCilp);
                }
                else if (animationCilp.name.Contains("hit"))
                {
                    Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "B_hit" : "B_L_hit", animationCilp);
                }
            }
            else
            {
                // Case 0 maps each clip to its own slot; cases 1 and 2 fill both throw slots and
                // both wait slots from the single available variant, so either pitch state plays
                // the same motion, and the other variant's wait clip, if present, is ignored.
                switch (nCase)
                {
                    case 0: // none
                        if (animationCilp.name.Contains("throw_1"))
                        {
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_throw_1" : "P_L_throw_1", animationCilp);
                        }
                        else if (animationCilp.name.Contains("throw_2"))
                        {
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_throw_2" : "P_L_throw_2", animationCilp);
                        }
                        else if (animationCilp.name.Contains("wait_1"))
                        {
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_wait_1" : "P_L_wait_1", animationCilp);
                        }
                        else if (animationCilp.name.Contains("wait_2"))
                        {
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_wait_2" : "P_L_wait_2", animationCilp);
                        }
                        break;

                    case 1: // throw_1
                        if (animationCilp.name.Contains("throw_1"))
                        {
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_throw_1" : "P_L_throw_1", animationCilp);
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_throw_2" : "P_L_throw_2", animationCilp);
                        }
                        else if (animationCilp.name.Contains("wait_1"))
                        {
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_wait_1" : "P_L_wait_1", animationCilp);
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_wait_2" : "P_L_wait_2", animationCilp);
                        }
                        break;

                    case 2: // throw_2
                        if (animationCilp.name.Contains("throw_2"))
                        {
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_throw_1" : "P_L_throw_1", animationCilp);
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_throw_2" : "P_L_throw_2", animationCilp);
                        }
                        else if (animationCilp.name.Contains("wait_2"))
                        {
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_wait_1" : "P_L_wait_1", animationCilp);
                            Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_wait_2" : "P_L_wait_2", animationCilp);
                        }
                        break;
                }

                // throw_end and return clips are mapped in every case, after the switch.
                if (animationCilp.name.Contains("throw_end"))
                {
                    Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_throw_end" : "P_L_throw_end", animationCilp);
                }
                else if (animationCilp.name.Contains("return"))
                {
                    Match.Utility.ReplaceAnimationClip(player, animator, !bLeft ? "P_return" : "P_L_return", animationCilp);
                }
            }
        }
    }
}
