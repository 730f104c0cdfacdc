/*
 * Fills one row of a player record list from a pitcher or batter record. It names the GameObject,
 * shows the index, player card details and team, passes the record to Unit.PlayerRecordUI, and
 * alternates the row background. A record of the wrong type for isPitcher leaves the row contents
 * unchanged, but the background is still set.
 */
using UnityEngine;

public class PlayerRecordListItemUI : UIBase {

    #region SerializeField
    [SerializeField]
    protected UILabel label_Idx;

    [SerializeField]
    protected UISprite sprite_RecordBG;

    [SerializeField]
    protected Unit.PlayerBaseUI uiPlayer;

    [SerializeField]
    protected Unit.PlayerRecordUI uiRecord;
    #endregion SerializeField

    #region Main
    public void Apply(int index, IRecord record, bool isPitcher, bool isMyTeamMark = false)
    {
        if (isPitcher)
        {
            PitcherRecord pRec = record as PitcherRecord;

            if (null != pRec && null != uiRecord)
            {
                // Names the object from the index, e.g. index 7 gives P[000.007]; order 1 is
                // passed so the index label is always shown.
                name = string.Format("P[000.{0}]", index.ToString("000"));
                SetPlayerInfo(pRec.playerUID, index, 1, pRec.position, pRec.enchant);
                SetTeamInfo(pRec.teamID);

                if(null != uiRecord)
                {
                    uiRecord.Apply(pRec);                    
                }
            }
        }
        else
        {
            BatterRecord bRec = record as BatterRecord;

            if (null != bRec)
            {
                // For example, lineup 3 and order 2 give B[003.02].
                name = string.Format("B[{0}.{1}]", bRec.lineup.ToString("000"), bRec.order.ToString("00"));
                SetPlayerInfo(bRec.playerUID, index, bRec.order, bRec.position, bRec.enchant);
                SetTeamInfo(bRec.teamID);

                if (null != uiRecord)
                {
                    uiRecord.Apply(bRec);                             
                }
            }
        }

        SetBG(index, isMyTeamMark);
    }

    public void SetRecordType(int index, UnitEnum.PlayerRecord recType)
    {
        uiRecord.SetType(index, recType);
    }

    #endregion Main

    #region Sub
    protected void SetPlayerInfo(int pID, int no, int order, int position, int enchant)
    {
        // The index shows only for order 1 or lower; later orders show a dash.
        UIUtil.SetLabel(label_Idx, (1 < order) ? "-" : no.ToString());

        // Builds a card from the ID and enchant only to read its display data.
        PlayerBase playerBase = PlayerFactory.BuildNewCard(pID, enchant, 0);

        if (null != playerBase && null != uiPlayer)
        {
            uiPlayer.SetPlayerName(playerBase.name);
            uiPlayer.SetPlayerYear(playerBase, UnitEnum.Size.Large, true);
            uiPlayer.SetPlayerPosition((PlayerPosition)position, false);
            uiPlayer.SetPlayerEnchant(playerBase, UnitEnum.Size.Large);
        }
    }

    protected void SetTeamInfo(int tID)
    {
        if (null != uiPlayer)
        {
            uiPlayer.SetTeamNameFromTeamID(tID, UnitEnum.Language.English, UnitEnum.Length.Short);
        }
    }

    protected void SetBG(int slotNo, bool isUserTeamMark)
    {
        if (isUserTeamMark)
        {
            UIUtil.SetSprite(sprite_RecordBG, "SLT_003");
        }
        else
        {
            // Even slots use SLT_002 and odd slots SLT_001; the user's team overrides both with
            // SLT_003.
            UIUtil.SetSprite(sprite_RecordBG, (0 == (slotNo % 2)) ? "SLT_002" : "SLT_001");
        }
    }

    #endregion Sub
}
