using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The training screen: a row per slot ("button_Slot1".., its player and state; a click closes
/// a finished training) with its cancel button ("button_Cancel1"..), then the players that can be
/// sent ("button_Player1"..).
/// </summary>
public class TrainingSceneUI : UIBase
{
    [SerializeField] UILabel label_SlotCount;
    [SerializeField] GameObject goRoot_List;

    public Action<byte> onClickSlot;
    public Action<byte> onClickCancel;
    public Action<int> onClickPlayer;

    List<GameObject> rows = new List<GameObject>();
    List<KeyValuePair<UILabel, TrainingSlotData>> slotLabels = new List<KeyValuePair<UILabel, TrainingSlotData>>();

    /// <summary>
    /// The slots' time left counts down on screen.
    /// </summary>
    void Update()
    {
        foreach (KeyValuePair<UILabel, TrainingSlotData> pair in slotLabels)
        {
            if (null != pair.Key)
                pair.Key.text = SlotText(pair.Value);
        }
    }

    public void Apply(List<TrainingSlotData> slots, List<PlayerBase> players)
    {
        UIUtil.SetLabel(label_SlotCount, slots.Count.ToString());

        foreach (GameObject row in rows)
        {
            row.SetActive(false);
            Destroy(row);
        }
        rows.Clear();
        slotLabels.Clear();

        for (int i = 0; i < slots.Count; ++i)
        {
            TrainingSlotData slot = slots[i];
            byte index = slot.slotIndex;
            GameObject slotRow = AddRow("button_Slot" + (i + 1), SlotText(slot), () => { if (null != onClickSlot) onClickSlot(index); });
            slotLabels.Add(new KeyValuePair<UILabel, TrainingSlotData>(slotRow.GetComponent<UILabel>(), slot));
            if (!slot.isEmpty)
                AddRow("button_Cancel" + (i + 1), "CANCEL", () => { if (null != onClickCancel) onClickCancel(index); });
        }
        for (int i = 0; i < players.Count; ++i)
        {
            int uID = players[i].uniqueID;
            AddRow("button_Player" + (i + 1), string.Format("{0} +{1}", players[i].name, players[i].playerEnchant), () => { if (null != onClickPlayer) onClickPlayer(uID); });
        }
    }

    static string SlotText(TrainingSlotData slot)
    {
        if (slot.isEmpty || null == slot.player)
            return "EMPTY";
        if (slot.isTraining)
            return string.Format("{0} TRAINING {1}s", slot.player.name, slot.expireTimer.seconds);
        return string.Format("{0} COMPLETE", slot.player.name);
    }

    GameObject AddRow(string rowName, string text, EventDelegate.Callback onClick)
    {
        GameObject root = (null != goRoot_List) ? goRoot_List : gameObject;
        GameObject go = new GameObject(rowName);
        go.transform.SetParent(root.transform, false);
        go.AddComponent<UILabel>().text = text;
        EventDelegate.Add(go.AddComponent<UIButton>().onClick, onClick);
        rows.Add(go);
        return go;
    }
}
