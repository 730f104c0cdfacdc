/*
 * One entry in a filter or sort menu. Apply gives it a numeric type, a label and the group it
 * belongs to, and a click reports that type through onClickItem and then hides the group. Its
 * label color follows the selection state, which OnToggle takes from the attached toggle.
 */
using UnityEngine;
using TeamManage.PlayerUpgrade;
using Manage;
using Club;

public class PlayerEnchantSortItemUI : FrameFilterSortItem
{
    public int type { get; private set; }
    public GameObject root { get; private set; }
    public dgOnUIEventArg1 onClickItem { get; private set; }

    [SerializeField]
    UIToggle toggle;

    public override void Init()
    {
        base.Init();
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    public void Apply(int type, int stringID, GameObject root, dgOnUIEventArg1 dg)
    {
        this.type = type;
        onClickItem = dg;
        this.root = root;
        UIUtil.SetLabel(label_Name, stringID);
    }

    /// <summary>
    /// Hides the group one frame after the click.
    /// </summary>
    System.Collections.IEnumerator Close()
    {
        yield return null;

        if (null != root)
        {
            UIUtil.SetActive(root, false);
        }
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        base.OnReleaseItem();
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        base.OnClickItem();

        if (null != onClickItem)
            onClickItem(type);

        // The coroutine is started by its method name, so renaming Close breaks the lookup.
        StartCoroutine("Close");
    }

    public void OnToggle()
    {
        if (null == toggle)
        {
            return;
        }

        // A toggle that is on marks the item CLICK and one that is off marks it NORMAL; with no
        // toggle nothing changes.
        currSelType = toggle.value ? SelectType.CLICK : SelectType.NORMAL;
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }
}
