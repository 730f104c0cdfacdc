/*
 * Fills a titled panel with a team's notable records from one match. SetLabels asks, in a fixed
 * order, for four pitcher categories and then five batter categories. Each category that produces
 * text takes the next free row of unit_records. If none does, a single no-record message fills row
 * 0. Each category query sorts the team's record list by that stat and names up to three leaders.
 * Any further nonzero entries become a trailing count.
 */
using System;
using System.Text;
using Manage;

public class MatchResultTeamRecUI : UIBase
{
    #region Variables
    [UnityEngine.SerializeField]
    private UILabel label_title;

    [UnityEngine.SerializeField]
    private Unit.StringUIs unit_records;
    #endregion

    #region Method
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The first three rows are blanked before filling, so rows from an earlier Apply do not linger
    /// when this team has fewer categories.
    /// </summary>
    public void Apply(int title, TeamRecord record)
    {
        UIUtil.SetLabel(label_title, title);
        ClearLabels();
        SetLabels(record);
    }

    /// <summary>
    /// Blanks only indexes 0 to 2.
    /// </summary>
    public void ClearLabels()
    {
        Unit.StringUIs.SetLabel(unit_records, 0, string.Empty);
        Unit.StringUIs.SetLabel(unit_records, 1, string.Empty);
        Unit.StringUIs.SetLabel(unit_records, 2, string.Empty);
    }
    #endregion

    #region Local_Method
    private void SetLabels(TeamRecord record)
    {
        // Row index for the next category that succeeds; it also tells SetLabels at the end
        // whether anything was written.
        int count = 0;
        string desc = string.Empty;
        if (GetPitcherMainRecord(record, PitcherRecord.Type.SHO, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            // The Get*MainRecord methods append to desc, so it must be emptied before each query.
            // Otherwise one category's text would carry into the next row.
            desc = string.Empty;
        }

        if (GetPitcherMainRecord(record, PitcherRecord.Type.CG, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            desc = string.Empty;
        }

        if (GetPitcherMainRecord(record, PitcherRecord.Type.QS, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            desc = string.Empty;
        }

        if (GetPitcherMainRecord(record, PitcherRecord.Type.PStrikeOut, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            desc = string.Empty;
        }

        if (GetBatterMainRecord(record, BatterRecord.Type.Homerun, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            desc = string.Empty;
        }

        if (GetBatterMainRecord(record, BatterRecord.Type.Hit3, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            desc = string.Empty;
        }

        if (GetBatterMainRecord(record, BatterRecord.Type.Hit2, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            desc = string.Empty;
        }

        if (GetBatterMainRecord(record, BatterRecord.Type.StealSuccess, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            desc = string.Empty;
        }

        if (GetBatterMainRecord(record, BatterRecord.Type.Hit1, ref desc))
        {
            unit_records.Apply(count, desc);
            ++count;

            desc = string.Empty;
        }


        // Reached only when all nine queries returned false.
        if (0 == count)
        {
            desc = Utility.GetString(911635);// "특별한 기록이 없습니다.";
            unit_records.Apply(count, desc);
        }
    }

    private string GetBatterRecordTitle(BatterRecord.Type type)
    {
        string recordTitle = string.Empty;
        switch (type)
        {
            case BatterRecord.Type.Homerun:         recordTitle = Utility.GetString(900106);    break;//"HR";       
            case BatterRecord.Type.RBI:             recordTitle = Utility.GetString(900107);    break;//"RBI";                                                       
            case BatterRecord.Type.Hit3:            recordTitle = Utility.GetString(900105);    break;//"3B";         
            case BatterRecord.Type.Hit2:            recordTitle = Utility.GetString(900104);    break;//"2B";         
            case BatterRecord.Type.StealSuccess:    recordTitle = Utility.GetString(900112);    break;//"SB";         
            case BatterRecord.Type.Hit1:            recordTitle = Utility.GetString(900114);    break;//"안타";       
        }
        // Every title, including an empty one for a type not listed above, is wrapped by format
        // 911636.
        return Utility.GetStringFormat(911636, recordTitle);
    }

    private string GetPitcherRecordTitle(PitcherRecord.Type type)
    {
        string recordTitle = string.Empty;
        switch (type)
        {
            case PitcherRecord.Type.SHO:            recordTitle = Utility.GetString(900132);    break;//"SHO";        
            case PitcherRecord.Type.CG:             recordTitle = Utility.GetString(900131);    break;//"CG";         
            case PitcherRecord.Type.QS:             recordTitle = Utility.GetString(900139);    break;//"QS";         
            case PitcherRecord.Type.PStrikeOut:     recordTitle = Utility.GetString(900129);    break;//"탈삼진";     
        }
        return Utility.GetStringFormat(911636, recordTitle);
    }

    private bool GetBatterMainRecord(TeamRecord record, BatterRecord.Type type, ref string desc)
    {
        if (null == record.batterRecords) return false;

        // Sorts the caller's list in place, so the record's batter order afterwards is whatever
        // the last query left. The loop below relies on the comparer putting nonzero values ahead
        // of zeros.
        switch (type)
        {
            case BatterRecord.Type.Homerun: record.batterRecords.Sort(BatterRecord.CompareByHomerun); break;
            case BatterRecord.Type.RBI: record.batterRecords.Sort(BatterRecord.CompareByRBI); break;
            case BatterRecord.Type.Hit3: record.batterRecords.Sort(BatterRecord.CompareByHit3); break;
            case BatterRecord.Type.Hit2: record.batterRecords.Sort(BatterRecord.CompareByHit2); break;
            case BatterRecord.Type.StealSuccess: record.batterRecords.Sort(BatterRecord.CompareByStealSuccess); break;
            case BatterRecord.Type.Hit1: record.batterRecords.Sort(BatterRecord.CompareByHit1); break;
        };

        int nMaxCount = 0;
        // If the top entry after sorting is zero, no batter has this stat, and the title is never
        // added.
        if (0 != record.batterRecords[0].GetRecord(type))
        {
            desc += GetBatterRecordTitle(type);
            for (int i = 0; i < record.batterRecords.Count; ++i)
            {
                // Example: values 3, 2, 2, 1, 1, 0. Entries 0 to 2 are named, entries 3 and 4
                // raise nMaxCount to 2, and entry 5 stops the loop. An entry whose player is not
                // found in the table still uses up one of the three named places.
                if (0 == record.batterRecords[i].GetRecord(type)) break;
                if (3 <= i)
                {
                    ++nMaxCount;
                    continue;
                }

                PlayerData player = (0 < record.batterRecords[i].playerUID) ?
                    PlayerTBL.GetData(record.batterRecords[i].playerUID) : null;

                if (null != player)
                {
                    desc += " ";
                    desc += Utility.GetStringFormat(915058, player.name, record.batterRecords[i].GetRecord(type));
                }
            }
            // Extra holders beyond the third are shown as one count through format 910908, the
            // same format the pitcher slots use.
            desc = (0 < nMaxCount) ? Utility.GetStringFormat(910908, desc, nMaxCount) : desc;

            return true;
        }
        // Reached only when the top value is zero. SetLabels always passes an empty desc, so this
        // returns false there.
        return (!string.IsNullOrEmpty(desc)) ? true : false;
    }

    private bool GetPitcherMainRecord(TeamRecord record, PitcherRecord.Type type, ref string desc)
    {
        // Same steps as the batter version, including the in-place sort and the three-name limit,
        // but entries are joined with two spaces instead of one.
        if (null == record.pitcherRecords) return false;

        switch (type)
        {
            case PitcherRecord.Type.SHO: record.pitcherRecords.Sort(PitcherRecord.CompareBySHO); break;
            case PitcherRecord.Type.CG: record.pitcherRecords.Sort(PitcherRecord.CompareByCG); break;
            case PitcherRecord.Type.QS: record.pitcherRecords.Sort(PitcherRecord.CompareByQS); break;
            case PitcherRecord.Type.PStrikeOut: record.pitcherRecords.Sort(PitcherRecord.CompareByPStrikeOut); break;
        };

        int nMaxCount = 0;
        if (0 != record.pitcherRecords[0].GetRecord(type))
        {
            desc += GetPitcherRecordTitle(type);
            for (int i = 0; i < record.pitcherRecords.Count; ++i)
            {
                if (0 == record.pitcherRecords[i].GetRecord(type)) break;
                if (3 <= i)
                {
                    ++nMaxCount;
                    continue;
                }

                PlayerData player = (0 < record.pitcherRecords[i].playerUID) ?
                    PlayerTBL.GetData(record.pitcherRecords[i].playerUID) : null;

                if (null != player)
                {
                    switch (type)
                    {
                        case PitcherRecord.Type.QS:
                        case PitcherRecord.Type.CG:
                        case PitcherRecord.Type.SHO:
                            // QS, CG and SHO list only the colored name, with no number beside it.
                            desc = string.Format("{0}  [8E97A7]{1}[-]", desc, player.name);
                            break;

                        case PitcherRecord.Type.PStrikeOut:
                            // Strikeouts use format 915059, while any other type falls to the
                            // default, which uses 915058 like the batter rows.
                            desc = string.Format("{0}  {1}", desc, Utility.GetStringFormat(915059, player.name, record.pitcherRecords[i].GetRecord(type)));
                            break;
                        default:
                            desc = string.Format("{0}  {1}", desc, Utility.GetStringFormat(915058, player.name, record.pitcherRecords[i].GetRecord(type)));
                            break;
                    }
                }
            }
            desc = (0 < nMaxCount) ? Utility.GetStringFormat(910908, desc, nMaxCount) : desc;
        }
        // Unlike the batter version, the result follows from desc alone: true once a title or name
        // was appended.
        return (!string.IsNullOrEmpty(desc)) ? true : false;
    }
    #endregion
}
