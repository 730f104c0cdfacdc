/*
 * Renders one line of the situation text list: a heading, a blank spacer, or up to three entries
 * joined by two spaces. Headings and spacers use the string overload, which picks the format and
 * color by whether the text is empty. Entry lines come from situation infos or pitcher records,
 * and each entry is formatted with the player's name looked up by id.
 */
using UnityEngine;
using Manage;

/// <summary>
/// 경기 상황 기록 텍스트뷰 아이템
/// </summary>
[RequireComponent(typeof(UIDragScrollView))]
public class MatchSituationTextItemUI : UIBase
{
    [SerializeField]
    private UILabel label_Value = null;

    public override void Init()
    {
        base.Init();
        // If the label is not assigned in the inspector, it is found among the children by the
        // name Label_Value.
        if (null == label_Value)
            label_Value = GameObjectUtil.FindChildComponentByName<UILabel>(this.transform, "Label_Value");
    }

    public void Apply(string value)
    {
        // An empty value is written unchanged in Color_07 to make a spacer. Any other value is
        // wrapped by format 911636 and shown in Color_12.
        UIUtil.SetLabel(label_Value
                        , string.Empty == value ? value : Manage.Utility.GetStringFormat(911636, value)
                        , (string.Empty == value) ? CustomColor.Color_07 : CustomColor.Color_12);
    }

    public void Apply(Match.GameSituationInfo info_1, Match.GameSituationInfo info_2, Match.GameSituationInfo info_3)
    {
        // Resetting the text and color to Color_07 first keeps a line that previously held a
        // heading from keeping the heading color.
        ClearLabel();

        string record = string.Empty;
        // Null infos are skipped, and the two-space separator goes only before the second and
        // third entries. For example, infos A, B and null give "A  B", while a null first info
        // with a non-null second gives text that starts with two spaces.
        record += (null != info_1) ? GetRecord(info_1) : string.Empty;
        record += (null != info_2) ? "  " + GetRecord(info_2) : string.Empty;
        record += (null != info_3) ? "  " + GetRecord(info_3) : string.Empty;

        UIUtil.SetLabel(label_Value, record);
    }

    private string GetRecord(Match.GameSituationInfo info)
    {
        string record = string.Empty;

        // SO and the default format the name and inning; HR also passes extraValue as a third
        // argument.
        switch (info.situation)
        {
            case Match.GameSituationType.SO:
                record = Manage.Utility.GetStringFormat(911314
                                                       , GetPlayerName(info.playerID)
                                                       , info.inning);
                break;
            case Match.GameSituationType.HR:
                record = Manage.Utility.GetStringFormat(911313
                                                       , GetPlayerName(info.playerID)
                                                       , info.inning
                                                       , info.extraValue);
                break;

            default:
                record = Manage.Utility.GetStringFormat(911312
                                                       , GetPlayerName(info.playerID)
                                                       , info.inning);
                break;
        }

        return record;
    }

    public void Apply(PitcherRecord.Type type, PitcherRecord record_1, PitcherRecord record_2, PitcherRecord record_3)
    {
        ClearLabel();

        string record = string.Empty;
        record += (null != record_1) ? GetRecord(type, record_1) : string.Empty;
        record += (null != record_2) ? "  " + GetRecord(type, record_2) : string.Empty;
        record += (null != record_3) ? "  " + GetRecord(type, record_3) : string.Empty;

        UIUtil.SetLabel(label_Value, record);
    }

    private string GetRecord(PitcherRecord.Type type, PitcherRecord record)
    {
        string record_str = string.Empty;

        // Only PStrikeOut produces text. Any other type returns an empty string, so its line would
        // hold only separators.
        switch (type)
        {
            case PitcherRecord.Type.PStrikeOut:
                record_str = Manage.Utility.GetStringFormat(911314
                                                           , GetPlayerName(record.subID)
                                                           , record.GetRecord(type));
                break;
        }

        return record_str;
    }

    private void ClearLabel()
    {
        UIUtil.SetLabel(label_Value, string.Empty, CustomColor.Color_07);
    }

    private string GetPlayerName(int playerID)
    {
        // An unknown id yields an empty name rather than null, so the format call still gets a
        // string.
        PlayerData playerData = PlayerTBL.GetData(playerID);
        if (null != playerData)
            return playerData.name;

        return string.Empty;
    }
}
