/*
 * Message-box callbacks that act only on Ok: one reloads the team manage scene, and the other
 * opens the shop popup.
 */
using UnityEngine;

namespace Manage.App
{
    static class CallBackMsg
    {
        // 콜백 메시지.
        public static void OnExtendPlayerInven(MsgID id)
        {
            if (MsgID.Ok == id)
            {
                AppScene.Load(SceneType.TeamManageScene, 0, false);
            }
        }


        public static void OnChangeGoldShopScene(MsgID id)
        {

            if (id == MsgID.Ok)
            {
                ShopPopUp.Open(6, 1);
            }
        }
    }
}
