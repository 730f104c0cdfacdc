/*
 * Shows one row of the weekly grade list: the activity type name, how often it was done, and the
 * points it earned.
 */
using UnityEngine;

public class TurnVersusGradeResultListItem : UIDragScrollView
{
    #region inspector
    [SerializeField] UILabel label_title;
    [SerializeField] UILabel label_count;
    [SerializeField] UILabel label_point;
    #endregion inspector

    #region UnityFunc
    public void Awake()
    {
    }
    #endregion UnityFunc

    public void Apply(TurnVersusActivePoint data, int count)
    {

        UIUtil.SetLabel(label_title, TurnVersusActivePointTBL.GetTypeString(data.type));
        UIUtil.SetLabel(label_count, Manage.Utility.GetMoneyText(count));
        // Points are the per-action ActivePoint times the count. For example, 10 points done 3
        // times shows 30.
        UIUtil.SetLabel(label_point, Manage.Utility.GetMoneyText(data.ActivePoint * count));
    }
}
