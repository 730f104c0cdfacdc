/*
 * Fills the guide, action and shop labels of the empty-list view from text IDs when the object
 * starts.
 */
using UnityEngine;

public class PlayerTradeListEmptyUI : MonoBehaviour
{
    [SerializeField]
    private UILabel label_Guide;
    [SerializeField]
    private UILabel label_Action;
    [SerializeField]
    private UILabel label_Shop;

    private void Start()
    {
        UIUtil.SetLabel(label_Guide, 925254);
        UIUtil.SetLabel(label_Action, 925256);
        UIUtil.SetLabel(label_Shop, 925257);
    }
}
