/*
 * Keeps the player selected for the equipment screen, and the roster number that player belongs
 * to, as static state shared across scene loads. ChangeToEquipment sets selPlayer from the card
 * manager, resolves rosterNo if asked, and loads the team manage scene on its equipment sub-scene.
 * ClearSelPlayer resets both values. selectUID and isSelPlayer are derived from selPlayer, and
 * IsChangeOtherScene reports whether a selection is still held.
 */
using UnityEngine;

namespace TeamManage.App
{
    static class Utility
    {
        // 로스터 번호.
        public static int rosterNo
        {
            get;
            private set;
        }

        // 선택된 선수.
        public static PlayerBase selPlayer
        {
            get;
            private set;
        }

        // 선수 UID.
        public static int selectUID
        {
            // With no selection this returns 0, the same value noneRosterNo uses for "no roster".
            get { return (selPlayer != null) ? selPlayer.uniqueID : 0; }
        }

        // 선수 선택 여부.
        public static bool isSelPlayer
        {
            get { return (selPlayer != null) ? true : false; }
        }


        public static int noneRosterNo
        {
            get { return 0; }
        }

        public static int defRosterNo
        {
            get { return 1; }
        }

        public static int maxRosterNo
        {
            get { return 2; }
        }


        // 장착 씬으로 전환 시키기
        public static void ChangeToEquipment(int uID, bool bCheckRosterNo = false)
        {
            PlayerBase player = Singleton<CardManager>.Inst.FindCard(uID);
            if (player != null)
            {
                selPlayer = player;

                // Without bCheckRosterNo, rosterNo keeps whatever value an earlier call or
                // ClearSelPlayer left.
                if (bCheckRosterNo)
                {
                    rosterNo = GetRosterNo();
                }
                AppScene.Load(SceneType.TeamManageScene, (int)SubSceneType.Equipment, true);
            }
            else
            {
                // When the uID is not an owned card, the previous selection and rosterNo stay
                // unchanged, and only a message is shown.
                MessageUI.Active(string.Format(Manage.Utility.GetString(929226, uID), 1.5f));
            }
        }

        // 로스터 번호 가져오기.
        static int GetRosterNo()
        {
            if (isSelPlayer) // 선택된 선수가 존재할 경우,
            {
                if (selPlayer.IsIncludeToRoster()) // 선수가 로스터에 포함되어있는지 확인.
                {
                    // Checks roster 1 and then roster 2 and returns the first one that contains
                    // the player. A player in both rosters gets 1, and a player in neither falls
                    // through to 0.
                    for (int i = defRosterNo; i <= maxRosterNo; ++i)
                    {
                        if (selPlayer.IsIncludeToRoster(i))
                        {
                            return i; // 해당 로스터 번호 반환.
                        }
                    }
                }
            }

            // 기본값 반환.
            return noneRosterNo;
        }

        // 값 초기화.
        public static void ClearSelPlayer()
        {
            rosterNo = noneRosterNo;
            selPlayer = null;
        }

        // 다른 씬으로 변경.
        public static bool IsChangeOtherScene()
        {
            return Utility.isSelPlayer;
        }
    }
}
