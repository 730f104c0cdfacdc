/*
 * Lays out a grid of versus records. The caller names each row's record type with
 * SetRateRecordType, then Apply fills that row's action and simulation cells from the user's two
 * mode rank infos. Init must run first, because it grows the three label arrays to maxRows and the
 * other methods index them without a length check.
 */
using UnityEngine;

/// <summary>
/// A user's versus records: one row per record type set with SetRateRecordType, a column per
/// versus mode (action, simulation), filled from the user's rank info.
/// </summary>
public class VersusRateRecordsInfoUI : UIBase
{
    const int maxRows = (int)Versus.eModeRecordType.Max;

    [SerializeField] UILabel[] label_Names = new UILabel[0];
    [SerializeField] UILabel[] label_Action = new UILabel[0];
    [SerializeField] UILabel[] label_Simul = new UILabel[0];

    /// <summary>
    /// Rows that are never set keep the enum's zero value, so Apply still fills them with that
    /// type's value.
    /// </summary>
    Versus.eModeRecordType[] rowTypes = new Versus.eModeRecordType[maxRows];

    public override void Init()
    {
        base.Init();
        label_Names = MakeLabels(label_Names, "label_Name");
        label_Action = MakeLabels(label_Action, "label_Action");
        label_Simul = MakeLabels(label_Simul, "label_Simul");
    }

    UILabel[] MakeLabels(UILabel[] labels, string prefix)
    {
        // A full array is kept. Otherwise the non-null labels are reused by index and the rest are
        // made as children.
        if (null != labels && maxRows <= labels.Length)
            return labels;
        UILabel[] made = new UILabel[maxRows];
        for (int i = 0; i < maxRows; ++i)
        {
            if (null != labels && i < labels.Length && null != labels[i])
            {
                made[i] = labels[i];
                continue;
            }
            GameObject go = new GameObject(prefix + (i + 1));
            go.transform.SetParent(transform, false);
            made[i] = go.AddComponent<UILabel>();
        }
        return made;
    }

    public void SetRateRecordType(int index, Versus.eModeRecordType type)
    {
        // An index outside 0 to maxRows - 1 is ignored.
        if (index < 0 || maxRows <= index)
            return;
        rowTypes[index] = type;
        // The row name's string ID is the base 925900 plus the type's value, so consecutive types
        // read consecutive strings.
        UIUtil.SetLabel(label_Names[index], Manage.Utility.GetString(925900 + (int)type));
    }

    public void Apply(UserVsRankInfo rankInfo)
    {
        // A null rankInfo, or a null result from GetModeRankInfo, makes every cell in that column
        // "-".
        VsModeRankInfo action = (null != rankInfo) ? rankInfo.GetModeRankInfo(Versus.eModeType.Action) : null;
        VsModeRankInfo simul = (null != rankInfo) ? rankInfo.GetModeRankInfo(Versus.eModeType.Simulation) : null;
        for (int i = 0; i < maxRows; ++i)
        {
            UIUtil.SetLabel(label_Action[i], GetValue(action, rowTypes[i]));
            UIUtil.SetLabel(label_Simul[i], GetValue(simul, rowTypes[i]));
        }
    }

    static string GetValue(VsModeRankInfo info, Versus.eModeRecordType type)
    {
        if (null == info)
            return "-";

        switch (type)
        {
            case Versus.eModeRecordType.RankPoint: return info.rankPoint.ToString();
            case Versus.eModeRecordType.Win: return info.winCount.ToString();
            case Versus.eModeRecordType.Lose: return info.loseCount.ToString();
            case Versus.eModeRecordType.Draw: return info.drawCount.ToString();
            // Shows three decimals, so a winRate of 0.5 reads "0.500".
            case Versus.eModeRecordType.Rate: return string.Format("{0:0.000}", info.winRate);
            case Versus.eModeRecordType.MaxSuccessiveCoun: return info.maxWinContinue.ToString();
            // A last ranking of 0 or less shows "-".
            case Versus.eModeRecordType.PrevRank: return (0 < info.lastRanking) ? info.lastRanking.ToString() : "-";
        }
        return "-";
    }
}
