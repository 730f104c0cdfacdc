/*
 * Runs a two-step skill regrant for an owned player card. OnPlayerSkillChange looks up the card
 * and its cost row, remembers the card in selectUID, and opens an Ok/Cancel box showing the cash
 * and money cost. On Ok, the callback reads selectUID back, repeats the lookups, and sends the
 * regrant request once both money checks pass. A missing card or cost row shows a notice message
 * instead.
 */
using UnityEngine;

namespace Manage.App
{
    static class PlayerSkill
    {
        static dgMsgInvoke msgCallback;

        // 스킬 변경을 위해서 갱신 요청
        public static void OnPlayerSkillChange(int uID)
        {
            // A uID of zero or below skips the lookup and goes straight to the notice message.
            PlayerBase player = (0 < uID) ? Singleton<CardManager>.Inst.FindCard(uID) : null;
            if (player != null)
            {
                SkillChangeCostData data = SkillChangeCostTBL.GetData(player.cardKind);
                if (data != null)
                {
                            // The box callback receives only the button id, so the card must be
                            // kept here. Opening the box again before an answer overwrites it.
                            selectUID = uID;
                            MessageBoxUI.Open(MsgType.OkCancel,
                                                OnMsgSkillChange,
                                                NotiType.Notification,
                                                0,
                                                925009, 0, 0,
                                                data.skillChangeCash,
                                                data.skillChangeMoney);
                            return;
                }
            }           
            MessageUI.Active(933118, -1, true);
        }
        
        // 선수 스킬 변경
        static void OnMsgSkillChange(MsgID id)
        {
            if (id == MsgID.Ok)
            {
                OnSend_PLAYER_SKILL(selectUID);
            }
        }

        static int selectUID = 0;

        static void OnSend_PLAYER_SKILL(int uID)
        {
            // The card and cost are looked up again rather than reused, so the cost is taken from
            // the table at the time the user confirms.
            PlayerBase player = (0 < uID) ? Singleton<CardManager>.Inst.FindCard(uID) : null;
            if( player != null )
            {
                SkillChangeCostData data = SkillChangeCostTBL.GetData(player.cardKind);
                if (data != null)
                {
                    // Point money is checked before cash. Either check failing ends the method at
                    // the return below without showing the notice message.
                    if (Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, data.skillChangeMoney, null))
                    {
                        if (Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, data.skillChangeCash, null))
                        {
                            // 선수 스킬 재갱신
                            Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(uID);
                            return;
                        }
                    }
                    return;
                }
            }
            MessageUI.Active(933118, -1, true);
        }
    }
}
