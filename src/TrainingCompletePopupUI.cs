/*
 * Keeps at most one completion popup in the static main. It is built under MainUI's object on the
 * first Open and reused after that; Close destroys it and clears main, so the next Open builds it
 * again. Open fills in the title and a comma-separated list of each player's name and enchant.
 */
using UnityEngine;

/// <summary>
/// The box shown when trainings finished: the players raised, each with his new enchant.
/// </summary>
public class TrainingCompletePopupUI : UIBase
{
    [SerializeField] UILabel label_Title;
    [SerializeField] UILabel label_Players;
    [SerializeField] UIButton button_Ok;

    static TrainingCompletePopupUI main;

    public override void Init()
    {
        base.Init();
        if (null != button_Ok)
            EventDelegate.Add(button_Ok.onClick, Close);
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }

    public static TrainingCompletePopupUI Open(PlayerBase[] players)
    {
        if (null == main)
        {
            GameObject root = (null != MainUI.main) ? MainUI.main.gameObject : null;
            // Without MainUI there is nowhere to attach the popup, so Open builds nothing and
            // returns null.
            if (null == root)
                return null;
            main = MakeUI<TrainingCompletePopupUI>(root, new UIResc("TeamManage/TrainingCompletePopupUI"));
        }
        if (null == main)
            return null;

        main.SetActive(true);
        UIUtil.SetLabel(main.label_Title, 925623);

        System.Text.StringBuilder text = new System.Text.StringBuilder();
        if (null != players)
        {
            foreach (PlayerBase player in players)
            {
                // Null entries are skipped, and the separator is added only once text exists, e.g.
                // two players give "A +3, B +5".
                if (null == player) continue;
                if (0 < text.Length) text.Append(", ");
                text.AppendFormat("{0} +{1}", player.name, player.playerEnchant);
            }
        }
        UIUtil.SetLabel(main.label_Players, text.ToString());
        return main;
    }

    public static void Close()
    {
        if (null != main)
        {
            DestroyUI(main);
            main = null;
        }
    }
}
