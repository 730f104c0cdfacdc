using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The training screen: a TrainingListItemUI a slot ("Slot1".. to slotMax: a locked one offers its
/// unlock, an empty one its player pick, one that trains its player, time, help items, finish and
/// cancel), then the players that can be sent ("button_Player1"..).
/// </summary>
public class TrainingSceneUI : UIBase
{
    public const byte slotMax = 3;      // 훈련 슬롯은 1 ~ 3 (TrainingLobbyData)

    [SerializeField] UILabel label_SlotCount;
    [SerializeField] GameObject goRoot_List;

    public Action<int> onClickPlayer;
    public Action<TrainingListItemUI> onMakeSlot;       // wires a slot's buttons

    List<GameObject> rows = new List<GameObject>();
    List<TrainingListItemUI> slots = new List<TrainingListItemUI>();

    GameObject root { get { return (null != goRoot_List) ? goRoot_List : gameObject; } }

    /// <summary>
    /// The list item of a slot (1 ~ slotMax), made and wired on first use.
    /// </summary>
    public TrainingListItemUI FindSlot(byte slotIndex)
    {
        while (slots.Count < slotIndex)
        {
            TrainingListItemUI item = MakeUI<TrainingListItemUI>(root, new UIResc("TeamManage/TrainingListItemUI"));
            item.name = "Slot" + (slots.Count + 1);
            item.Setup((byte)(slots.Count + 1));
            if (null != onMakeSlot)
                onMakeSlot(item);
            slots.Add(item);
        }
        return (0 < slotIndex) ? slots[slotIndex - 1] : null;
    }

    public void Apply(TrainingManager trainingMgr, List<ItemData> helpItems, List<PlayerBase> players)
    {
        UIUtil.SetLabel(label_SlotCount, trainingMgr.lstData.Count.ToString());

        for (byte i = 1; i <= slotMax; ++i)
            FindSlot(i).Apply(trainingMgr.GetDataBySlotIDx(i), helpItems);

        foreach (GameObject row in rows)
        {
            row.SetActive(false);
            Destroy(row);
        }
        rows.Clear();
        for (int i = 0; i < players.Count; ++i)
        {
            int uID = players[i].uniqueID;
            GameObject go = new GameObject("button_Player" + (i + 1));
            go.transform.SetParent(root.transform, false);
            go.AddComponent<UILabel>().text = string.Format("{0} +{1}", players[i].name, players[i].playerEnchant);
            EventDelegate.Add(go.AddComponent<UIButton>().onClick, () => { if (null != onClickPlayer) onClickPlayer(uID); });
            rows.Add(go);
        }
    }
}
